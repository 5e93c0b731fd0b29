// Stands in for BelneLia.APED.APropDataConvertor.ReaderLog, the error log of the maker's data file
// importer: it appends the importer's messages to the conversion log file that the progress and
// log pages read.
using System;
using System.IO;

namespace BelneLia.APED.APropDataConvertor
{
	/// <summary>
	/// Conversion log. Every line is appended and the file closed again, so the pages can add
	/// their own lines between the importer's.
	/// </summary>
	public class ReaderLog
	{
		/// <summary>Simple: errors only; File: errors and one line per file; All: also what was written.</summary>
		public enum LogType { All, File, Simple }

		private string myPath;
		private LogType myType;

		internal ReaderLog(string path, LogType type)
		{
			myPath = path;
			myType = type;
		}

		internal string Path
		{
			get { return myPath; }
		}

		internal void Error(string text)
		{
			Append(text);
		}

		internal void File(string text)
		{
			if (myType != LogType.Simple)
				Append(text);
		}

		internal void Detail(string text)
		{
			if (myType == LogType.All)
				Append(text);
		}

		private void Append(string text)
		{
			try
			{
				string folder = System.IO.Path.GetDirectoryName(myPath);
				if (!string.IsNullOrEmpty(folder))
					Directory.CreateDirectory(folder);
				System.IO.File.AppendAllText(myPath, text + Environment.NewLine);
			}
			catch (Exception ex)
			{
				// A log that cannot be written must not stop the conversion.
				if (!(ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException))
					throw;
			}
		}
	}
}
