/*
 * Projectile fired by ActorShip. It flies along its own forward axis while its visual spins ever
 * faster, and on its first collision it awards GoldHandler.CubesPerMissile gold and destroys
 * itself.
 */
using UnityEngine;

public class ActorMissile : MonoBehaviour {

	public float speed;
	public ParticleSystem pS;
	public Transform visual;

	private int rSpeed;

	void Start () {

	}
	

	void Update () {
	
	}

	void FixedUpdate ()
	{
		transform.Translate (Vector3.forward * speed);
		rSpeed++;
		visual.Rotate (new Vector3 (rSpeed, 0, 0), Space.Self);
	}


	void OnCollisionEnter(Collision hit)
	{

		// Detaching lets the particles outlive the missile; they are destroyed four seconds later.
		pS.transform.parent = null;
		pS.Emit (10);
		GoldHandler.IncreaseGold (GoldHandler.CubesPerMissile);
		Destroy (pS.gameObject, 4);
		Destroy (gameObject);

	}


}
