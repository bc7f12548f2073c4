using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections;

namespace DrareNo
{
	public class FilesToolkit
	{
		public static string GetMD5Hash (string path)
		{
			// Reads the whole file into memory. The result is 32 lowercase hex characters, two per
			// byte.
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider ();
			byte[] bytes = File.ReadAllBytes (path);
			bytes = md5.ComputeHash (bytes);
			StringBuilder builder = new StringBuilder ();
	
			foreach (byte b in bytes)
			{
				builder.Append (b.ToString ("x2").ToLower ());
			}

			return builder.ToString ();
		}

		public static string GetRelativePath (string refPath, string path)
		{
			string relativePath = ".";
			refPath = Path.GetFullPath (refPath);
			path = Path.GetFullPath (path);

			// Paths on different roots have no relative form, so the result is null.
			if (Path.GetPathRoot (refPath) != Path.GetPathRoot (path))
				return null;

			char[] cSep = new char[] { Path.DirectorySeparatorChar };
			string[] stripRefPath = refPath.Split (cSep, StringSplitOptions.RemoveEmptyEntries);
			string[] stripPath = path.Split (cSep, StringSplitOptions.RemoveEmptyEntries);

			int commonLvl = 0;
			int minCount = Math.Min (stripRefPath.Length, stripPath.Length);
			// Components are compared case-sensitively, and refPath is treated as a directory.
			for (commonLvl = 0; commonLvl < minCount; commonLvl++)
				if (stripRefPath[commonLvl] != stripPath[commonLvl])
					break;

			// The result always starts with "." and uses the platform's separator. For example, ref
			// C:\a\b and path C:\a\c\d.txt give .\..\c\d.txt on Windows.
			for (int i = commonLvl; i < stripRefPath.Length; i++)
				relativePath += Path.DirectorySeparatorChar + "..";

			for (int i = commonLvl; i < stripPath.Length; i++)
				relativePath += Path.DirectorySeparatorChar + stripPath[i];

			return relativePath;
		}

		private static void CopyStreams (Stream input, Stream output)
		{
			int b;
			while ((b = input.ReadByte ()) != -1)
				output.WriteByte ((byte) b);
			// Both streams are closed, including the caller's input stream.
			input.Close ();
			output.Close ();
		}

		public static string CopyToTempFile (Stream input, string name)
		{
			// The name is appended directly to the temp directory, and any existing file with that
			// name is overwritten.
			string path = Path.GetTempPath () + name;
			FileStream output = File.Open (path, FileMode.Create, FileAccess.Write);
			CopyStreams (input, output);
			return path;
		}

		public static string CopyToTempFile (Stream input)
		{
			// GetTempFileName creates an empty file with a unique name, and OpenWrite then writes
			// into it.
			string path = Path.GetTempFileName ();
			FileStream output = File.OpenWrite (path);
			CopyStreams (input, output);
			return path;
		}

		public delegate void FindFilesDelegate(string baseDir, string currentDir, string file);

		public static void FindFiles(string directory, bool recursive, string[] extensions, FindFilesDelegate callback, Control control)
		{
			FindFiles(directory, null, recursive, extensions, callback, control);
		}

		public static void FindFiles(string baseDir, string currentDir, bool recursive, string[] extensions, FindFilesDelegate callback, Control control)
		{
			try
			{
				if (currentDir == null)
					currentDir = baseDir;

				string[] files = Directory.GetFiles(currentDir);
				// Extensions must match exactly, including the leading dot and case, for example
				// ".bin". Invoke runs the callback on the control's thread and waits for it to
				// finish.
				foreach (string file in files)
					foreach (string extension in extensions)
						if (Path.GetExtension(file) == extension)
							if (control != null && control.InvokeRequired)
								control.Invoke(callback, new object[] { baseDir, currentDir, file });
							else
								callback(baseDir, currentDir, file);

				if (recursive)
				{
					string[] subdirs = Directory.GetDirectories(currentDir);
					foreach (string dir in subdirs)
						FindFiles(baseDir, dir, recursive, extensions, callback, control);
				}
			}
			catch (DirectoryNotFoundException)
			{ 
				/* the device is gone */
			}
			catch (UnauthorizedAccessException)
			{
				/* insufficient permissions to access this directory */
			}
		}
		
		/// <summary>
		/// Deleta todos os arquivos de um diretório de acordo com um regex
		/// </summary>
		/// <param name="path">
		/// Caminho do diretório<see cref="System.String"/>
		/// </param>
		/// <param name="regexp">
		/// Regex para verificação<see cref="System.String"/>
		/// </param>
		/// <param name="recursive">
		/// Se deve percorrer os subdiretórios <see cref="System.Boolean"/>
		/// </param>
		public static void DeleteFiles(string path, string regexp, bool recursive)
		{
			Regex myRegex = new Regex(regexp);
			DeleteFiles(path, myRegex, recursive);
		}
		
		/// <summary>
		/// Deleta todos os arquivos de um diretório de acordo com um regex
		/// </summary>
		/// <param name="path">
		/// Caminho do diretório<see cref="System.String"/>
		/// </param>
		/// <param name="myRegex">
		/// Regex para verificação<see cref="System.Text.RegularExpressions.Regex"/>
		/// </param>
		/// <param name="recursive">
		/// Se deve percorrer os subdiretórios <see cref="System.Boolean"/>
		/// </param>
		public static void DeleteFiles(string path, Regex myRegex, bool recursive)
		{
			string[] files = Directory.GetFiles(path);
			foreach (string file in files)
			{
				// The regex is tested against the full path, not only the file name, and an
				// unanchored pattern also matches part of the path.
				if (myRegex.IsMatch(file))
					File.Delete(file);
			}

			if (recursive)
			{
				string[] dirs = Directory.GetDirectories(path);
				foreach (string dir in dirs)
				{
					DeleteFiles(dir, myRegex, recursive);
				}
			}
		}
		/// <summary>
		/// Faz a correspondência entre dispositivo e firmware
		/// </summary>
		public static Hashtable LocateFirmwareFiles(string path, string pattern)
		{
			Hashtable hash = new Hashtable();
			
			string[] files = Directory.GetFiles(path);
			foreach (string file in files)
			{
				Regex regexp = new Regex(pattern);
				Match match = regexp.Match(file);
				// Captures.Count is 0 only when the match failed.
				if (match.Captures.Count > 0)
				{
					StringBuilder firmwareName = new StringBuilder();
					bool isWholeMatch = true;
					bool needDot = false;
					foreach (Group matchGroup in match.Groups)
					{
						// checa grupo externo
						if (isWholeMatch)
						{	// o grupo externo não interessa, apenas os internos.
							isWholeMatch = false;
							continue;
						}
						
						// junta os grupos internos no seguinte formato
						// project_board.version
						if (needDot)
							firmwareName.Append('.');
						// Groups 1 and up are joined with '.'. For example, groups "proj_board"
						// and "2" give the key "proj_board.2".
						firmwareName.Append(matchGroup.Value);
						needDot = true;
					}

					// A later file that produces the same key replaces the earlier one.
					hash[firmwareName.ToString()] = file;
				}
			}

			return hash;
		}
		
		/// <summary>
		/// Copia um arquivo de um diretório para outro se o mesmo não existir
		/// </summary>
		public static void CopyIfNotExists(string srcDir, string dstDir, string filename)
		{
			string src = Path.Combine(srcDir, filename);
			string dst = Path.Combine(dstDir, filename);
			
			// The target directory is created even when the source file does not exist.
			if (!Directory.Exists(dstDir))
			{
				Directory.CreateDirectory(dstDir);
			}
			
			// An existing destination is never overwritten.
			if (File.Exists(src) && !File.Exists(dst))
			{
				File.Copy(src, dst);
			}
		}
	}
}
