/*
 * Flies the player forward, clamps x and y to [-11,11], and drives the HUD. Speed rises by 2 for
 * each ring trigger entered. Score and hp are static, so EndGame can read score after the scene
 * loads; Start resets both. Damage takes 5 to 9 hp and loads scene 2 when hp drops below 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
	public static int score,hp=100;
	public Transform hands;
	public Text scoreDisplay;
	public Text speedDisplay;
	public Text hpDisplay;
	public Transform cloudSystem;
	public RectTransform damage;
	// Use this for initialization
	void Start ()
	{
		score = 0;
		hp = 100;
	}
	
	private int fps;
	private int lastFpsCount; 
	private float lastTime;
	private float speed = 70;
	// Update is called once per frame
	void Update ()
	{

		hands.localPosition= Vector3.Lerp (hands.localPosition,Vector3.zero,Time.deltaTime);

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel (0);
		}

		fps++;
		// Once per second, the frame count is copied to lastFpsCount for OnGUI and restarted.
		if (lastTime < Time.time) { 
			lastTime = Time.time + 1; 
			lastFpsCount = fps; 
			fps = 0; 
		} 

		speedDisplay.text = speed.ToString () + " km/h";

		damage.anchoredPosition = new Vector2 (0, damage.anchoredPosition.y + Time.deltaTime * 200);
		
	}

	void OnGUI() 
	{ 
		GUI.Label (new Rect (4.0f, 4.0f, 128.0f, 500.0f), lastFpsCount + " FPS"); 
	} 
		
	void FixedUpdate ()
	{
		// At the starting speed of 70, this is about 0.39 units per physics tick.
		transform.Translate (0, 0, speed / 180);

		transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -11, 11), Mathf.Clamp (transform.position.y, -11, 11), transform.position.z);

		cloudSystem.position = transform.position + new Vector3 (0, -20, 300);
	}

	public void Damage ()
	{
		int damageTaken = Random.Range (5, 10);
		hp -= damageTaken;
		hpDisplay.text = hp.ToString () + " HP";
		if (hp < 1) {
			Application.LoadLevel (2);
		}
		damage.GetComponent<Text> ().text = "-" + damageTaken.ToString ();
		damage.anchoredPosition = new Vector2 (0, 2);
		hands.GetComponent<AudioSource>().Play ();

	}

	void OnTriggerEnter ()
	{
		score++;
		GetComponent<AudioSource>().Play ();
		scoreDisplay.text = "Score : " + score.ToString ();
		speed = speed + 2;
		cloudSystem.GetComponent<ParticleSystem> ().startSpeed = speed;
	}
	
	void OnTriggerExit (Collider other)
	{
		// A ring leaving this trigger is destroyed here together with its guide line.
		Destroy (other.GetComponent<MoveCircle> ().myLine);
		Destroy (other.gameObject);
	}
}
