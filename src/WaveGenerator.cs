/*
 * Runs the whole game flow. A timed intro of slides and shouts calls StartGame, and play becomes
 * active one second later. Each active frame then lowers the wave height, and Space presses raise
 * it. The rate at which the wave drops is also the game speed that other scripts read, and it
 * keeps rising while it is below 18. When the height reaches zero, the music stops, a black fade
 * plays and an ending is shown, after which Escape reloads the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaveGenerator : MonoBehaviour {
	public List<GameObject> prezAnimStates;
	public List<GameObject> introSlides;
	public AudioSource backMusic;
	public GameObject disclaimer;
	public List<GameObject> endings;
	public GameObject mainObjects;
	public Image blackFade;
	float fadeAlpha;
	public List<AudioClip> prezShouts;
	public List<AudioClip> prezAngryShouts;
	Transform cam;
	public GameObject mrPrez;
	public Transform mainWave;
	public Transform prezPosition;
	int points;
	public float startWaveHeight = 3f;
	float waveHeight;
	float maxWaveHeight = 11;
	float waveDecreaseRate = 1;
	float waveIncreaseRate = 3;
	float waveHeightSmooth;
	float waveTimer = Mathf.PI;
	float speedUpTimer;
	float speedUpTick = 2;
	float newDecreaseRate = 1f;
	float maxGameSpeed = 18;
	bool gameActive;
	public Vector2 mrPrezOffset = new Vector2(3,0);
	bool startGame;
	float startUpTimer = 1;
	bool gameOver;
	float audioTimer = 2;
	bool endScreen;

	void Start () {
		cam = Camera.main.gameObject.transform;
		startGame = false;

		waveHeight = startWaveHeight;
		waveHeightSmooth = waveHeight;
		speedUpTimer = speedUpTick;
		mainWave.localScale = new Vector2(1, waveHeightSmooth);
		mrPrez.transform.position = new Vector2(prezPosition.position.x, prezPosition.position.y) + mrPrezOffset;
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && endScreen){
			Application.LoadLevel("Mainscene");
		}
		if(startUpTimer > 0 && startGame){
			startUpTimer -= Time.deltaTime;
		}
		// Before endScreen is set, this turns gameActive back on every frame, so WaveControl keeps
		// running and GameOver keeps advancing the fade.
		if(startUpTimer <= 0 && !endScreen){
			gameActive = true;
		}
		if(gameActive) {
			WaveControl();
		}

	}

	void WaveControl() {
		audioTimer -= Time.deltaTime;

		if(waveHeight > 0){
			waveHeight -= waveDecreaseRate * Time.deltaTime;
		}

		if(waveDecreaseRate < maxGameSpeed){
			speedUpTimer -= Time.deltaTime;
		}
		if(waveDecreaseRate >= maxGameSpeed){
			print("maxSpeed");
		}
		// Every two seconds the target rate goes up by 0.5. For example, it goes from 1 to 3 after
		// eight seconds, and the actual rate eases toward it at the end of this method.
		if(speedUpTimer < 0) {
			speedUpTimer = speedUpTick;
			newDecreaseRate += 0.5f;
		}

		if(waveHeight <= 0 && !gameOver){
			gameOver = true;
			backMusic.Stop();
		}
		if(gameOver){
			GameOver();
		}

		if(Input.GetKeyDown(KeyCode.Space)) {
			// A press at height 10 still adds 3, giving 13, so only presses at 11 or more are
			// ignored.
			if(waveHeight < maxWaveHeight){
				waveHeight += waveIncreaseRate;
			}
			if(audioTimer < 0){
				// The integer Range leaves out 3, so ran is 1 or 2, and an allowed press plays a
				// shout about half the time.
				int ran = Random.Range(1,3);
				if(ran == 2 && gameActive){
					GetComponent<AudioSource>().PlayOneShot(prezShouts[Random.Range(0,prezShouts.Count)]);
					audioTimer -= Time.deltaTime;
					audioTimer = 2f;
				}
			}
		}

		waveHeightSmooth = Mathf.Lerp(waveHeightSmooth, waveHeight, 2 * Time.deltaTime);

		mainWave.localScale = new Vector2(1, waveHeightSmooth);
		mrPrez.transform.position = new Vector2(prezPosition.position.x, prezPosition.position.y) + mrPrezOffset;
		waveDecreaseRate = Mathf.Lerp(waveDecreaseRate, newDecreaseRate, Time.deltaTime);
	}

	void GameOver() {
		if(endScreen){
			return;
		}
		print("game over");
		gameActive = false;
		blackFade.gameObject.transform.parent.gameObject.SetActive(true);
		// fadeAlpha grows by deltaTime each frame, so the fade to black takes about one second.
		if(fadeAlpha < 1){
			fadeAlpha += Time.deltaTime;
		}
		blackFade.color = new Color(0, 0, 0, fadeAlpha);
		if(fadeAlpha >= 1 && !endScreen){
			print(points);
			print("activate endscreen");
			endScreen = true;
			mainObjects.SetActive(false);
			blackFade.gameObject.transform.parent.gameObject.SetActive(false);
			ActivateEnding();
		}
	}

	void ActivateEnding(){
		endings[5].SetActive(true);
	}

	public void PlayAngryShout(){
		GetComponent<AudioSource>().PlayOneShot(prezAngryShouts[Random.Range(0, prezAngryShouts.Count)]);
	}

	public void GoToDisclaimer(){
		StartCoroutine("disclaimerTimer");
	}

	/// <summary>
	/// Each of the six steps waits two seconds, so StartGame runs about twelve seconds after the
	/// call.
	/// </summary>
	IEnumerator disclaimerTimer(){
		disclaimer.SetActive(true);
		yield return new WaitForSeconds(2);
		disclaimer.SetActive(false);
		introSlides[0].SetActive(true);
		yield return new WaitForSeconds(2);
		introSlides[0].SetActive(false);
		introSlides[1].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(prezShouts[3]);
		yield return new WaitForSeconds(2);
		introSlides[1].SetActive(false);
		introSlides[2].SetActive(true);
		yield return new WaitForSeconds(2);
		introSlides[2].SetActive(false);
		introSlides[3].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(prezShouts[15]);
		yield return new WaitForSeconds(2);
		introSlides[3].SetActive(false);
		introSlides[4].SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(prezShouts[30]);
		yield return new WaitForSeconds(2);
		disclaimer.transform.parent.gameObject.SetActive(false);
		StartGame();
	}

	public void StartGame() {
		startGame = true;
		backMusic.Play();
	}

	/// <summary>
	/// The game speed is the wave's drop rate itself, so faster draining also means faster bricks
	/// and scrolling.
	/// </summary>
	public float GetGameSpeed() {
		return waveDecreaseRate;
	}

	public bool GetGameActive() {
		return gameActive;
	}

	public void AddPoint() {
		points++;
		StartCoroutine("prezSmile");
	}

	IEnumerator prezSmile(){
		prezAnimStates[0].SetActive(false);
		prezAnimStates[1].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		prezAnimStates[0].SetActive(true);
		prezAnimStates[1].SetActive(false);
	}
}
