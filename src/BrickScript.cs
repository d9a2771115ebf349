/*
 * Moves a spawned brick left every frame and destroys it in three cases: when play stops, when it
 * passes x = -1 after an angry shout, or when it comes near the "prez" object, which scores a
 * point.
 */
using UnityEngine;

public class BrickScript : MonoBehaviour {
	public GameObject particle;
	public WaveGenerator manager;
	private GameObject mrPrez;
	public float gameSpeed;
	float speed = 1;
	float collisionRadius = 2;

	void Start () {
		mrPrez = GameObject.FindGameObjectWithTag("prez");
	}

	void Update () {
		if(!manager.GetGameActive()){
			Destroy(gameObject);
		}

		float s = speed * gameSpeed;
		// The speed has a floor of 3, so a gameSpeed of 1 still moves the brick at 3 units per
		// second.
		if(s < 3){

			s = 3;
		}
		 
		transform.Translate(Vector2.left * s * Time.deltaTime);

		if(transform.position.x < -1){
			manager.PlayAngryShout();
			Destroy(gameObject);
		}

		if(mrPrez != null && Vector3.Distance(transform.position, mrPrez.transform.position) < collisionRadius){
			Collision();
		}

	}

	void Collision() {
		manager.AddPoint();
		Instantiate(particle, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}

}
