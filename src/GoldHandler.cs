/*
 * Keeps the game's shared economy in static fields: per-actor payouts and intervals, orbit speeds,
 * owned counts and the gold balance, which the actors and shop handlers read and change. The
 * instance refreshes the balance and income labels each frame and sets the cube's spin speed. Gold
 * is added through IncreaseGold and spent through DecreaseGold, which refuses any charge that
 * would leave the balance below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldHandler : MonoBehaviour {
	public static int CubesPerClick = 1;
	public static int CubesPerSphere = 1;
	public static float RateSphere = 1;



	public ParticleSystem ps;
	public static int CubesPerPolygon = 20;
	public static float RatePolygon = 2;




	public static int CubesPerMissile = 250;
	public static float RateMissile = 5;
	


	public static int CubesPerHyperCube = 10000;
	public static float RateHyperCube = 25;


	public static float RotateRateSphere = 20f;
	public static float RotateRatePolygon = 20f;
	public static float RotateRateShip = 10f;
	public static float RotateRateHyperCube = 3f;
	public static float CubeRotateSpeed;

	public static int GoblinCount;
	public static int PolygonCount;
	public static int ShipCount;
	public static int HyperCubeCount;
	public static double CurrentGold;
	public static double GeneratedGold;
	public static double ClickGold;
	public Text tG;
	public Text tGPM;
	public double GoldPS;

	// Use this for initialization
	void Start () {
		InvokeRepeating("SetCubeRotateSpeed", 0, 1);
	}



	
	// Update is called once per frame
	void Update () 
	{

		// Income per second is payout over interval, times the count owned; with the defaults, one
		// of each actor gives 1 + 10 + 50 + 400 = 461.
		GoldPS = (CubesPerSphere/RateSphere) * GoblinCount + (CubesPerPolygon/RatePolygon) * PolygonCount + (CubesPerMissile/RateMissile) * ShipCount + (CubesPerHyperCube/RateHyperCube) * HyperCubeCount;
		tG.text = CurrentGold.ToString ("n0");
		tGPM.text = "per second: " + GoldPS.ToString ("n0");

		// The balance label shrinks in steps as gold grows; below 1.7e11 the font size is left
		// unchanged.
		if (CurrentGold > 1.70E+50) {
			tG.fontSize = 20;
		}else if (CurrentGold > 1.70E+28) {
			tG.fontSize = 30;
		}else if (CurrentGold > 1.70E+22) {
			tG.fontSize = 50;
		}else if (CurrentGold > 1.70E+18) {
			tG.fontSize = 60;
		}else if (CurrentGold > 1.70E+14) {
			tG.fontSize = 80;
		}else if (CurrentGold > 1.70E+11) {
			tG.fontSize = 100;
		}


		// Editor-only shortcut: pressing 0 multiplies the balance by 1000.
		if (Application.isEditor && Input.GetKeyDown (KeyCode.Alpha0)) {
		
			CurrentGold*=1000;
		}
		
	}

	
	void SetCubeRotateSpeed()
	{
		CubeRotateSpeed = 0.16f;
	
	} 

	public static void IncreaseGold(double v)
	{
	
		CurrentGold += v;
		GeneratedGold += v;
	}

	public static bool DecreaseGold(double v)
	{
		// An exact balance is accepted: 10 gold pays a cost of 10 and leaves 0.
		if (CurrentGold - v >= 0)
		{
			CurrentGold -= v;
			return true;
		}
		else
		{
			return false;
		}
	}
}
