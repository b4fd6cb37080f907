/*
 * Shop button for the hyper-cube actor. It enables itself while gold exceeds the price. A purchase
 * places an actor 7.5 units from the origin, facing it, then increments GoldHandler.HyperCubeCount
 * and triples the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class HyperCubeHandler : MonoBehaviour {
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
		
		
		// Refreshes the text every second from the start, so the shared rates and counts stay
		// current.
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
			
			Vector3 posibleSpot = Random.onUnitSphere * Random.Range(7.5f, 7.5f);
			
			GameObject g  = Instantiate(Actor,posibleSpot, Quaternion.identity) as GameObject;
			g.transform.LookAt(Vector3.zero);
			GoldHandler.HyperCubeCount += 1;
			// Example: from the default of 10 the price goes to 30, then 90, then 270.
			Cost = Cost * 3;
			UpdateText();
			
		}
	}
	
	void UpdateText()
	{
		BTNText_Title.text = "H-Sphere";
		BTNText_Price.text = Cost.ToString ("n0");
		BTNText_Info.text = "The label says: Experimental Prototype. \n''Thats no moon...'' - Admiral Ahkbar \nGenerates " + GoldHandler.CubesPerHyperCube.ToString("n0") + " cubes every " + GoldHandler.RateHyperCube.ToString("n2") + " second.\n[ Owned: " + GoldHandler.HyperCubeCount.ToString("n0") + " ]";
	}
}
