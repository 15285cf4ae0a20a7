// The host's part of the engine: creates the login scene, starts it, draws frames and passes typed input on.
using System;
using System.Threading;
using UnityEngine;

public class host {
	// What the scene's inspector holds: blank placeholder textures and a skin with one custom style.
	public static mainscenecode1 Open() {
		mainscenecode1 scene = new mainscenecode1();
		scene.gladTexture = scene.specIcon = scene.p2Texture = scene.emailTexture = scene.pwdTexture = new Texture2D(1, 1);
		scene.testGUIskin = new GUISkin();
		scene.testGUIskin.customStyles = new GUIStyle[] { new GUIStyle() };
		scene.SendMessage("Awake");
		scene.SendMessage("Start");
		scene.Frame();
		return scene;
	}

	// "type N TEXT" or "click CAPTION", then one frame.
	public static void Input(mainscenecode1 scene, string line) {
		string[] w = line.Split(new char[] { ' ' }, 3);
		if (w[0] == "type" && w.Length > 1) GUI.Type(int.Parse(w[1]), w.Length > 2 ? w[2] : "");
		else if (w[0] == "click" && w.Length > 1) GUI.Click(line.Substring(6));
		else Console.WriteLine("? type N TEXT | click CAPTION");
		scene.Frame();
	}

	// Draws frames until no coroutine waits, for a few seconds at most.
	public static void Wait(mainscenecode1 scene) {
		DateTime end = DateTime.Now.AddSeconds(8);
		while (scene.waiting && DateTime.Now < end) {
			Thread.Sleep(20);
			scene.Frame();
		}
	}

	static void Print() {
		Console.WriteLine("----");
		foreach (string s in GUI.drawn) Console.WriteLine(s);
	}

	public static void Main(string[] args) {
		if (args.Length > 0) pubvar.serverBaseAddr = args[0];
		mainscenecode1 scene = Open();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Input(scene, line);
			Print();
			if (scene.waiting) {
				Wait(scene);
				Print();
			}
		}
		scene.SendMessage("OnApplicationQuit");
	}
}
