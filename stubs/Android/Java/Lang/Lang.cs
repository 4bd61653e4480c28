// Stand-in for the java.lang classes the app names besides Object: Thread (Run runs its action on the
// calling thread), Math, the exceptions and ICharSequence.
using System;

namespace Java.Lang
{
	public interface ICharSequence
	{
	}

	public class RuntimeException : System.Exception
	{
		public RuntimeException (string message) : base (message)
		{
		}
	}

	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException (string message) : base (message)
		{
		}
	}

	public class Thread : Object
	{
		readonly Action action;

		public Thread (Action runnable)
		{
			action = runnable;
		}

		public void Run () => action ();

	}

	public static class Math
	{
		public static int Abs (int i) => System.Math.Abs (i);
	}
}
