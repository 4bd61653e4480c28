// Stand-in for java.io: File, FileOutputStream and IOException, on the host's file system.
using System;

namespace Java.IO
{
	public class IOException : Exception
	{
		public IOException (string message) : base (message)
		{
		}
	}

	public class File : Java.Lang.Object
	{
		public static readonly string Separator = "/";

		public File (string path)
		{
			AbsolutePath = System.IO.Path.GetFullPath (path);
		}

		public string AbsolutePath { get; }

		public bool CreateNewFile ()
		{
			if (System.IO.File.Exists (AbsolutePath))
				return false;
			try {
				System.IO.File.WriteAllBytes (AbsolutePath, new byte [0]);
			} catch (System.IO.IOException e) {
				throw new IOException (e.Message);
			} catch (UnauthorizedAccessException e) {
				throw new IOException (e.Message);
			}
			return true;
		}

		public override string ToString () => AbsolutePath;
	}

	public class FileOutputStream : Java.Lang.Object
	{
		readonly string path;

		public FileOutputStream (File file)
		{
			path = file.AbsolutePath;
			System.IO.File.WriteAllBytes (path, new byte [0]);
		}

		public void Write (byte [] buffer)
		{
			using (var s = new System.IO.FileStream (path, System.IO.FileMode.Append))
				s.Write (buffer, 0, buffer.Length);
		}

		// Each Write opens and closes the file, so there is nothing left to release.
		public void Close ()
		{
		}
	}
}
