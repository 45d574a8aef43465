// The Unity player's part: loads "home", then reads one command a line from standard input until
// its end or Application.Quit, running the frames and passing on the user's input. What the game
// logs is printed as it comes.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	const string help = "commands: frames N | send PATH METHOD | touch X Y | release | tilt X Y Z | key NAME | keyup NAME | slider PATH VALUE | show PATH | add PATH COMPONENT";

	public static void Main () {
		Scenes.Register();
		Application.LoadLevel("home");
		Host.Frame();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ');
			// A path may hold spaces, as "UI Root (3D)/Camera": it runs up to the command's last word.
			string path = string.Join(" ", words, 1, Math.Max(0, words.Length - (words[0] == "show" ? 1 : 2)));
			string last = words[words.Length - 1];
			GameObject target = Host.Find(path);
			switch (words[0]) {
			case "frames":
				Host.Frames(int.Parse(last));
				break;
			case "touch":
				UICamera.touchCount = 1;
				UICamera.lastHit.point = new Vector3(Number(words[1]), Number(words[2]), 0f);
				break;
			case "release":
				UICamera.touchCount = 0;
				break;
			case "tilt":
				Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
				break;
			case "key":
				Input.heldKeys.Add((KeyCode)Enum.Parse(typeof(KeyCode), last));
				break;
			case "keyup":
				Input.heldKeys.Remove((KeyCode)Enum.Parse(typeof(KeyCode), last));
				break;
			case "send":
			case "slider":
			case "show":
			case "add":
				if (target == null) {
					Console.WriteLine("no object " + path);
				} else if (words[0] == "send") {
					target.SendMessage(last);
				} else if (words[0] == "slider") {
					target.GetComponent<UISlider>().value = Number(last);
				} else if (words[0] == "add") {
					target.AddComponent(Type.GetType(last + ", Game", true));
				} else {
					UILabel label = target.GetComponent<UILabel>();
					Console.WriteLine(path + ": " + (target.activeInHierarchy ? "active" : "inactive") + " at " + target.transform.position + (label == null ? string.Empty : " \"" + label.text + "\""));
				}
				break;
			default:
				Console.WriteLine(help);
				break;
			}
		}
	}

	static float Number (string text) { return float.Parse(text, CultureInfo.InvariantCulture); }
}
