using System;
using System.IO;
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
		readonly StringWriter output = new StringWriter();
		public readonly string DataPath;

		public Play(string scene, string dataPath = null)
		{
			DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "zenmevo-test-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("ZENMEVO_DATA", DataPath);
			Environment.SetEnvironmentVariable("ZENMEVO_CACHE", Path.Combine(DataPath, "cache"));
			EngineHost.Reset();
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

		public void Dispose()
		{
			EngineHost.Reset();
			EngineHost.Out = Console.Out;
		}
	}
}
