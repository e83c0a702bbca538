using UnityEngine;

public class XScaleModifayer : MonoBehaviour {
	public bool scaleDownOnly;
	public bool calulateStartOnly;
	public float XMaxSize=10f;//in % of screen
	void Awake () {
		Calculate ();
	}
	void FixedUpdate () {
		if (!calulateStartOnly)
		{
			Calculate();
		}
	}
	public void Calculate(){
		Rect rt = PreviewScreenUtil.getObjectBounds (gameObject);//get object size
		float ScreenMaxSize = Screen.width /100f* XMaxSize;
		if (rt.width < ScreenMaxSize && scaleDownOnly)
		{
			return;
		}
		// Example: on a 1080 px wide screen with XMaxSize 10 the target is 108 px, so a 54 px wide
		// object doubles in scale.
		float coef = ScreenMaxSize / rt.width;//count new size coef
		transform.localScale = transform.localScale * coef;//set new size
	}
}
