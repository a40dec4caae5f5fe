/*
 * Downloads and applies critical fix packages for one client version. The constructor resets a
 * per-version working folder and creates the logger and the API client. StartCriticalFix then
 * downloads the fix metadata XML, reads its secret key and its list of package file names, and
 * compares that key with the key in the metadata copy next to the installed application. Only when
 * the downloaded key is set and differs does it download, unzip and copy each package over the
 * application folder, removing the temporary folders after each package. After the last package
 * the downloaded metadata is copied along with it, so the installed copy then carries the new key
 * and the same fix is not applied again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using EvraTo.Framework.AppUpdater.Datasevices.CoreApiServices;
using EvraTo.Framework.AppUpdater.Model;

namespace EvraTo.Framework.AppUpdater.Helpers
{
	/// <summary>
	/// Critical Fix Updater
	/// </summary>
	public class CriticalFixUpdater
	{
		LogMonitoring logger;
		/// <summary>
		/// _oldSecretKey holds the key from the installed metadata and _newSecretKey the key from
		/// the downloaded metadata; both start empty and are filled by
		/// ReadXMLMetadataAndUpdateVersionNumber through ref.
		/// </summary>
		private string _oldSecretKey;
		private string _newSecretKey;
		private IOfficeUpdaterServiceCoreAPI officeUpdaterServiceCoreAPI;
		/// <summary>
		/// Gets or sets the CurrentVersion
		/// </summary>
		private string _currentVersion
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the _metadataXml
		/// </summary>
		private string _metadataXmlFileName
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the _metadataXml
		/// </summary>
		private string _downloadLocalFolder
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the _localMetaDataPath
		/// </summary>
		private string _localMetaDataPath
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the _downloadXMLPath
		/// </summary>
		private string _downloadXMLPath
		{
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the _availableFileList
		/// </summary>
		private List<string> _availableFileList
		{
			get;
			set;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="CriticalFixUpdater"/> class.
		/// </summary>
		/// <param name="currentVersion">Version of client</param>
		public CriticalFixUpdater(string currentVersion)
		{
			this._currentVersion = currentVersion;
			this._metadataXmlFileName = ConfigurationManager.AppSettings["CriticalFixMetaDataFileName"];
			if (string.IsNullOrWhiteSpace(this._metadataXmlFileName))
			{
				this._metadataXmlFileName = "";
			}
			// Each version gets its own working folder under the critical-fix directory, while the
			// local metadata path points at the copy next to the installed application, which is
			// where CopyApplication later places the downloaded metadata.
			this._downloadLocalFolder = Path.Combine(Constants.DirectoryForCriticalFix, this._currentVersion);
			this._localMetaDataPath = Path.Combine(Constants.ParentApplicationPath, this._metadataXmlFileName);
			this._oldSecretKey = string.Empty;
			this._newSecretKey = string.Empty;
			this._availableFileList = new List<string>();
			// This runs before the logger is created, so a failure to delete or recreate the
			// working folder escapes the constructor without being logged.
			this.CheckFolderStructure();
			logger = new LogMonitoring("CriticalFixLog");
			officeUpdaterServiceCoreAPI = new OfficeUpdaterServiceCoreAPI(logger);
		}
		/// <summary>
		/// Start Critical Fix
		/// </summary>
		/// <returns>Success Boolean flag</returns>
		public bool StartCriticalFix()
		{
			bool isSuccess = false;
			// Without a token no request is made and the method returns false.
			if (UserDetails._token != null)
			{
				// This flag stays true while every step succeeds and is cleared by any per-package
				// failure; at the end it becomes the return value.
				bool isFailed = true;
				try
				{
					// This call must come first because it fills _availableFileList and
					// _newSecretKey from the downloaded metadata, and the check below depends on
					// both.
					this.DownloadMetaData();
					this.ReadXMLMetadataAndUpdateVersionNumber(this._localMetaDataPath, false, ref _oldSecretKey);
					// Example: a downloaded key Y against an installed key X, or against no
					// installed key, applies the fix; Y against Y skips it; an empty downloaded
					// key, as when no metadata file was written, skips it and the method still
					// returns true.
					if (!string.IsNullOrEmpty(this._newSecretKey) && (string.IsNullOrEmpty(this._oldSecretKey) || !this._newSecretKey.Equals(_oldSecretKey)))
					{
						//fileName gets the full name including .zip extension
						foreach (var fileName in this._availableFileList)
						{
							//zipFilePath gets the service folder for criticalfix folder
							string zipFilePath = Path.Combine(this._downloadLocalFolder, "Zip", "Shipsure");

							//compressedFile gets the complete file path with file name and zip extension
							string compressedFile = Path.Combine(zipFilePath, fileName);

							//unZippedPath gets the unzip folder for criticalfix folder
							string unZippedPath = Path.Combine(this._downloadLocalFolder, "Unzip", "Shipsure");

							try
							{
								//Create unzip location
								if (!Directory.Exists(unZippedPath))
								{
									Directory.CreateDirectory(unZippedPath);
								}

								//Create zip location
								if (!Directory.Exists(zipFilePath))
								{
									Directory.CreateDirectory(zipFilePath);
								}

								// When the service reports a package as absent, nothing is
								// written, so Decompress below returns a not-found message and the
								// package counts as failed.
								this.DownloadFiles(fileName, compressedFile);

								//Start decompress
								string errorMessge = new FileCompressionHelper().Decompress(compressedFile, unZippedPath);

								//Error decompressing zipped update
								if (!string.IsNullOrWhiteSpace(errorMessge))
								{
									// The continue still runs the finally block, so this package's
									// temporary folders are removed before the next package
									// starts.
									this.CreateLog("Failed to decompress " + fileName + " - " + errorMessge);
									isFailed = false;
									continue;
								}

								try
								{
									// The downloaded metadata is staged into the unzip folder only
									// with the last package and only if nothing has failed so far,
									// so the new key reaches the installed metadata only after a
									// clean run.
									if (isFailed && fileName.Equals(this._availableFileList.Last()))
									{
										// Replacing the working-folder prefix with the unzip path
										// maps <working>\<metadata name> to <unzip>\<metadata
										// name>, which CopyApplication then copies onto the local
										// metadata path.
										File.Copy(this._downloadXMLPath, this._downloadXMLPath.Replace(this._downloadLocalFolder, unZippedPath), true);
									}
								}
								catch (Exception ex)
								{
									this.CreateLog("Failed to stage metadata file for " + fileName + " - " + ex.Message);
									isFailed = false;
									continue;
								}

								// A copy failure marks the run as failed but does not stop the
								// remaining packages.
								if (!this.CopyApplication(unZippedPath, Constants.ParentApplicationPath))
								{
									isFailed = false;
								}
							}
							finally
							{
								try
								{
									// This cleanup runs after every package, including those left
									// by continue, so each package is unzipped into an empty
									// folder and CopyApplication copies only that package's files;
									// a cleanup failure is logged and does not change the result.
									if (File.Exists(compressedFile))
									{
										File.Delete(compressedFile);
									}

									if (Directory.Exists(zipFilePath))
									{
										Directory.Delete(zipFilePath, true);
									}

									if (Directory.Exists(unZippedPath))
									{
										Directory.Delete(unZippedPath, true);
									}
								}
								catch (Exception ex)
								{
									this.CreateLog("Failed to clean up temporary folders for " + fileName + " - " + ex.Message);
								}
							}
						}
					}

					isSuccess = isFailed;
				}
				catch (Exception ex)
				{
					// Any exception outside the per-package handling, including a failed service
					// request in DownloadFiles, ends the run here; the message, inner exception
					// and stack trace are logged and the method returns false.
					StringBuilder sb = new StringBuilder();
					sb.AppendLine("Message - " + ex.Message);
					if (ex.InnerException != null)
					{
						sb.AppendLine("Inner Exception - " + ex.InnerException.ToString());
					}

					sb.AppendLine("Stack Trace - " + ex.StackTrace);
					this.CreateLog(sb.ToString());
					isSuccess = false;
				}
			}

			return isSuccess;
		}
		/// <summary>
		/// Create Log
		/// </summary>
		private void CreateLog(string message)
		{
			logger.WriteLog(message);
		}
		/// <summary>
		/// CopyApplication
		/// </summary>
		private bool CopyApplication(string sourceLocation, string destinationLocation)
		{
			// The result reflects the last directory creation or file copy. A missing or empty
			// source yields false, and a failed copy stops the loop with false while leaving the
			// files already copied in place.
			bool isSuccess = false;
			string updaterFolderPath = "";
			if (Directory.Exists(sourceLocation))
			{
				//Create all of the subdirectories
				foreach (string dir in Directory.GetDirectories(sourceLocation, "*", SearchOption.AllDirectories))
				{
					//Create all of the subdirectories
					if (dir.ToLower().Equals(Path.Combine(sourceLocation, Constants.UpdaterFolderName), StringComparison.OrdinalIgnoreCase))
					{
						// The top-level updater folder, matched case-insensitively, is not
						// recreated in the destination; its path is kept so that files beneath it
						// can be filtered below.
						updaterFolderPath = dir;
						continue;
					}

					try
					{
						// Destination paths are built by replacing the source prefix, so
						// <unzip>\bin becomes <parent>\bin.
						Directory.CreateDirectory(dir.Replace(sourceLocation, destinationLocation));
						isSuccess = true;
					}
					catch (Exception ex)
					{
						this.CreateLog("Failed to create directory " + dir + Environment.NewLine + "Exception :" + ex.Message + Environment.NewLine + "Stack Trace:" + ex.StackTrace);
						return false;
					}
				}

				//Add files to a list to copy them in order
				List<string> files = Directory.GetFiles(sourceLocation, "*.*", SearchOption.AllDirectories).ToList();
				// Files are queued in four groups: ordinary files first, then homepage.dll, then
				// the application executable, then every .xml file. As a result the staged
				// metadata XML is copied last, after everything else.
				ObservableCollection<string> copyItems = new ObservableCollection<string>();
				List<string> lastFilesToCopy = new List<string>();
				List<string> exeFilesToCopy = new List<string>();
				List<string> xmlFilesToCopy = new List<string>();
				foreach (var file in files)
				{
					if (file.ToLower().EndsWith(Constants.ShipsureApplicationExe.ToLower()))
					{
						exeFilesToCopy.Add(file);
					}
					else if (file.ToLower().EndsWith("homepage.dll"))
					{
						lastFilesToCopy.Add(file);
					}
					else if (file.ToLower().EndsWith(".xml"))
					{
						xmlFilesToCopy.Add(file);
					}
					else
					{
						// The updater-folder filter applies only to files that reach this branch,
						// and it matches by a case-insensitive substring test on the file's
						// directory.
						if (!string.IsNullOrWhiteSpace(updaterFolderPath) && Path.GetDirectoryName(file).ToLower().Contains(updaterFolderPath.ToLower()))
						{
							continue;
						}

						copyItems.Add(file);
					}
				}

				if (lastFilesToCopy.Any())
				{
					foreach (var file in lastFilesToCopy)
					{
						copyItems.Add(file);
					}
				}

				if (exeFilesToCopy.Any())
				{
					foreach (var file in exeFilesToCopy)
					{
						copyItems.Add(file);
					}
				}

				if (xmlFilesToCopy.Any())
				{
					foreach (var file in xmlFilesToCopy)
					{
						copyItems.Add(file);
					}
				}

				foreach (string newPath in copyItems)
				{
					string infoMessage = "File Copied :- ";
					string errorMessage = "Failed to copy file :- ";
					try
					{
						// Existing files are overwritten, and the target path is built by the same
						// prefix replacement used for directories.
						File.Copy(newPath, newPath.Replace(sourceLocation, destinationLocation), true);
						this.CreateLog(infoMessage + newPath);
						isSuccess = true;
					}
					catch (Exception ex)
					{
						this.CreateLog(errorMessage + newPath + Environment.NewLine + "Exception :" + ex.Message + Environment.NewLine + "Stack Trace:" + ex.StackTrace);
						isSuccess = false;
						break;
					}
				}
			}

			return isSuccess;
		}
		/// <summary>
		/// Method to Copy Files
		/// </summary>
		private bool CopyUpdaterFile(string sourceLocation, string destinationLocation)
		{
			bool isSuccess = false;
			string updaterDirectory = "";
			if (Directory.Exists(sourceLocation))
			{
				//Create all of the subdirectories
				foreach (string dir in Directory.GetDirectories(sourceLocation, "*", SearchOption.AllDirectories))
				{
					if (dir.ToLower().Equals(Path.Combine(sourceLocation, Constants.UpdaterFolderName), StringComparison.OrdinalIgnoreCase)) //Filter Updater Directory
					{
						updaterDirectory = dir;
						try
						{
							if (Directory.Exists(destinationLocation))
							{
								Directory.Delete(destinationLocation, true);
							}
						}
						catch (Exception)
						{
							//Acceptable to keep proceeding as we can overwrite
						}

						try
						{
							Directory.CreateDirectory(destinationLocation);
							isSuccess = true;
						}
						catch (Exception ex)
						{
							isSuccess = false;

							StringBuilder errorMessageBuilder = new StringBuilder();
							errorMessageBuilder.AppendLine("Failed to search files.");
							errorMessageBuilder.AppendLine("Error.");
							errorMessageBuilder.AppendLine(ex.Message);
							errorMessageBuilder.AppendLine(ex.StackTrace);
							continue;
						}

						break;
					}
				}

				if (!string.IsNullOrWhiteSpace(updaterDirectory))
				{
					List<string> files = Directory.GetFiles(sourceLocation, "*.*", SearchOption.AllDirectories).ToList();
					ObservableCollection<string> copyItems = new ObservableCollection<string>(files.Where(x => x.ToLower().Contains(updaterDirectory.ToLower())).ToList()); //Filter Updater Directory items

					//Create all of the updater files into new location
					foreach (string newPath in copyItems.Where(x => !x.ToLower().Contains("logs")))
					{
						string infoMessage = "File Copied :- ";
						string errorMessage = "Failed to copy file :- ";
						try
						{
							string newFilePath = Path.Combine(destinationLocation, Path.GetFileName(newPath));
							File.Copy(newPath, newFilePath, true);
							this.CreateLog(infoMessage + newPath);
							isSuccess = true;
						}
						catch (Exception ex)
						{
							isSuccess = false;
							StringBuilder aStringBuilder = new StringBuilder();
							aStringBuilder.AppendLine("Failed to copy files.");
							aStringBuilder.AppendLine("Error.");
							aStringBuilder.AppendLine(ex.Message);
							aStringBuilder.AppendLine(ex.StackTrace);
							this.CreateLog(errorMessage + newPath + Environment.NewLine + "Exception" + aStringBuilder.ToString());
						}
					}
				}
			}
			return isSuccess;
		}
		/// <summary>
		/// Check Folder Structure
		/// </summary>
		private void CheckFolderStructure()
		{
			// This clears anything left from an earlier run of this version, so the metadata read
			// after the download can only come from this run.
			if (Directory.Exists(this._downloadLocalFolder))
			{
				Directory.Delete(this._downloadLocalFolder, true);
			}

			Directory.CreateDirectory(this._downloadLocalFolder);
		}
		/// <summary>
		/// Method to Download Files
		/// </summary>
		public void DownloadMetaData()
		{
			// The download target is the working folder plus the configured metadata file name;
			// reading it with true fills _availableFileList in document order and sets
			// _newSecretKey.
			this._downloadXMLPath = Path.Combine(this._downloadLocalFolder, this._metadataXmlFileName);
			this.DownloadFiles(this._metadataXmlFileName, this._downloadXMLPath);
			this.ReadXMLMetadataAndUpdateVersionNumber(this._downloadXMLPath, true, ref _newSecretKey);
		}
		/// <summary>
		/// Read XML Metadata and Update Version Number
		/// </summary>
		private void ReadXMLMetadataAndUpdateVersionNumber(string xmlPath, bool readAvailalbeList, ref string secretKey)
		{
			// A missing file sets the key to empty, which StartCriticalFix treats as no new fix
			// for the downloaded copy and as no installed fix for the local copy.
			if (File.Exists(xmlPath))
			{
				using (XmlReader reader = XmlReader.Create(xmlPath))
				{
					while (reader.Read())
					{
						if (reader.IsStartElement())
						{
							switch (reader.Name.ToString())
							{
								// If several SecretKey elements appear, the last one read wins.
								case "SecretKey":
									secretKey = reader.ReadString();
									break;
								case "ShipsureUpdateFile":
									// Package names are collected only on the downloaded-metadata
									// pass, so reading the local copy leaves the list unchanged.
									if (readAvailalbeList)
									{
										this._availableFileList.Add(reader.ReadString());
									}

									break;
							}
						}
					}
				}
			}
			else
			{
				secretKey = string.Empty;
			}
		}
		/// <summary>
		/// Method to Download Files
		/// </summary>
		private void DownloadFiles(string fileName, string downloadPath)
		{
			// The request is waited on synchronously and sits outside the try, so its failure
			// propagates to StartCriticalFix; only the checks and the write below are handled
			// here.
			CriticalFixDetails data = officeUpdaterServiceCoreAPI.CriticalFix(this._currentVersion, fileName).Result;
			try
			{
				// When the service reports the file as absent, nothing is written and nothing is
				// logged.
				if (data.IsFileExists)
				{
					File.WriteAllBytes(downloadPath, data.FileStream);
				}
			}
			catch (WebException ex)
			{
				// A not-found response is logged for package files but not for the metadata file.
				if (ex != null && ex.Response != null && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotFound)
				{
					if (!fileName.Equals(this._metadataXmlFileName)) //XML will not be validated
					{
						StringBuilder aStringBuilder = new StringBuilder();
						aStringBuilder.AppendLine("Error.");
						aStringBuilder.AppendLine(ex.Message);
						aStringBuilder.AppendLine(ex.StackTrace);
						this.CreateLog("Exception" + aStringBuilder.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				//All other exceptions are handled
				StringBuilder aStringBuilder = new StringBuilder();
				aStringBuilder.AppendLine("Error.");
				aStringBuilder.AppendLine(ex.Message);
				aStringBuilder.AppendLine(ex.StackTrace);
				this.CreateLog("Exception" + aStringBuilder.ToString());
			}
		}
	}
}
