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
			default:
				Console.WriteLine ("usage: dotnet run --project example -- bindings");
				return 1;
			}
		}
	}
}
