using UnityEngine;

public class ModifyText : MonoBehaviour {
	public TextMesh tm1;
	public TextMesh tm2;
	public TextMesh tm_l1;
	public TextMesh tm_l2;
	public static string s;
	public static string score;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame, so the text follows setString and the current win count.
		score = "Wins : " + MultiMenu.getScore();
		tm1.text = s;
		tm2.text = s;
		tm_l1.text = score;
		tm_l2.text = score;
	}

	public static void setString(string _s){
		s = _s;
	}
}
