/*
 * Floating number that drifts upward by UpSpeed and fades by AlphaSpeed on each physics step,
 * destroying itself once alpha reaches zero. Start offsets it randomly by up to RNDRNG on both
 * axes and remembers that spot for TurnOn.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldGetText : MonoBehaviour {
	public float UpSpeed = 1;
	public float AlphaSpeed = -0.02f;
	public float RNDRNG = 20;

	private RectTransform rT;
	private Text t;
	private Vector2 origPos;
	private bool previousState;

	void Start () {
		rT = GetComponent<RectTransform> ();
		t = GetComponent<Text> ();

		Vector2 rndA = new Vector2 ( transform.position.x + Random.Range (RNDRNG, -RNDRNG), transform.position.y + Random.Range (RNDRNG, -RNDRNG));
		transform.position = rndA;
		origPos = rndA;

	}

	public void TurnOn(int v){
		t.text = v.ToString("n0");
		transform.position = origPos;
	}
	

	void Update () {

	}

	void FixedUpdate(){
		rT.position = new Vector2 (rT.position.x, rT.position.y + UpSpeed);

		Color c = t.color;
		c.a = c.a + AlphaSpeed;
		t.color = c;

		// From full alpha with the default -0.02 this takes 50 steps.
		if (c.a <= 0) {
			Destroy (this.gameObject);
		}

	}

}
