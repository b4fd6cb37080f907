/*
 * Runs on the central cube and turns clicks and actor shots into gold and effects. A click adds
 * CubesPerClick through GetGold, which places particles and a floating text using the mouse hit
 * data that ScreenSpace refreshes each frame. Actor lasers call GetGoldLazer or HyperLazer with a
 * hit point and a source, and each call spawns a short-lived effect that faces the shooter. The
 * cube also turns by GoldHandler.CubeRotateSpeed degrees on each physics step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mine : MonoBehaviour {

	public int CurrentClickIncrease = 1;
	public GameObject LazerHitEffect;
	public GameObject LazerHitEffectHyper;

	public ScreenSpace ScreenScript;
	public GameObject ClickLight;
	public GameObject GetText;

	//ClickText props
	public Transform ParentToObj;
	public UnityEngine.UI.Text[] AvailableGoldTexts;
	public Color ClickColor;

	public ParticleSystem p;
	public ParticleSystem p2;

	public Vector3 currentPoint;
	public Vector3 screenPos;

	void Start () {
	}


	void FixedUpdate (){
		transform.Rotate( new Vector3(0,GoldHandler.CubeRotateSpeed,0));
	}
	
	void SetUpGoldTexts()
	{
		for (int i = 0; i < AvailableGoldTexts.Length; i ++)
		{
			GameObject t = Instantiate( GetText, ParentToObj.position, ParentToObj.rotation) as GameObject;
			AvailableGoldTexts[i] = t.GetComponent<Text>();
			AvailableGoldTexts[i].enabled = false;
		}
	}

	void OnMouseDown() {
		ClickLight.SetActive (true);
		// Passes the screen position of the last mouse hit, which GetGold uses to place the
		// floating text.
		GetGold (GoldHandler.CubesPerClick, ScreenScript.pos);
	}

	void OnMouseUp() {
		ClickLight.SetActive (false);
	}


	public void GetGoldActor(int amount)
	{
		GoldHandler.IncreaseGold (amount);
		p2.Emit (amount);


	}



	public void GetGold(int amount, Vector3 hitPoint)
	{
		// Click gold updates CurrentGold and ClickGold directly, so it is not counted in
		// GeneratedGold.
		GoldHandler.ClickGold += amount;
		GoldHandler.CurrentGold += amount;

		// Particles start at the last mouse hit point and face along that surface's normal.
		p.transform.position = ScreenScript.posWorld;
		p.transform.rotation = Quaternion.LookRotation (ScreenScript.HitDir);
		p.Emit (amount);

		GameObject t = Instantiate( GetText, transform.position, ParentToObj.rotation) as GameObject;
		t.transform.SetParent(ParentToObj);
		// hitPoint is a screen position here, so the new text appears where the player clicked.
		t.GetComponent<RectTransform> ().position = hitPoint;
		t.GetComponent<Text> ().text = "+" + amount.ToString ();		
	

	}

	public void GetGoldLazer(int amount, Vector3 hitPoint, Vector3 source)
	{
		GoldHandler.IncreaseGold (amount);

		// Example: an amount of 1 emits one particle, and any amount of 2 or more emits two.
		int amountOfCubes = Mathf.Clamp (amount, 1, 2);

		GameObject g = Instantiate (LazerHitEffect, hitPoint, transform.rotation) as GameObject;
		g.GetComponent<ParticleSystem> ().Emit(amountOfCubes);
		g.transform.LookAt (source);
		// The effect is removed two seconds after spawning.
		Destroy (g, 2);
		
	}

	public void HyperLazer(int amount, Vector3 hitPoint, Vector3 source)
	{
		GoldHandler.IncreaseGold (amount);
		
		GameObject g = Instantiate (LazerHitEffectHyper, hitPoint, transform.rotation) as GameObject;
		g.transform.LookAt (source);
		Destroy (g, 2);
		
	}


}
