/*
 * Drives the game from text input: Main starts the first scene (the first argument, or Logo) and
 * passes each trimmed input line to Run until quit or end of input. Run splits each line into a
 * command word and its arguments, then hands them to EngineHost or UIHost. It flushes
 * EngineHost.Out after every command except quit, blank lines and #-lines.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using ZenmeVo;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// The start program: builds the first scene (Logo, or the scene named on the command line) and
	/// reads typed commands, one a line, until `quit` or the end of input.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			SceneTable.Install();
			EngineHost.Start(args.Length > 0 ? args[0] : "Logo");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Run(line.Trim()))
				{
					break;
				}
			}
			return 0;
		}

		/// <summary>Runs one command; false for `quit`.</summary>
		public static bool Run(string line)
		{
			if (line.Length == 0 || line.StartsWith("#"))
			{
				return true;
			}
			// Splits only at the first space, so rest keeps its own spaces: "type name hello
			// world" gives "type" and "name hello world".
			var parts = line.Split(new[] { ' ' }, 2);
			var rest = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
			case "quit":
				return false;
			case "wait":
				EngineHost.RunFrames(int.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "tap":
				// Empty entries are dropped, so "tap 100  200" still gives x 100, y 200; the
				// invariant culture makes "1.5" read the same under any locale.
				var xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				EngineHost.Tap(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
				break;
			case "flick":
				EngineHost.Flick(rest);
				break;
			case "drag":
				var d = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				UIHost.Drag(new Vector2(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture)),
					new Vector2(float.Parse(d[2], CultureInfo.InvariantCulture), float.Parse(d[3], CultureInfo.InvariantCulture)));
				break;
			case "click":
				if (!UIHost.Click(rest))
				{
					EngineHost.Out.WriteLine("no button: " + rest);
				}
				break;
			case "key":
				EngineHost.Key(rest);
				break;
			case "type":
				// The field name ends at the first space; the text after it may hold spaces and is
				// empty when missing.
				var nt = rest.Split(new[] { ' ' }, 2);
				if (!UIHost.Type(nt[0], nt.Length > 1 ? nt[1] : ""))
				{
					EngineHost.Out.WriteLine("no input field: " + nt[0]);
				}
				break;
			case "dump":
				UIHost.Dump(EngineHost.Out);
				// The numbers that the game's number images show.
				foreach (var n in Object.FindObjectsOfType<NumberImageController>())
				{
					EngineHost.Out.WriteLine("number " + n.Number + " (" + n.gameObject.name + ")");
				}
				break;
			case "scene":
				EngineHost.Out.WriteLine(EngineHost.ActiveScene);
				break;
			default:
				EngineHost.Out.WriteLine("unknown command: " + line);
				break;
			}
			EngineHost.Out.Flush();
			return true;
		}
	}
}
