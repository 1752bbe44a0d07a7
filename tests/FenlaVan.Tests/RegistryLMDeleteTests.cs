using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace FenlaVan.Tests
{
	/// <summary>024 (net48) under Mono, whose registry keeps HKLM in folders under MONO_REGISTRY_PATH/LocalMachine (names in lower case).</summary>
	public class RegistryLMDeleteTests
	{
		/// <summary>
		/// Runs the utility under Mono with its registry redirected to the given folder, and
		/// returns the exit code with stdout and stderr joined for the assert messages.
		/// </summary>
		private static int Run(string store, out string output)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "FenlaVan.Util.Win32.Registry.LM.DeleteSubkey.PromptingLevel.exe")
			{
				WorkingDirectory = AppContext.BaseDirectory,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			// Each run gets its own registry folder, so the user's Mono registry is never read or
			// written.
			start.Environment["MONO_REGISTRY_PATH"] = store;
			using (Process p = Process.Start(start))
			{
				output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
				p.WaitForExit();
				return p.ExitCode;
			}
		}

		[Fact]
		public void UnderMono_DeletesPromptingLevel_AndASecondRunFindsItGone()
		{
			string store = Path.Combine(Path.GetTempPath(), "fenlavan-registry-" + Guid.NewGuid().ToString("N"));
			// Mono keeps each key as a lower-case folder, so the key is built as a path to its
			// leaf.
			string key = Path.Combine(store, "LocalMachine", "software", "microsoft", ".netframework", "security", "trustmanager", "promptinglevel");
			Directory.CreateDirectory(key);
			try
			{
				string output;
				Assert.True(Run(store, out output) == 0, output);
				Assert.False(Directory.Exists(key));
				// Only the leaf key goes; its parent must stay.
				Assert.True(Directory.Exists(Path.GetDirectoryName(key)));

				// With the key already gone, a second run must still exit 0.
				Assert.True(Run(store, out output) == 0, output);
				Assert.True(Directory.Exists(Path.GetDirectoryName(key)));
			}
			finally
			{
				Directory.Delete(store, true);
			}
		}
	}
}
