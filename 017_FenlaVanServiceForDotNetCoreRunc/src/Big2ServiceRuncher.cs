/*
 * Keeps three dotnet-hosted programs running on Linux by polling the process list every three
 * seconds and relaunching any that are missing. Run and Stop find the programs the same way: they
 * read each dotnet process's command line through GetArgs and look for lowercased substrings
 * naming the three dlls. Stop clears isRunStatus so the Run loop ends, then kills every matching
 * process.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace FenlaVan.Service.ForDotNetCore.Runcher.Linux
{
	public class Big2ServiceRuncher
	{
		private object thisLock = new object();

		/// <summary>
		/// Run sets it and Stop clears it; the loop tests it only at the top of each pass, so a
		/// pass already under way still finishes.
		/// </summary>
		private bool isRunStatus = false;

		public Big2ServiceRuncher()
		{
		}

		public void Run()
		{
			Console.WriteLine("Big2ServiceRuncher Start");

			this.isRunStatus = true;

			var mainWait = new AutoResetEvent(false);

			while (this.isRunStatus)
			{
				try
				{
					Console.Write(".");

					var processes = System.Diagnostics.Process.GetProcesses();
					Console.Write("^");

					// A flag turns true once any command line contains its dll path; the checks
					// are else-if, so one command line counts toward at most one flag.
					bool isFenlaVanWebApi = false;
					bool isFenlaVanWebApiForService = false;
					bool isFenlaVanWebApiForServiceMsnger = false;

					foreach (var p in processes)
					{
						if(p.ProcessName.ToLower().EndsWith("dotnet") == false)
						{
							continue;
						}

						var cmdLine = GetArgs(p);

						if (string.IsNullOrEmpty(cmdLine))
						{
							continue;
						}

						var lowerCaseCmdLine = cmdLine.ToLower();

						if(lowerCaseCmdLine.IndexOf("fenlavanwebapi.dll") >= 0)
						{
							isFenlaVanWebApi = true;
						}
						else if(lowerCaseCmdLine.IndexOf("service/fenlavan.service.dll") >= 0)
						{
							isFenlaVanWebApiForService = true;
						}
						else if(lowerCaseCmdLine.IndexOf("service/fenlavan.service.msnger.dll") >= 0)
						{
							isFenlaVanWebApiForServiceMsnger = true;
						}
					}


					// The folder of the running assembly becomes the working directory, so the
					// relative dll arguments below resolve there.
					var currentForder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

					if (isFenlaVanWebApi == false)
					{
						System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("../dotnet/dotnet", "FenlaVanWebApi.dll");

						start.WorkingDirectory = currentForder;
						start.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden; //ウィンドウを表示しないようにする
						System.Diagnostics.Process.Start(start);
						Console.WriteLine(" Process.Start :FenlaVanWebApi.dll");
					}


					if (isFenlaVanWebApiForService == false)
					{
						System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("../dotnet/dotnet", "Service/FenlaVan.Service.dll");
						start.WorkingDirectory = currentForder;
						start.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden; //ウィンドウを表示しないようにする
						System.Diagnostics.Process.Start(start);
						Console.WriteLine(" Process.Start :FenlaVan.Service.dll");
					}

					if (isFenlaVanWebApiForServiceMsnger == false)
					{
						System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("../dotnet/dotnet", "Service/FenlaVan.Service.Msnger.dll");
						start.WorkingDirectory = currentForder;
						start.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden; //ウィンドウを表示しないようにする
						System.Diagnostics.Process.Start(start);
						Console.WriteLine(" Process.Start :FenlaVan.Service.Msnger.dll");
					}

					Thread.Sleep(3000);
				}
				catch
				{
					// Any exception in a pass, such as a failed launch, pauses the loop for 100
					// seconds before the next scan.
					Thread.Sleep(100000);
				}
			}
		}

		public void Stop()
		{
			this.isRunStatus = false;

			var processes = System.Diagnostics.Process.GetProcesses();

			foreach(var p in processes)
			{
				// The name must equal dotnet exactly here, while Run accepts any name ending in
				// dotnet.
				if(p.ProcessName.ToLower() != "dotnet")
				{
					continue;
				}

				var cmdLine = GetArgs(p);

				if (string.IsNullOrEmpty(cmdLine))
				{
					continue;
				}

				var lowerCaseCmdLine = cmdLine.ToLower();

				if (lowerCaseCmdLine.IndexOf("fenlavanwebapi.dll") >= 0)
				{
					p.Kill();
				}
				else if (lowerCaseCmdLine.IndexOf("service/fenlavan.service.dll") >= 0)
				{
					p.Kill();
				}
				else if (lowerCaseCmdLine.IndexOf("service/fenlavan.service.msnger.dll") >= 0)
				{
					p.Kill();
				}
			}
		}

		private string GetArgs(System.Diagnostics.Process process)
		{

			#region Linux

			try
			{
				// /proc/<pid>/cmdline separates and ends arguments with NUL characters. For
				// example, "/usr/bin/dotnet\0FenlaVanWebApi.dll\0" splits into the path, the dll
				// and an empty tail; when the path equals MainModule's file name it is dropped,
				// giving "FenlaVanWebApi.dll " with a trailing space.
				string rawCommandLine = File.ReadAllText($"/proc/{process.Id}/cmdline");
				if (!string.IsNullOrWhiteSpace(rawCommandLine))
				{
					string[] segments = rawCommandLine.Split('\0');
					if (segments.FirstOrDefault() == process.MainModule?.FileName)
						// For some reason, the first argument actually repeats the process name, so the below trimms it
						return string.Join(" ", segments.Skip(1));
					else
						return rawCommandLine.Replace("\0", " ");
				}
				// Empty or whitespace-only content gives an empty string, which both callers skip.
				return "";
			}
			catch
			{
				// The placeholder is not empty, so callers still test it against the dll names,
				// which it does not contain.
				return "[cannot determine command line arguments]";
			}

			#endregion
		}
	}

	public static class ProcessExtensions
	{
		/// <summary>
		/// Returns StartInfo.Arguments, or an empty string when StartInfo is null; Run and Stop
		/// read command lines through GetArgs instead.
		/// </summary>
		public static string GetCommandLine(this System.Diagnostics.Process process)
		{

			if (process.StartInfo == null) return "";

			return process.StartInfo.Arguments;
		}
	}
}
