/*
 * Spawns random ring prefabs every 50 units along z, at random whole-number x and y from -10 to 9,
 * so rings stay queued ahead of the Player.
 */
using UnityEngine;

public class Generator : MonoBehaviour
{

	int i = 1;
	public GameObject[] circles;
	// Use this for initialization
	void Start ()
	{
		i = 1;
		for (i=1; i<5; i++) {
			Instantiate (circles [Random.Range (0, 3)], new Vector3 (
				Random.Range (-10, 10),Random.Range (-10, 10),
				i * 50), Quaternion.identity);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// A ring spawns once the player is within 250 units of its slot; for example, with i=5
		// that happens when player z exceeds 0.
		if (i * 50 - 250 < GameObject.Find ("Player").transform.position.z) {
			Instantiate (circles [Random.Range (0, 3)], new Vector3 (
				Random.Range (-10, 10),Random.Range (-10, 10),
				i * 50), Quaternion.identity);
			i++;
		}
	}
}
