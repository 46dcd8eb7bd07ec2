using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
	public Text highScoreText;
	// Use this for initialization
	void Start ()
	{
		highScoreText.text = "High score : " + PlayerPrefs.GetInt ("HighScore", 0).ToString ();
	}
	
	public void StartGame ()
	{
		// Scene 1 is the game.
		Application.LoadLevel (1);
	}
	// Update is called once per frame
	void Update ()
	{
		// On Android, the back button arrives as Escape.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}
}
