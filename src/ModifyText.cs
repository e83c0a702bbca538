using UnityEngine;

public class ModifyText : MonoBehaviour {
	public TextMesh tm1;
	public TextMesh tm2;
	public TextMesh tm_l1;
	public TextMesh tm_l2;
	public static string room_text;
	public static string score;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Rewritten every frame, so the text follows setString and the current win count.
		score = "Wins : " + MultiMenu.getScore();
		tm1.text = room_text;
		tm2.text = room_text;
		tm_l1.text = score;
		tm_l2.text = score;
	}

	public static void setString(string _text){
		room_text = _text;
	}
}
