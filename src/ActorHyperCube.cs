/*
 * Drives a larger orbiting actor built from several child cubes. Every GoldHandler.RateHyperCube
 * seconds it raycasts forward and calls Mine.HyperLazer, then shows a beam and the flash colour on
 * every cube for one second. Between shots the child cubes jitter randomly, within a smaller range
 * and more often as the next shot approaches. The original colour is read from cubes[0], so the
 * array needs at least one element.
 */
using UnityEngine;

public class ActorHyperCube : MonoBehaviour {
	
	public int GatherAmount = 1;
	public Color FlashColor;
	public Transform[] cubes;
	public Vector3 RotateVector;
	private float NextGatherTimer;
	private float LazerResetTime;
	
	private Mine m;
	private LineRenderer lR;
	private Vector3 lazerHit;
	private Color origColor;
	private float nextCubesTime;

	public float TimeLeft;

	void Start () {
		
		NextGatherTimer = Time.time + GoldHandler.RateHyperCube;
		
		m = GameObject.Find ("CUBE").GetComponent<Mine> ();
		lR = GetComponent<LineRenderer> ();

		RotateVector = new Vector3 (Random.Range(-1.0f,1.0f), Random.Range(-1.0f,1.0f), Random.Range(-1.0f,1.0f));
		
		transform.LookAt (Vector3.zero);

		origColor = cubes[0].GetComponent<Renderer>().material.color;
	}
	
	
	void Update () {
		transform.RotateAround (Vector3.zero, Vector3.up,  GoldHandler.RotateRateHyperCube * Time.deltaTime); 
		
		if (lR.enabled == true) {
			lR.SetPosition (0, lazerHit);
			lR.SetPosition (1, transform.position);
			
			if (Time.time > LazerResetTime) {
				lR.enabled = false;
				foreach(Transform t in cubes)
				{
					t.GetComponent<Renderer>().material.color = origColor;
				}
			}
		}
	}
	
	void FixedUpdate ()
	{	
		// Rounded seconds until the next shot; ChangeCubePositions uses it to size and pace the
		// jitter.
		TimeLeft = Mathf.Round (NextGatherTimer - Time.time);

		if (Time.time > NextGatherTimer) {
			
			Ray landingRay = new Ray(transform.position,transform.forward);


			RaycastHit hit;
			if (Physics.Raycast (landingRay, out hit, 10000)) {
				Debug.DrawLine (landingRay.origin, hit.point);
				lazerHit = hit.point;
				m.HyperLazer (GoldHandler.CubesPerHyperCube, lazerHit, transform.position);
				lR.enabled = true;
				foreach (Transform t in cubes) {
					t.GetComponent<Renderer> ().material.color = FlashColor;
				}

				LazerResetTime = Time.time + 1f;
				NextGatherTimer = Time.time + GoldHandler.RateHyperCube;
			}
		}

		// Jitter is paused while the one-second beam is showing.
		if (Time.time > LazerResetTime) {
			if (Time.time > nextCubesTime)
			{
				ChangeCubePositions ();
			}
		}
	}

	void ChangeCubePositions()
	{
		// Example: with 24 s left, f = 1.6 + 0.05 = 1.65 and the next jitter comes 0.05 + 4 = 4.05
		// s later; with 3 s left, f = 0.25 and the jitter repeats every 0.05 s.
		float f = (TimeLeft / 15) + 0.05f;


		foreach (Transform t in cubes) {
		
			t.localPosition = new Vector3(Random.Range(-f,f), Random.Range(-f,f), Random.Range(-f,f));
			t.rotation = Random.rotation;
			
		}
		nextCubesTime = Time.time + 0.05f + Mathf.Floor(TimeLeft/6);
	}

	
	
	
	
}
