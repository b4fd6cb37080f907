/*
 * Shop button for sphere actors. It enables itself while gold exceeds the price. A purchase spawns
 * an actor on a sphere of radius 3.8 around the origin, facing the origin, then increments
 * GoldHandler.GoblinCount and raises the price by 40%.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoblinHandler : MonoBehaviour {
	public GameObject Actor;
	public UnityEngine.UI.Text BTNText_Title;
	public UnityEngine.UI.Text BTNText_Price;
	public UnityEngine.UI.Text BTNText_Info;

	private Button btn;
	public double Cost = 10;
	private Color origColor;
	public Color DisableColor;

	// Use this for initialization
	void Start () {
	
		origColor = BTNText_Title.color;
		btn = BTNText_Title.GetComponentInParent<Button>();
		

		// Refreshes the text every second from the start, so it tracks the shared GoldHandler
		// rates and counts.
		InvokeRepeating("UpdateText",0,1);
	}

	
	// Update is called once per frame
	void Update () {
		// The test is strictly greater, so the button stays disabled at exactly the price; colour
		// and state are written only when this result flips.
		if (GoldHandler.CurrentGold > Cost)
		{
			
			if (btn.interactable == false)
			{
				BTNText_Title.color = origColor;
				btn.interactable = true;
			}
		}
		else
		{
			if (btn.interactable == true)
			{
				BTNText_Title.color = DisableColor;
				btn.interactable = false;
			}
		}
	}

	public void TryHiring()
	{
		if (GoldHandler.DecreaseGold (Cost))
		{

			Vector3 posibleSpot = Random.onUnitSphere * Random.Range(3.8f, 3.8f);

			GameObject g  = Instantiate(Actor,posibleSpot, Quaternion.identity) as GameObject;
			g.transform.LookAt(Vector3.zero);
			GoldHandler.GoblinCount += 1;
			// Example: 10 becomes 14, then 19.6, which the n0 format shows as 20.
			Cost = Cost * 1.4f;
			UpdateText();

		}
	}

	void UpdateText()
	{
		BTNText_Title.text = "Sphere";
		BTNText_Price.text = Cost.ToString ("n0");
		BTNText_Info.text = "A highly trained sphere that uses a lazer to extract precious cubes. Generates " + GoldHandler.CubesPerSphere.ToString("n0") + " cubes every " + GoldHandler.RateSphere.ToString("n2") + " second. \n [ Owned: " + GoldHandler.GoblinCount.ToString("n0") + " ]";
	}
}
