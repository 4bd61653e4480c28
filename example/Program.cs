/*
 * The first argument selects the mode. "bindings" runs the binding demo and "start" runs the app
 * session. Any other argument, or none, prints the usage and returns 1.
 */
using System;

namespace Example
{
	static class Program
	{
		static int Main (string [] args)
		{
			switch (args.Length > 0 ? args [0] : null) {
			case "bindings":
				Bindings.Run ();
				return 0;
			case "start":
				return Start.Run (args);
			default:
				Console.WriteLine ("usage: dotnet run --project example -- bindings | start DATAFOLDER [PORT]");
				return 1;
			}
		}
	}
}
