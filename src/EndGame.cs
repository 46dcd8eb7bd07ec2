/*
 * Shows the final ring count and saves it as HighScore when it beats the stored value. After a
 * one-second delay, any touch reloads scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndGame : MonoBehaviour
{
	public Text scoreText;
	bool canRestart;
	// Use this for initialization
	void Start ()
	{
		scoreText.text = "Your passed through " + Player.score.ToString () + " rings !";
		if (Player.score > PlayerPrefs.GetInt ("HighScore", 0)) {
			PlayerPrefs.SetInt ("HighScore", Player.score);
		}
		StartCoroutine ("Restart");
	}

	IEnumerator Restart ()
	{
		yield return new WaitForSeconds (1);
		canRestart = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if (canRestart && Input.touchCount!=0) {
			Application.LoadLevel (0);
		}	
	}
}
