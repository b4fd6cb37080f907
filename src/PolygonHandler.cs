/*
 * Shop button for extractors that sit on the cube's surface. A purchase tries random screen points
 * until a camera ray hits a surface on the layers in mask. It spawns the actor there, aligned with
 * the surface normal, and parents it to CUBE so it turns with the cube. The price then grows by
 * 60% and is truncated to a whole number.
 */
using UnityEngine;
using UnityEngine.UI;

public class PolygonHandler : MonoBehaviour {
	public LayerMask mask;

	public Transform CUBE;
	public GameObject Actor;
	public UnityEngine.UI.Text BTNText_Title;
	public UnityEngine.UI.Text BTNText_Price;
	public UnityEngine.UI.Text BTNText_Info;

	private Vector3 hitDir;
	private Button btn;
	public double Cost = 100;
	private Color origColor;
	public Color DisableColor;
	
	// Use this for initialization
	void Start () {
		
		origColor = BTNText_Title.color;
		btn = BTNText_Title.GetComponentInParent<Button>();
		
		
		InvokeRepeating("UpdateText",0,1);
	}
	
	
	// Update is called once per frame
	void Update () {
		// The button is enabled only while gold is strictly above the price.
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
			
			// FindValidSpot also stores the surface normal in hitDir, which the rotation below
			// relies on.
			Vector3 posibleSpot = FindValidSpot();

			// Vector3.zero is the value FindValidSpot returns when none of its tries hit.
			if (posibleSpot != Vector3.zero)
			{
				GameObject g  = Instantiate(Actor,posibleSpot, Quaternion.identity) as GameObject;
				g.transform.rotation = Quaternion.LookRotation(hitDir);
				g.transform.parent = CUBE;
			}


			
			GoldHandler.PolygonCount += 1;
			// Example: 100 becomes 160, then 256, then 409 after truncating 409.6.
			Cost = (long)(Cost * 1.6f);
			UpdateText();
			
		}
	}

	Vector3 FindValidSpot()
	{

		//V Try 100 times to find a valid spot

		for (int i = 0; i < 100; i ++)
		{
			//ScreenSpace potential spot
			Vector2 posibleSpotScreen = new Vector2(Random.Range(200, Screen.width - 200), Random.Range(100, Screen.height - 100));
			
			Ray ray = Camera.main.ScreenPointToRay(posibleSpotScreen);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit,10000, mask.value)) 
			{

				Debug.DrawLine(ray.origin,hit.point);
				hitDir = hit.normal;
				return hit.point;
			}

		}

		return Vector3.zero;
	}
	
	void UpdateText()
	{
		BTNText_Title.text = "Extractor";
		BTNText_Price.text = Cost.ToString ("n0");
		BTNText_Info.text = "Newest advances in sphere technology made it possible to place an extractor directly on the cube! This beauty will generate " + GoldHandler.CubesPerPolygon.ToString("n0") + " cubes every " + GoldHandler.RatePolygon.ToString("n2") + " second.\n[ Owned: " + GoldHandler.PolygonCount.ToString("n0") + " ]";
	}
}
