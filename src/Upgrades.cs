/*
 * Runs an upgrade shop paid for with gold held in the static GoldHandler. Start writes every
 * starting price into its label. FixedUpdate then enables each button only while gold is strictly
 * above its price. Each Try method buys through GoldHandler.DecreaseGold and acts only when that
 * returns true: it changes one GoldHandler value, raises that upgrade's price and rewrites its
 * label. So the cost fields are both the live prices and the thresholds FixedUpdate reads.
 */
using UnityEngine;
using UnityEngine.UI;


public class Upgrades : MonoBehaviour
{
	// Buttons 
	public Button btn00;
	public Button btn01;
	public Button btn02;
	public Button btn03;
	public Button btn04;
	public Button btn11;
	public Button btn12;
	public Button btn13;
	public Button btn14;

	// Text 
	public Text P00;
	public Text P01;
	public Text P02;
	public Text P03;
	public Text P04;
	public Text P11;
	public Text P12;
	public Text P13;
	public Text P14;
	
	// Color
	Color origColor;
	
	// Multipliers
	public float GatherCostMultiplier = 3f;
	public float SpeedCostMultiplier = 4f;

	// Price calc
	public double Cost_UpGather_0 = 100;
	public double Cost_SpeedUp_1 = 5000;
	public double Cost_SpeedUp_2 = 10000;
	public double Cost_SpeedUp_3 = 50000;
	public double Cost_SpeedUp_4 = 100000;
	public double Cost_UpGather_1 = 500;
	public double Cost_UpGather_2 = 1000;
	public double Cost_UpGather_3 = 2500;
	public double Cost_UpGather_4 = 5000;

	// Use this for initialization
	void Start () {
		// "n0" rounds to a whole number and adds group separators for the current culture, so
		// 100000 shows as "100,000" in en-US.
		P00.text = Cost_UpGather_0.ToString ("n0");
		P01.text = Cost_UpGather_1.ToString ("n0");
		P02.text = Cost_UpGather_2.ToString ("n0");
		P03.text = Cost_UpGather_3.ToString ("n0");
		P04.text = Cost_UpGather_4.ToString ("n0");

		P11.text = Cost_SpeedUp_1.ToString ("n0");
		P12.text = Cost_SpeedUp_2.ToString ("n0");
		P13.text = Cost_SpeedUp_3.ToString ("n0");
		P14.text = Cost_SpeedUp_4.ToString ("n0");

	}
	
	// Called every physics step 
	void FixedUpdate () {
		// Toggle availability of Buttons 
		if (GoldHandler.CurrentGold > Cost_UpGather_0) {
			if (btn00.interactable) { 
			} else {
				btn00.interactable = true;
			}
		} else {
			if (btn00.interactable) {
				btn00.interactable = false;
			} else {
			}
		}
		// Toggle availability of Buttons 
		if (GoldHandler.CurrentGold > Cost_UpGather_1) {
			if (btn01.interactable) {
			} else {
				btn01.interactable = true;
			}
		} else {
			if (btn01.interactable) {
				btn01.interactable = false;
			} else {
			}
		}
		// Toggle availability of Buttons 
		if (GoldHandler.CurrentGold > Cost_UpGather_2) {
			if (btn02.interactable) {
			} else {
				btn02.interactable = true;
			}
		} else {
			if (btn02.interactable) {
				btn02.interactable = false;
			} else {
			}
		}
		
		// Toggle availability of Buttons 
		if (GoldHandler.CurrentGold > Cost_UpGather_3) {
			if (btn03.interactable) {
			} else {
				btn03.interactable = true;
			}
		} else {
			if (btn03.interactable) {
				btn03.interactable = false;
			} else {
			}
		}
		
		// Toggle availability of Buttons 
		if (GoldHandler.CurrentGold > Cost_UpGather_4) {
			if (btn04.interactable) {
			} else {
				btn04.interactable = true;
			}
		} else {
			if (btn04.interactable) {
				btn04.interactable = false;
			} else {
			}
		}

		// Toggle availability of Buttons 
		if (GoldHandler.CurrentGold > Cost_SpeedUp_1) {
			if (btn11.interactable) {
			} else {
				btn11.interactable = true;
			}
			} else {
				if (btn11.interactable) {
					btn11.interactable = false;
				} else {
				}
			}
		// Toggle availability of Buttons 
		if (GoldHandler.CurrentGold > Cost_SpeedUp_2) {
			if (btn12.interactable) {
			} else {
				btn12.interactable = true;
			}
		} else {
			if (btn12.interactable) {
				btn12.interactable = false;
			} else {
			}
		}
		
		// Toggle availability of Buttons 
		if (GoldHandler.CurrentGold > Cost_SpeedUp_3) {
			if (btn13.interactable) {
			} else {
				btn13.interactable = true;
			}
		} else {
			if (btn13.interactable) {
				btn13.interactable = false;
			} else {
			}
		}
		
		// Toggle availability of Buttons 
		if (GoldHandler.CurrentGold > Cost_SpeedUp_4) {
			if (btn14.interactable) {
			} else {
				btn14.interactable = true;
			}
		} else {
			if (btn14.interactable) {
				btn14.interactable = false;
			} else {
			}
		}


	}

	public void TryUpGather0 ()
	{
		// Adds one to CubesPerClick and multiplies the price by 1.1f. The float literal widens to
		// slightly above 1.1, so 100 becomes about 110, shown as "110".
		if (GoldHandler.DecreaseGold (Cost_UpGather_0)) {
			GoldHandler.CubesPerClick += 1;
			Cost_UpGather_0 = (Cost_UpGather_0 * 1.1f);		
			P00.text = Cost_UpGather_0.ToString ("n0");	
		}  
	}

	public void TryUpGather1 ()
	{
		if (GoldHandler.DecreaseGold (Cost_UpGather_1)) {
			// Doubling goes through FloorToInt, so the result is an int; 3 becomes 6. With
			// GatherCostMultiplier at 3, the price runs 500, 1500, 4500.
			GoldHandler.CubesPerSphere = Mathf.FloorToInt (GoldHandler.CubesPerSphere * 2f); 
			Cost_UpGather_1 = (Cost_UpGather_1 * GatherCostMultiplier);		
			P01.text = Cost_UpGather_1.ToString ("n0");	
		}  
	}

	public void TryUpGather2 ()
	{
		if (GoldHandler.DecreaseGold (Cost_UpGather_2)) {
			// Same doubling scheme for CubesPerPolygon; the price runs 1000, 3000, 9000.
			GoldHandler.CubesPerPolygon = Mathf.FloorToInt (GoldHandler.CubesPerPolygon * 2f); 
			Cost_UpGather_2 = (Cost_UpGather_2 * GatherCostMultiplier);		
			P02.text = Cost_UpGather_2.ToString ("n0");	
		}  
	}

	public void TryUpGather3 ()
	{
		if (GoldHandler.DecreaseGold (Cost_UpGather_3)) {
			GoldHandler.CubesPerMissile = Mathf.FloorToInt (GoldHandler.CubesPerMissile * 2f); 
			Cost_UpGather_3 = (Cost_UpGather_3 * GatherCostMultiplier);		
			P03.text = Cost_UpGather_3.ToString ("n0");	
		}  
	}

	public void TryUpGather4 ()
	{
		if (GoldHandler.DecreaseGold (Cost_UpGather_4)) {
			// Same doubling for CubesPerHyperCube; the price runs 5000, 15000, 45000.
			GoldHandler.CubesPerHyperCube = Mathf.FloorToInt (GoldHandler.CubesPerHyperCube * 2f); 
			Cost_UpGather_4 = (Cost_UpGather_4 * GatherCostMultiplier);		
			P04.text = Cost_UpGather_4.ToString ("n0");	
		}  
	}

	public void TryUpSpeed1 ()
	{
		if (GoldHandler.DecreaseGold (Cost_SpeedUp_1)) { 
			// Each purchase cuts the rate by 10% and clamps it to the range 0.10 to 100, so a rate
			// of 1 becomes 0.9. With SpeedCostMultiplier at 4, the price runs 5000, 20000, 80000.
			GoldHandler.RateSphere = Mathf.Clamp (GoldHandler.RateSphere * 0.9f, 0.10f, 100f);
			Cost_SpeedUp_1 = (Cost_SpeedUp_1 * SpeedCostMultiplier);		
			P11.text = Cost_SpeedUp_1.ToString ("n0");	
		}  
	}

	public void TryUpSpeed2 ()
	{
		if (GoldHandler.DecreaseGold (Cost_SpeedUp_2)) {
			// Same 10% cut with a floor of 0.5; for example, 0.52 becomes 0.5 instead of 0.468.
			GoldHandler.RatePolygon = Mathf.Clamp (GoldHandler.RatePolygon * 0.9f, 0.5f, 100f);
			Cost_SpeedUp_2 = (Cost_SpeedUp_2 * SpeedCostMultiplier);		
			P12.text = Cost_SpeedUp_2.ToString ("n0");	
		}  
	}

	public void TryUpSpeed3 ()
	{
		if (GoldHandler.DecreaseGold (Cost_SpeedUp_3)) { 
			// The floor here is 1, so a rate of 1.05 becomes 1.
			GoldHandler.RateMissile = Mathf.Clamp (GoldHandler.RateMissile * 0.9f, 1f, 100f);
			Cost_SpeedUp_3 = (Cost_SpeedUp_3 * SpeedCostMultiplier);		
			P13.text = Cost_SpeedUp_3.ToString ("n0");	
		}  
	}

	public void TryUpSpeed4 ()
	{
		if (GoldHandler.DecreaseGold (Cost_SpeedUp_4)) { 
			// The floor here is 2; once the rate reaches 2, purchases still take gold and raise
			// the price but leave the rate at 2.
			GoldHandler.RateHyperCube = Mathf.Clamp (GoldHandler.RateHyperCube * 0.9f, 2f, 100f);
			Cost_SpeedUp_4 = (Cost_SpeedUp_4 * SpeedCostMultiplier);		
			P14.text = Cost_SpeedUp_4.ToString ("n0");	
		}  
	}


}
