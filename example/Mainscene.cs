// The level "Mainscene", laid out in code as the editor's scene and inspector would lay it out.
// Objects with an Image are the ones that would be drawn; art and sound are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Mainscene {
	// what the start button calls, and the title it stands on
	public static WaveGenerator manager;
	public static GameObject title;

	public static void Build() {
		var cam = Make("Camera", art: false);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		var man = Make("Manager", art: false);
		manager = man.AddComponent<WaveGenerator>();
		man.AddComponent<AudioSource>();
		manager.backMusic = Make("Music", art: false).AddComponent<AudioSource>();
		title = Make("Title");
		manager.disclaimer = Make("Disclaimer", title, shown: false);
		manager.introSlides = Enumerable.Range(1, 5).Select(i => Make("Slide" + i, title, shown: false)).ToList();
		manager.endings = Enumerable.Range(1, 6).Select(i => Make("Ending" + i, shown: false)).ToList();
		manager.blackFade = Make("BlackFade", Make("FadeCanvas", art: false, shown: false)).GetComponent<Image>();
		manager.mainObjects = Make("MainObjects", art: false);
		var wave = Make("Wave", manager.mainObjects);
		manager.mainWave = wave.transform;
		manager.prezPosition = Make("PrezPosition", wave, false, y: 1).transform;
		var strip = Make("Background1", manager.mainObjects, y: 5).AddComponent<ParallaxScrolling>();
		strip.man = manager;
		strip.buddy = Make("Background2", manager.mainObjects, x: 20, y: 5).transform;
		strip.endX = -20;
		strip.scrollSpeed = 1;
		manager.mrPrez = Make("MrPrez", manager.mainObjects, false);
		manager.mrPrez.tag = "prez";
		manager.prezAnimStates = new List<GameObject> { Make("PrezIdle", manager.mrPrez), Make("PrezSmile", manager.mrPrez, shown: false) };
		manager.prezShouts = Clips("shout", 31);
		manager.prezAngryShouts = Clips("angry", 3);
		var brick = Prefab(Make("Brick"));
		brick.AddComponent<BrickScript>().particle = Prefab(Make("Sparkle"));
		man.AddComponent<BrickSpawn>().brickPrefab = brick;
	}

	static GameObject Make(string name, GameObject parent = null, bool art = true, bool shown = true, float x = 0, float y = 0) {
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		if(art){
			g.AddComponent<Image>();
		}
		g.SetActive(shown);
		return g;
	}

	// a prefab is an asset, not a part of the level
	static GameObject Prefab(GameObject g) {
		GameObject.level.Remove(g);
		return g;
	}

	static List<AudioClip> Clips(string name, int count) =>
		Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToList();
}
