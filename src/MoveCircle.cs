/*
 * Moves a ring back and forth along y or x between -10 and 10, by 0.1 each physics tick, and Start
 * spawns a guide line on the matching axis. Once the Player is more than 2 units past the ring,
 * the ring damages the Player and destroys itself and its line.
 */
using UnityEngine;

public class MoveCircle : MonoBehaviour
{
	public enum Direction  {
		None,Updown,LeftRight
	};
	public Direction myDirection;
	public GameObject line;
	public GameObject myLine;
	/// <summary>
	/// Shared by both axes: true means moving toward +10.
	/// </summary>
	bool up = true;
	// Use this for initialization
	void Start ()
	{
		if (myDirection == Direction.Updown) {
			myLine = Instantiate (line, new Vector3 (transform.position.x, 0, transform.position.z), Quaternion.identity) as GameObject;
		} else if (myDirection == Direction.LeftRight) {
			myLine = Instantiate (line, new Vector3 (0, transform.position.y, transform.position.z), Quaternion.identity) as GameObject;
		}
	}
	
	void FixedUpdate ()
	{

		if (GameObject.Find ("Player").transform.position.z - 2 > transform.position.z) {
			GameObject.Find ("Player").GetComponent<Player> ().Damage ();
			Destroy (myLine);
			Destroy (gameObject);
		}

		if (myDirection == Direction.Updown) {
			UpDown ();
		} else if (myDirection == Direction.LeftRight) {
			LeftRight ();
		}
	}

	void UpDown ()
	{
		if (up) {
			transform.Translate (0, 0.1f, 0);
		} else {
			transform.Translate (0, -0.1f, 0);
		}

		if (transform.position.y > 10) {
			up = false;
		}
		if (transform.position.y < -10) {
			up = true;
		}
	}

	void LeftRight ()
	{
		if (up) {
			transform.Translate (0.1f, 0, 0);
		} else {
			transform.Translate (-0.1f, 0, 0);
		}
		
		if (transform.position.x > 10) {
			up = false;
		}
		if (transform.position.x < -10) {
			up = true;
		}
	}
}
