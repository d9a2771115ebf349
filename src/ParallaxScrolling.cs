/*
 * Scrolls this background piece and its buddy left at a fixed speed plus half the generator's game
 * speed. Either one jumps back to the buddy's starting x once it passes endX, so the two tiles
 * keep taking turns.
 */
using UnityEngine;

public class ParallaxScrolling : MonoBehaviour {

	public WaveGenerator man;
	public Transform buddy;
	public float endX;
	float respawnX;
	public float scrollSpeed;

	void Start () {
		respawnX = buddy.position.x;
	}

	void Update () {
		if(!man.GetGameActive()){
			return;
		}

		transform.Translate(Vector2.left * scrollSpeed * Time.deltaTime);
		transform.Translate(Vector2.left * man.GetGameSpeed() *.5f * Time.deltaTime);

		buddy.Translate(Vector2.left * scrollSpeed * Time.deltaTime);
		buddy.Translate(Vector2.left * man.GetGameSpeed() *.5f * Time.deltaTime);

		if(transform.position.x < endX){
			transform.position = new Vector3(respawnX, transform.position.y, transform.position.z);
		}

		if(buddy.position.x < endX){
			buddy.position = new Vector3(respawnX, buddy.position.y, buddy.position.z);
		}
	}
}
