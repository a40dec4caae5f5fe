/*
 * Splits a chosen file into a segmented zip package and records details of the output. The user
 * picks a .zip through SelectFile, then chooses an application, an optional version, an exe name
 * and a segment size from a list read from the DownloadManagerSplitterSizeInKB app setting.
 * CreatePackage asks for an output folder and writes a segmented archive there with DotNetZip. It
 * then records the name, SHA-1 checksum and size in KB of every non-.sql file under that folder.
 * The chosen folder is kept in _pathToSavePackages, which OpenPackageFolder and its CanExecute
 * check also read.
 */
using GalaSoft.MvvmLight.Command;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.VesselVersionMaintainer.DMPackageSplitter
{
    public class PackageSplitterViewModel : BaseNavigationViewModel
    {
        #region Properties

        private List<ApplicationDetails> _applicationList;

        /// <summary>
        /// The setter calls RaiseCommandChanges after the change, because CanCreatePackage depends
        /// on the application selection.
        /// </summary>
        public List<ApplicationDetails> ApplicationList
        {
            get { return _applicationList; }
            set
            {
                Set(() => ApplicationList, ref _applicationList, value);
                RaiseCommandChanges();
            }
        }

        private ApplicationDetails _selectedApplication;

        /// <summary>
        /// CanCreatePackage reads IsCheckVersionForDownload from this item, so the setter calls
        /// RaiseCommandChanges after each change.
        /// </summary>
        public ApplicationDetails SelectedApplication
        {
            get { return _selectedApplication; }
            set
            {
                Set(() => SelectedApplication, ref _selectedApplication, value);
                RaiseCommandChanges();
            }
        }

        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
            set { Set(() => FileName, ref _fileName, value); }
        }

        private string _exeFileName;

        public string ExeFileName
        {
            get { return _exeFileName; }
            set { Set(() => ExeFileName, ref _exeFileName, value); }
        }

        private string _friendlyFileName;

        public string FriendlyFileName
        {
            get { return _friendlyFileName; }
            set { Set(() => FriendlyFileName, ref _friendlyFileName, value); }
        }

        private string _versionNumber;

        public string VersionNumber
        {
            get { return _versionNumber; }
            set { Set(() => VersionNumber, ref _versionNumber, value); }
        }

        private List<string> _baseVersionList;

        public List<string> BaseVersionList
        {
            get { return _baseVersionList; }
            set { Set(() => BaseVersionList, ref _baseVersionList, value); }
        }

        private string _baseVersionNumber;

        public string BaseVersionNumber
        {
            get { return _baseVersionNumber; }
            set { Set(() => BaseVersionNumber, ref _baseVersionNumber, value); }
        }

        private List<int> _packageSizeList;

        public List<int> PackageSizeList
        {
            get { return _packageSizeList; }
            set { Set(() => PackageSizeList, ref _packageSizeList, value); }
        }

        /// <summary>
        /// This is a size in KB. CreateZip multiplies it by 1024, so 500 gives segments of at most
        /// 512000 bytes. It must be above zero for CanCreatePackage to allow packaging.
        /// </summary>
        private int _selectedPackageSize;

        public int SelectedPackageSize
        {
            get { return _selectedPackageSize; }
            set
            {
                Set(() => SelectedPackageSize, ref _selectedPackageSize, value);
            }
        }

        private bool _isInstallable;

        public bool IsInstallable
        {
            get { return _isInstallable; }
            set
            {
                Set(() => IsInstallable, ref _isInstallable, value);
            }
        }

        private bool _isReleaseForAllVessel;

        public bool IsReleaseForAllVessel
        {
            get { return _isReleaseForAllVessel; }
            set { Set(() => IsReleaseForAllVessel, ref _isReleaseForAllVessel, value); }
        }

        private string _selectedVesselIds;

        public string SelectedVesselIds
        {
            get { return _selectedVesselIds; }
            set
            {
                Set(() => SelectedVesselIds, ref _selectedVesselIds, value);
            }
        }

        private string _releaseNotes;

        public string ReleaseNotes
        {
            get { return _releaseNotes; }
            set
            {
                Set(() => ReleaseNotes, ref _releaseNotes, value);
            }
        }

        private string _serverPath { get; set; }

        /// <summary>
        /// Assigned only by the folder dialog in CreatePackage, so it keeps the last folder chosen.
        /// A later cancelled dialog leaves it unchanged.
        /// </summary>
        private string _pathToSavePackages { get; set; }

        /// <summary>
        /// Rebuilt from scratch on each CreatePackage run. It holds one entry per non-.sql file
        /// found under the output folder.
        /// </summary>
        private List<UpdateReleaseDetails> _packagesFileDetails { get; set; }

        private RelayCommand _selectFileCommand;

        public RelayCommand SelectFileCommand
        {
            // Each command is built on first access and then reused.
            get { return _selectFileCommand ?? (_selectFileCommand = new RelayCommand(SelectFile)); }
        }

        private RelayCommand _selectVesselCommand;

        public RelayCommand SelectVesselCommand
        {
            get { return _selectVesselCommand ?? (_selectVesselCommand = new RelayCommand(SelectVessel)); }
        }

        private RelayCommand _createPackageCommand;

        public RelayCommand CreatePackageCommand
        {
            get { return _createPackageCommand ?? (_createPackageCommand = new RelayCommand(CreatePackage, CanCreatePackage)); }
        }

        private RelayCommand _copyPackagesToSeverCommand;

        public RelayCommand CopyPackagesToSeverCommand
        {
            get { return _copyPackagesToSeverCommand ?? (_copyPackagesToSeverCommand = new RelayCommand(CopyPackageToServer, CanCopyPackageToServer)); }
        }

        private RelayCommand _openPackageFolderCommand;

        public RelayCommand OpenPackageFolderCommand
        {
            get { return _openPackageFolderCommand ?? (_openPackageFolderCommand = new RelayCommand(OpenPackageFolder, CanOpenPackageFolder)); }
        }
        #endregion


        #region Constructor
        public PackageSplitterViewModel() : base("Package Creator", "Package Creator")
        {
            GetPackageSizeList();
        }

        /// <summary>
        /// Parses the comma-separated setting into integers, so "512,1024,2048" gives [512, 1024,
        /// 2048]. If the key is missing, the list stays empty. int.Parse accepts surrounding
        /// spaces, but an empty or non-numeric entry such as "512,,1024" throws.
        /// </summary>
        private void GetPackageSizeList()
        {
            PackageSizeList = new List<int>();
            if (ConfigurationManager.AppSettings["DownloadManagerSplitterSizeInKB"] != null)
            {
                PackageSizeList.AddRange(ConfigurationManager.AppSettings["DownloadManagerSplitterSizeInKB"].ToString().Split(',').Select(int.Parse).ToList());
            }
        }
        #endregion

        #region Methods

        #region OpenFileDialog

        /// <summary>
        /// The filter has four '|' segments, so FilterIndex is 4 / 2 = 2, which preselects the
        /// second pair. Both pairs match only *.zip.
        /// </summary>
        public FileDialogParameters GetDialogParameters()
        {
            FileDialogParameters param = new FileDialogParameters(true);

            param.Filter = "Compressed (zipped) Folder (.zip)|*.zip|All Files|*.zip";
            param.FilterIndex = param.Filter.Split('|').Length / 2;
            param.Title = "Open";
            param.Multiselect = false;
            return param;
        }

        #endregion

        private void SelectVessel()
        {
        }

        /// <summary>
        /// FileName is set only when the dialog reports true and returns a non-blank name. A cancel
        /// keeps the previous file.
        /// </summary>
        private void SelectFile()
        {
            VMService.DialogService.OpenFileDialog(GetDialogParameters(), (b, result) =>
            {
                if (b == true && result != null && !string.IsNullOrWhiteSpace(result.FileName))
                {
                    FileName = result.FileName;
                }
            });
        }

        /// <summary>
        /// Any exception from the folder check or creation is caught and dropped. A folder that
        /// cannot be created therefore shows up as a failure in zip.Save instead.
        /// </summary>
        private void CreateZip(string inputFile, string pathToSavePackages, string saveFile, int splitSize)
        {

            try
            {
                // Determine whether the directory exists.
                if (!Directory.Exists(pathToSavePackages))
                {
                    // Create the directory it does not exist.
                    Directory.CreateDirectory(pathToSavePackages);
                }
            }
            catch (Exception)
            {

            }

            using (ZipFile zip = new ZipFile())
            {
                // The empty directory argument places the file at the archive root without its
                // source path.
                zip.AddFile(inputFile, "");

                // MaxOutputSegmentSize is in bytes. With a non-zero value DotNetZip writes
                // numbered segment files alongside the final .zip once the archive exceeds it. The
                // int product wraps for sizes above 2097151 KB.
                zip.MaxOutputSegmentSize = splitSize * 1024;

                zip.Save(saveFile);
            }
        }

        #region File Checksum Hash

        /// <summary>
        /// Returns the file's SHA-1 digest as uppercase hex, two characters per byte: 20 bytes give
        /// 40 characters, and a byte of 0x0A becomes "0A". FileMode.Open throws if the file does
        /// not exist.
        /// </summary>
        private string Hash(string fileName)
        {
            StringBuilder sb = null;

            using (var fileStream = new FileStream(fileName, FileMode.Open))
            using (var bufferedStream = new BufferedStream(fileStream))
            using (var sha = new SHA1Managed())
            {
                byte[] checksum = sha.ComputeHash(bufferedStream);
                sb = new StringBuilder(2 * checksum.Length);
                foreach (byte b in checksum)
                {
                    sb.AppendFormat("{0:X2}", b);
                }

            }
            return sb != null ? sb.ToString() : "";
        }

        #endregion

        /// <summary>
        /// Runs in order: folder dialog, then the zip, then a scan of the folder. The zip is named
        /// after the source file. For example, FileName "C:\in\app.zip" with folder "D:\out" gives
        /// "D:\out\app.zip", so the selected zip itself is wrapped inside a new segmented zip.
        /// </summary>
        private void CreatePackage()
        {
            string saveFile = string.Empty;

            VMService.DialogService.FolderBrowserDialog(new FolderDialogParameters(), (dialogResult, result) =>
            {
                if (dialogResult == System.Windows.Forms.DialogResult.OK && !string.IsNullOrWhiteSpace(result.FolderName))
                {
                    _pathToSavePackages = result.FolderName;
                }
            });

            RaiseCommandChanges();

            // Stops here when no folder has ever been chosen.
            if (string.IsNullOrWhiteSpace(_pathToSavePackages))
                return;

            saveFile = Path.Combine(_pathToSavePackages, Path.GetFileName(FileName));

            CreateZip(FileName, _pathToSavePackages, saveFile, SelectedPackageSize);

            // The scan covers every file in the folder and its subfolders, including files that
            // were there before this run, not only the new segments.
            List<string> files = Directory.GetFiles(_pathToSavePackages, "*.*", SearchOption.AllDirectories).ToList();

            _packagesFileDetails = new List<UpdateReleaseDetails>();
            foreach (string fileName in files)
            {
                // ToLower makes the .sql exclusion case-insensitive, so "X.SQL" is skipped too.
                if (!Path.GetExtension(fileName).ToLower().Equals(".sql"))
                {
                    UpdateReleaseDetails releaseDetails = new UpdateReleaseDetails()
                    {
                        ReleaseFileName = Path.GetFileName(fileName),
                        ChecksumValue = Hash(fileName),
                        FileSize = ((new FileInfo(fileName)).Length / 1024)
                    };

                    _packagesFileDetails.Add(releaseDetails);
                }
            }
        }

        /// <summary>
        /// Requires an application, a file name and a size above zero. A version number is also
        /// required only when the application has IsCheckVersionForDownload set. An exe file name
        /// is also required only when IsInstallable is set.
        /// </summary>
        private bool CanCreatePackage()
        {
            if (SelectedApplication != null
                    && !string.IsNullOrWhiteSpace(FileName)
                    && SelectedPackageSize > 0)
            {
                if (SelectedApplication.IsCheckVersionForDownload == false
                    || (SelectedApplication.IsCheckVersionForDownload == true && !string.IsNullOrWhiteSpace(VersionNumber)))
                {
                    if (IsInstallable && string.IsNullOrWhiteSpace(ExeFileName))
                        return false;
                    else
                        return true;
                }

            }
            return false;
        }

        private void CopyPackageToServer()
        {

        }

        private bool CanCopyPackageToServer()
        {
            return true;
        }

        /// <summary>
        /// Process.Start on a folder path opens it through the shell in the system file browser.
        /// </summary>
        private void OpenPackageFolder()
        {
            if (!string.IsNullOrWhiteSpace(_pathToSavePackages))
                Process.Start(_pathToSavePackages);
        }

        private bool CanOpenPackageFolder()
        {
            if (!string.IsNullOrWhiteSpace(_pathToSavePackages))
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// Only delegates to the base refresh; nothing in this class is reloaded.
        /// </summary>
        public async override System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            await base.RefreshAsync(parameter);

        }
    }
}
