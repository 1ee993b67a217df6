using System;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the game as the Unity player would: builds Login1, runs the frame loop and prints the
/// game's log. The login button is pressed once the game enables it (setting pressLogin), or when
/// a line is typed. Stops when the login has led to another scene, or after maxFrames.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string file = args.Length > 0 ? args[0] : "player/settings.json";
		PlayerSettings settings = PlayerSettings.Read(file);
		LaucherUI laucherUI = Login1.Build(settings);

		bool pressed = false;
		string scene = Application.loadedLevelName;
		for (int frame = 0; frame < settings.maxFrames; frame++)
		{
			EngineLoop.Frame();
			Thread.Sleep(5);
			if (!pressed && laucherUI && laucherUI.mLoginMessage.enabled && (settings.pressLogin || Console.KeyAvailable && Console.ReadLine() != null))
			{
				pressed = true;
				Debug.Log("[player] login tables loaded and login button enabled: pressing it");
				laucherUI.mLoginMessage.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
			if (Application.loadedLevelName != scene)
			{
				scene = Application.loadedLevelName;
				Debug.Log("[player] scene " + scene);
				if (scene != "Login1" && scene != "NavLoading")
				{
					return 0;
				}
			}
		}
		Debug.Log("[player] stopped after " + settings.maxFrames + " frames in scene " + scene);
		return scene == "Login1" ? 1 : 0;
	}
}
