/*
 * Extractor that adds GoldHandler.CubesPerPolygon gold directly every RatePolygon seconds, without
 * a raycast. Each payout flashes the visual for 0.2 seconds. After that, Update restores the
 * colour and size once, and FixedUpdate then grows the visual by 1.2% per physics step until the
 * next payout snaps it back.
 */
using UnityEngine;

public class ActorPolygon : MonoBehaviour {
	
	public Color FlashColor;
	public Vector3 RotateVector;

	public ParticleSystem pS;
	public MeshRenderer visual;

	private float NextGatherTimer;
	private float LazerResetTime;
	
	private LineRenderer lR;
	private Vector3 lazerHit;
	private Color origColor;
	private Vector3 origSize;

	void Start () {
		
		NextGatherTimer = Time.time + GoldHandler.RatePolygon;

		origColor = visual.material.color;
		origSize = visual.transform.localScale;

	}
	
	
	void Update () {
		
		if (Time.time > LazerResetTime) {

			if (visual.material.color != origColor)
			{
				visual.material.color = origColor;
				visual.transform.localScale = origSize;
			}
		}
	}
	
	void FixedUpdate ()
	{	
		
		if (Time.time > NextGatherTimer) {

			GoldHandler.IncreaseGold(GoldHandler.CubesPerPolygon);
			visual.material.color = FlashColor;
			visual.transform.localScale = origSize;

			pS.Emit(1);

			LazerResetTime = Time.time + 0.2f;
			NextGatherTimer = Time.time + GoldHandler.RatePolygon;
		}


		// Growth is held off during the 0.2 s flash so the flash shows at the original size.
		if (Time.time > LazerResetTime) {
			visual.transform.localScale = visual.transform.localScale * 1.012f;
		}
	}



	
}
