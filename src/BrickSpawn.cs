/*
 * Counts down a random 2 to 4 second timer while the WaveGenerator on the same object reports
 * active play. When the timer runs out, it spawns a brick at x = 18 at a random height from 4 to 9
 * and links the brick to that generator.
 */
using UnityEngine;

public class BrickSpawn : MonoBehaviour {

	public GameObject brickPrefab;
	float minTimer;
	float maxTimer;
	float minHeight;
	float maxHeight;
	public float spawnTimer;

	void Start () {
		minTimer = 2;
		maxTimer = 4;
		minHeight = 4;
		maxHeight = 9;
		ResetTimer();
	}

	void Update () {
		if(!GetComponent<WaveGenerator>().GetGameActive()){
			return;
		}
		if(GetComponent<WaveGenerator>().GetGameActive()){
			spawnTimer -= Time.deltaTime;
		}

		if(spawnTimer < 0){
			SpawnBrick();
		}
	}

	void SpawnBrick() {
		if(!GetComponent<WaveGenerator>().GetGameActive()){
			return;
		}
		Vector2 pos = new Vector2(18, Random.Range(minHeight, maxHeight));

		GameObject brick = Instantiate(brickPrefab, pos, Quaternion.identity);
		
		// This is assigned once, so each brick keeps the game speed from the moment it spawned.
		brick.GetComponent<BrickScript>().gameSpeed = GetComponent<WaveGenerator>().GetGameSpeed();
		brick.GetComponent<BrickScript>().manager = GetComponent<WaveGenerator>();
		ResetTimer();
	}

	void ResetTimer() {
		spawnTimer = Random.Range(minTimer, maxTimer);
	}

}
