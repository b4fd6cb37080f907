/*
 * Orbiting ship that launches a copy of the Missile prefab toward the object named CUBE every
 * GoldHandler.RateMissile seconds; the gold comes from the missile's impact, not from the ship.
 */
using UnityEngine;

public class ActorShip : MonoBehaviour {
	
	public int GatherAmount = 1;
	public GameObject Missile;
	public Color FlashColor;
	
	private float NextGatherTimer;
	private float LazerResetTime;
	private Vector3 lazerHit;
	private Color origColor;
	private Transform c;

	void Start () {

		c = GameObject.Find ("CUBE").transform;
		NextGatherTimer = Time.time + GoldHandler.RateMissile;

		transform.LookAt (Vector3.zero);
		origColor = GetComponent<Renderer> ().material.color;
	}
	
	
	void Update () {
		transform.RotateAround (Vector3.zero, Vector3.up,  GoldHandler.RotateRateShip * Time.deltaTime); 
		// The colour is restored every frame once the 0.3 s flash window set in FixedUpdate has
		// passed.
		if (Time.time > LazerResetTime) {
			GetComponent<Renderer> ().material.color = origColor;
		}
	}
	
	void FixedUpdate ()
	{	
		
		if (Time.time > NextGatherTimer) {



			GetComponent<Renderer> ().material.color = FlashColor;

			GameObject g = Instantiate (Missile, transform.position, transform.rotation) as GameObject;
			g.transform.LookAt(c.position);



			LazerResetTime = Time.time + 0.3f;
			NextGatherTimer = Time.time + GoldHandler.RateMissile;
		}
	}


	
	
}
