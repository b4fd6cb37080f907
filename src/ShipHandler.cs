/*
 * Shop button for ships. It enables itself while gold exceeds the price. A purchase spawns a ship
 * 5 to 5.1 units from the origin, facing it, then increments GoldHandler.ShipCount and doubles the
 * price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipHandler : MonoBehaviour {
	public GameObject Actor;
	public UnityEngine.UI.Text BTNText_Title;
	public UnityEngine.UI.Text BTNText_Price;
	public UnityEngine.UI.Text BTNText_Info;
	
	private Button btn;
	public double Cost = 5000;
	private Color origColor;
	public Color DisableColor;
	
	// Use this for initialization
	void Start () {
		
		origColor = BTNText_Title.color;
		btn = BTNText_Title.GetComponentInParent<Button>();
		
		
		// Refreshes the text every second from the start, so the shared rate, payout and count
		// stay current.
		InvokeRepeating("UpdateText",0,1);
	}
	
	
	// Update is called once per frame
	void Update () {
		// The test is strictly greater, so the button stays disabled at exactly the price; colour
		// and state are written only when this flips.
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
			
			Vector3 posibleSpot = Random.onUnitSphere * Random.Range(5f, 5.1f);
			
			GameObject g  = Instantiate(Actor,posibleSpot, Quaternion.identity) as GameObject;
			g.transform.LookAt(Vector3.zero);
			GoldHandler.ShipCount += 1;
			// Example: 5000 becomes 10000, then 20000; the long cast drops any fraction.
			Cost = (long)(Cost * 2);
			UpdateText();
			
		}
	}
	
	void UpdateText()
	{
		BTNText_Title.text = "Ship";
		BTNText_Price.text = Cost.ToString ("n0");
		BTNText_Info.text = "Spheres with a big gun? Yep! This ship will fire a ballistic missile every " + GoldHandler.RateMissile.ToString("n2") + " second. Each missile will generate " + GoldHandler.CubesPerMissile.ToString("n0") + " cubes on impact.\n[ Owned: " + GoldHandler.ShipCount.ToString("n0") + " ]";
	}
}
