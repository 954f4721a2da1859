/*
 * Runs the game's menus from a console. It chooses a save folder (STRIKER_SAVE or ./save) and
 * resets Host on it. It starts a local records server whose address replaces the records and promo
 * URLs. It registers the scenes and loads the scene named by the first argument, or main_menu.
 * Each input line is then a command passed to Host. After each command that is handled, the
 * current scene's controls, any new errors and any newly opened URLs are printed.
 */
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Count the errors and opened URLs already printed, so each one appears once.
	/// </summary>
	static int errors_shown, urls_shown;

	public static void Main(string[] args)
	{
		string save = Environment.GetEnvironmentVariable("STRIKER_SAVE");
		if (string.IsNullOrEmpty(save))
			save = Path.Combine(Directory.GetCurrentDirectory(), "save");
		Directory.CreateDirectory(save);
		Host.Reset(save);
		// The server gets GlobalData's key, so both sides use the same value.
		GlobalData.records_url = GlobalData.promo_url = RecordsServer.Start();
		RecordsServer.secret_key = GlobalData.secret_key;
		Scenes.Register();
		Host.LoadScene(args.Length > 0 ? args[0] : "main_menu");
		Show();
		string line;
		// The loop ends on quit, at end of input, or when Host asks to quit.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			// The first word is the command; the rest, trimmed, is its argument.
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp);
			string arg = sp < 0 ? string.Empty : line.Substring(sp + 1).Trim();
			switch (cmd) {
			// Empty lines and unknown commands use continue, which skips the reprint.
			case "":
				continue;
			case "click":
				if (arg == string.Empty || !Host.Click(arg))
					Console.WriteLine("no control matches: " + arg);
				break;
			case "type":
				Host.Type(arg);
				break;
			case "tap":
				Host.Tap();
				break;
			case "drag":
				string[] d = arg.Split(' ');
				// dy stays 0 when only dx is given. Invariant culture makes "1.5" parse the same
				// on every locale.
				float dx, dy = 0;
				if (float.TryParse(d[0], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dx) && (d.Length < 2 || float.TryParse(d[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dy)))
					Host.Drag(dx, dy);
				else
					Console.WriteLine("drag <dx> [dy]");
				break;
			case "back":
				Host.Back();
				break;
			case "wait":
				float s;
				if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s))
					Host.Wait(s);
				else
					Console.WriteLine("wait <seconds>");
				break;
			// Does nothing but reach the reprint of the current scene.
			case "scene":
				break;
			case "quit":
				return;
			default:
				Console.WriteLine("commands: click <number or text>, type <text>, tap, drag <dx> [dy], back, wait <seconds>, scene, quit");
				continue;
			}
			Show();
		}
	}

	static void Show()
	{
		Console.WriteLine("== " + Host.Scene);
		foreach (GuiControl c in Host.Controls) {
			string s = string.Format("{0,4} {1}", c.index, c.kind);
			if (!string.IsNullOrEmpty(c.text))
				s += " \"" + c.text.Replace("\n", "\\n") + "\"";
			if (!string.IsNullOrEmpty(c.texture))
				s += " <" + c.texture + ">";
			if (!string.IsNullOrEmpty(c.style))
				s += " [" + c.style + "]";
			if (!c.enabled)
				s += " (disabled)";
			Console.WriteLine(s);
		}
		for (; errors_shown < Host.Errors.Count; errors_shown++)
			Console.WriteLine("error: " + Host.Errors[errors_shown]);
		for (; urls_shown < Host.OpenedUrls.Count; urls_shown++)
			Console.WriteLine("opened: " + Host.OpenedUrls[urls_shown]);
	}
}
