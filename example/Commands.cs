// The player's hands: typed commands that tap buttons, press keys, tilt the device and let time run.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	public static void Run (string line)
	{
		// Splits into at most three words, so the third keeps its spaces: "click Menu.Say a b"
		// gives "click", "Menu.Say" and "a b". A blank line gives one empty word, which the ""
		// case ignores.
		var words = line.Trim ().Split (' ', 3);
		try {
			switch (words[0]) {
			case "click":
				Click (words[1], words.Length > 2 ? words[2] : null);
				break;
			case "key":
				Input.Press (Enum.Parse<KeyCode> (words[1]));
				break;
			case "tilt":
				Input.acceleration = new Vector3 (float.Parse (words[1], CultureInfo.InvariantCulture), 0, 0);
				break;
			case "wait":
				Engine.Run (float.Parse (words[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				Show ();
				break;
			case "":
				break;
			default:
				Console.WriteLine ("unknown command: " + line);
				break;
			}
		} catch (Exception e) {
			// A missing word, a bad number or key name, or an error in the clicked method is
			// printed and the loop goes on. Reflection wraps the method's own error, so its inner
			// message is shown.
			Console.WriteLine ("cannot do \"" + line + "\": " + (e.InnerException ?? e).Message);
		}
	}

	// As a button's OnClick: the public method of the scene's script, with an int or a string argument.
	static void Click (string target, string argument)
	{
		var name = target.Split ('.');
		// The part before the first dot picks the first script whose class name matches, and the
		// part after the last dot names the method. A target without a dot, such as "Foo", uses
		// "Foo" for both.
		var script = Engine.objects.SelectMany (g => g.GetComponents<MonoBehaviour> ()).FirstOrDefault (b => b.GetType ().Name == name[0]);
		var method = script?.GetType ().GetMethod (name.Last ());
		if (method == null) {
			Console.WriteLine ("no " + target + " in this scene");
			return;
		}
		var parameters = method.GetParameters ();
		// Every parameter gets the same argument, converted to its type. With no argument, an int
		// parameter fails, and Run reports the error.
		method.Invoke (script, parameters.Select (p => Convert.ChangeType (argument, p.ParameterType)).ToArray ());
		Engine.EndFrame ();
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Application.loadedLevelName);
		foreach (var g in Engine.objects)
			Console.WriteLine ("  " + g.name + (g.activeSelf ? "" : " (inactive)") + " " + g.transform.position + string.Concat (g.GetComponents<Component> ().Select (Describe)));
		Console.WriteLine ("PlayerPrefs: " + string.Join (", ", Engine.prefs.Select (p => p.Key + "=" + p.Value)));
	}

	static string Describe (Component c)
	{
		switch (c) {
		case Transform t:
			return "";
		case Text t:
			return ", text \"" + t.text + "\"";
		case Image i:
			return ", fill " + i.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture);
		case AudioSource a:
			return ", volume " + a.volume;
		case Animation a:
			return ", playing " + a.clip?.name;
		case Animator a:
			return ", " + string.Join (" ", a.bools.Select (p => p.Key + "=" + p.Value));
		// Sits after the specific cases, so a disabled component matched above still shows its
		// value without "(off)".
		case Behaviour b when !b.enabled:
			return ", " + c.GetType ().Name + " (off)";
		default:
			return ", " + c.GetType ().Name;
		}
	}
}
