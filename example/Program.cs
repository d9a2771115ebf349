// The host's part: loads Mainscene and runs its frames from the keyboard, writing twice a second
// what the screen would show, as there is no renderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

Application.levels["Mainscene"] = Mainscene.Build;
Application.LoadLevel("Mainscene");
Console.WriteLine("Enter: start button, Space: pump the wave, Escape: restart at the end, Ctrl+C: quit");
for(int frame = 0; ; frame++){
	var keys = new List<KeyCode>();
	while(Console.KeyAvailable){
		var key = Console.ReadKey(true).Key;
		if(key == ConsoleKey.Enter && Mainscene.title?.activeInHierarchy == true){
			Mainscene.manager.GoToDisclaimer();
		}
		if(key == ConsoleKey.Spacebar){
			keys.Add(KeyCode.Space);
		}
		if(key == ConsoleKey.Escape){
			keys.Add(KeyCode.Escape);
		}
	}
	Application.RunFrame(1 / 60f, keys.ToArray());
	if(frame % 30 == 0){
		Console.WriteLine(string.Join("  ", GameObject.level.Where(g => g.activeInHierarchy && g.GetComponent<Image>() != null)
			.Select(g => $"{g.name} ({g.transform.position.x:0.#}, {g.transform.position.y:0.#})" + (g == Mainscene.manager.mainWave.gameObject ? $" height {g.transform.localScale.y:0.#}" : ""))));
	}
	Thread.Sleep(1000 / 60);
}
