using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts a scene through the host's scene table on a fresh data folder and feeds it the host's
	/// typed commands, as the start program does; collects what it prints.
	/// </summary>
	public sealed class Play : IDisposable
	{
		/// <summary>The game's static fields as a new process has them, taken before the first test ran.</summary>
		static Dictionary<FieldInfo, object> freshStatics;

		readonly StringWriter output = new StringWriter();
		public readonly string DataPath;

		public Play(string scene, string dataPath = null)
		{
			DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "zenmevo-test-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("ZENMEVO_DATA", DataPath);
			Environment.SetEnvironmentVariable("ZENMEVO_CACHE", Path.Combine(DataPath, "cache"));
			EngineHost.Reset();
			RestoreStatics();
			EngineHost.Out = output;
			SceneTable.Install();
			EngineHost.Start(scene);
		}

		/// <summary>Runs the commands, one a line, and returns what was printed since the last call.</summary>
		public string Run(params string[] commands)
		{
			foreach (var command in commands)
			{
				Program.Run(command);
			}
			var text = output.ToString();
			output.GetStringBuilder().Clear();
			return text;
		}

		/// <summary>Takes the game's static fields as the test process loads, before any test touched them.</summary>
		[ModuleInitializer]
		internal static void TakeFreshStatics()
		{
			freshStatics = typeof(UnityScene).Assembly.GetTypes()
				.Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly)
				.ToDictionary(f => f, f => f.GetValue(null));
		}

		/// <summary>Each test starts the game as a new process would: its static fields back at their first values.</summary>
		static void RestoreStatics()
		{
			foreach (var field in freshStatics)
			{
				field.Key.SetValue(null, field.Value);
			}
		}

		public void Dispose()
		{
			EngineHost.Reset();
			EngineHost.Out = Console.Out;
		}
	}
}
