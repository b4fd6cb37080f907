/*
 * Drives one orbiting sphere actor. It circles the world origin around the vertical axis. Every
 * GoldHandler.RateSphere seconds it raycasts straight ahead and has the Mine on the object named
 * CUBE award gold at the hit point. A hit enables the LineRenderer and the flash colour, and
 * Update clears both once 0.05 seconds have passed.
 */
using UnityEngine;

public class ActorGoblin : MonoBehaviour {

	public int GatherAmount = 1;
	public Color FlashColor;

	public Vector3 RotateVector;
	private float NextGatherTimer;
	private float LazerResetTime;

	private Mine m;
	private LineRenderer lR;
	private Vector3 lazerHit;
	private Color origColor;

	void Start () {

		NextGatherTimer = Time.time + GoldHandler.RateSphere;

		m = GameObject.Find ("CUBE").GetComponent<Mine> ();
		lR = GetComponent<LineRenderer> ();

		RotateVector = new Vector3 (Random.Range(-1.0f,1.0f), Random.Range(-1.0f,1.0f), Random.Range(-1.0f,1.0f));

		// Facing the origin once is enough, because RotateAround turns the orientation along with
		// the position, so forward keeps pointing at the centre while orbiting.
		transform.LookAt (Vector3.zero);
		origColor = GetComponent<Renderer> ().material.color;
	}
	

	void Update () {
		transform.RotateAround (Vector3.zero, Vector3.up, GoldHandler.RotateRateSphere * Time.deltaTime); 

		if (lR.enabled == true) {
			// The endpoints are refreshed every frame so the beam follows the moving sphere rather
			// than staying where it was fired.
			lR.SetPosition (0, lazerHit);
			lR.SetPosition (1, transform.position);

			if (Time.time > LazerResetTime) {
				lR.enabled = false;
				GetComponent<Renderer> ().material.color = origColor;
			}
		}
	}

	void FixedUpdate ()
	{	

		if (Time.time > NextGatherTimer) {

			Ray landingRay = new Ray(transform.position,transform.forward);


			RaycastHit hit;
			// The timer is only reset on a hit, so after a miss the ray is retried on every
			// physics step.
			if (Physics.Raycast (landingRay, out hit, 10000)) {
				Debug.DrawLine (landingRay.origin, hit.point);
				lazerHit = hit.point;
				m.GetGoldLazer (GoldHandler.CubesPerSphere, lazerHit, transform.position);
				lR.enabled = true;
				GetComponent<Renderer> ().material.color = FlashColor;

				LazerResetTime = Time.time + 0.05f;
				NextGatherTimer = Time.time + GoldHandler.RateSphere;
			}
		}
	}





}
