using Ionic.Zip;
using System;
using System.IO;
using System.Text;

namespace EvraTo.Framework.AppUpdater.Helpers
{
	/// <summary>
	/// Class to Decompress given files
	/// </summary>
	public class FileCompressionHelper
	{
		/// <summary>
		/// Decompresses the target file into the destination provided
		/// </summary>
		/// <param name="compressedFile">Full path to the file including extension</param>
		/// <param name="destinationFolderPath">Destination path, if path doesnt exist, creates one</param>
		/// <returns>Null if no errors, string if errors occurred</returns>
		public string Decompress(string compressedFile, string destinationFolderPath)
		{
			try
			{
				if (File.Exists(compressedFile))
				{
					//create destination path
					if (!Directory.Exists(destinationFolderPath))
					{
						Directory.CreateDirectory(destinationFolderPath);
					}

					using (ZipFile zip = new ZipFile(compressedFile))
					{
						zip.ExtractAll(destinationFolderPath, ExtractExistingFileAction.OverwriteSilently);
					}

					return null;
				}
				else
				{
					return compressedFile + " not found";
				}
			}
			catch (Exception ex)
			{
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("An error occurred reading update");
				sb.AppendLine(ex.Message);
				sb.AppendLine(ex.StackTrace);
				return sb.ToString();
			}
		}
	}
}
