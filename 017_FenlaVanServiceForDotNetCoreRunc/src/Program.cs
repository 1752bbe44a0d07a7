/*
 * Prints a start banner and hands control to Big2ServiceRuncher.Run, whose polling loop blocks
 * Main until that loop ends.
 */
using System;

namespace FenlaVan.Service.ForDotNetCore.Runcher.Linux
{
	class Program
	{
		static void Main(string[] args)
		{
			Console.WriteLine();
			Console.WriteLine();
			Console.WriteLine("FenlaVan.Service.ForDotNetCore.Runcher.Linux Start ");
			Console.WriteLine();
			Console.WriteLine();

			var runcher = new Big2ServiceRuncher();
			runcher.Run();
		}
	}
}
