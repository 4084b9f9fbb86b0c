using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The console start: reads one command a line, gives the game the input a player would, runs
/// frames of 1/50 s and prints a line of state after each command.
/// </summary>
public static class Program {

	/// <summary>
	/// 0.02 s is one frame at 50 frames per second, so "run 1" is 50 frames.
	/// </summary>
	const float frame = 0.02f;

	public static void Main() {
		Level.Start();
		string line;
		// The loop ends at the end of input or once the game asks to quit.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			try {
				Do(line.Trim());
				Console.WriteLine(State());
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	// run SECONDS runs frames; every other command gives its input to one frame.
	public static void Do(string line) {
		// Only the first space splits, so "hit DestroyGifts giftDestroyer" keeps both words in
		// arg.
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		Action events = null;
		switch (words[0]) {
			case "run":
				// Seconds round to whole frames, so "run 2.5" is 125 frames. Zero or a negative
				// value runs none, and no input frame follows.
				for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / frame); i > 0; i--) Engine.Frame(frame);
				return;
			// The name must match a KeyCode member exactly. An unknown name throws.
			case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(arg)); break;
			case "jump": Input.buttons.Add("Jump"); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0); break;
			case "gui": GUI.pressed.Add(arg); break;
			case "net":
				// Any argument other than "off" counts as reachable.
				Application.internetReachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "click":
				// The argument is "Type.Method", and without a dot the index throws. No arguments
				// are passed, so only public parameterless methods work.
				string[] method = arg.Split('.');
				Component target = Live(method[0]);
				MethodInfo handler = target.GetType().GetMethod(method[1]) ?? throw new ArgumentException("no method " + arg);
				// The call is put off to the frame's events, where a button press would arrive.
				events = () => handler.Invoke(target, null);
				break;
			case "hit":
				string[] hit = arg.Split(' ');
				// The optional second word is the tag of the other collider, "Player" by default.
				Collider other = GameObject.FindGameObjectWithTag(hit.Length > 1 ? hit[1] : "Player").GetComponent<Collider>();
				GameObject hitObject = Live(hit[0]).gameObject;
				events = () => hitObject.SendMessage("OnTriggerEnter", other);
				break;
			default: throw new ArgumentException("unknown command: " + line);
		}
		Engine.Frame(frame, events);
	}

	static Component Live(string typeName) {
		// The type is looked up by full name in the assembly that holds the scripts.
		Type type = typeof(GUIManager).Assembly.GetType(typeName) ?? throw new ArgumentException("no script " + typeName);
		// If several live objects have the type, any one of them is used.
		return (Component)UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no live " + typeName);
	}

	public static string State() {
		GUIManager gui = GUIManager.Instance;
		GameObject[] panels = { gui.mainMenuObj, gui.gameHUDObj, gui.levelsObj, gui.pauseObj, gui.gameOverObj, gui.levelCompleteObj, gui.howToPlayObj, gui.quitObj };
		Vector3 player = Controler.Instance.transform.position;
		SoundManager sound = SoundManager.Instance;
		// The first playing source names the music. If none plays, the line shows "none".
		AudioSource music = sound.m1.FirstOrDefault(m => m.isPlaying);
		// The invariant culture keeps "." as the decimal separator, so the line reads the same on
		// any machine.
		return string.Format(CultureInfo.InvariantCulture,
			"{0} | panels: {1} | score {2} gifts {3} | speed {4:0} | x {5:0.#} y {6:0.#} z {7:0} | time {8} | high {9} total {10} | live gifts {11} | music {12} | sound {13} music {14}",
			GameManager.Instance.mainstate, string.Join(",", panels.Where(p => p.activeSelf).Select(p => p.name)),
			ScoreManager.Instance.score, ScoreManager.Instance.giftCount, Controler.Instance.speed, player.x, player.y, player.z,
			Time.timeScale, PlayerPrefs.GetInt("highScore"), PlayerPrefs.GetInt("totalScore"),
			UnityEngine.Object.FindObjectsOfType(typeof(DestroyGifts)).Length,
			music == null ? "none" : music.clip.name, sound.s1[0].mute ? "muted" : "on", sound.m1[0].mute ? "muted" : "on");
	}
}
