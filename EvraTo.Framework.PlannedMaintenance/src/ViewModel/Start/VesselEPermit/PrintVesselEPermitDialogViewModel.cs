/*
 * Prints one vessel e-permit to a PDF through an embedded Chromium browser. Refresh stores the
 * vessel id, permit id and permit name from the navigation parameter. When the view later assigns
 * a browser, the print URL is built from a configured base address plus encrypted ids and loaded
 * into it. The print command saves the loaded page as a PDF in the user's downloads folder under a
 * free file name and reports success. Refresh must run before the browser is assigned, because the
 * URL is built only at that moment.
 */
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using System;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.VesselEPermit
{
    public class PrintVesselEPermitDialogViewModel : BaseNavigationViewModel
    {
        #region Variable Declarations
        private string _baseFilePrintUrl;
        private string _ephId;
        private string _vesselId;
        private string _permitName;
        private string _filePrintURL;
        private IWpfWebBrowser _webBrowser;
        private RelayCommand _printCommand = null;
        #endregion

        #region Constructor(s)
        public PrintVesselEPermitDialogViewModel() : base("Print EPermit", "Print EPermit",
            new ResourceIcon("PrintGeometry"))
        {
            // The base address is read once per instance; a missing setting concatenates as empty,
            // which leaves just "print".
            _baseFilePrintUrl = ConfigurationManager.AppSettings["ShipsureEPermitAPI"] + "print";
        }
        #endregion

        #region PublicProperties

        /// <summary>
        /// Gets or sets the FilePrintURL
        /// </summary>
        public string FilePrintURL
        {
            get { return _filePrintURL; }
            set { Set(() => FilePrintURL, ref _filePrintURL, value); }
        }

        /// <summary>
        /// Gets or set the web browser
        /// </summary>
        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                // Loading runs only when the assigned browser differs from the current one and is
                // not null, so assigning the same instance again does not reload the page.
                if (Set(() => WebBrowser, ref _webBrowser, value))
                {
                    if (value != null)
                    {
                        LoadEPermritToPrint();
                    }
                }
            }
        }
        public RelayCommand PrintCommand
        {
            // The command is created on first access and then reused; Cleanup drops it, so a later
            // access builds a new one.
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }
        #endregion

        #region Protected Methods 

        /// <summary>
        /// Extracts parameter
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            #region Extract parameter
            ExtractParameter(parameter);
            #endregion

        }

        #endregion

        #region Private Methods
        private void ExtractParameter(object parameter)
        {
            // Any other parameter type leaves the previous ids and permit name unchanged.
            if (parameter is PMSNavigationParameter navParameter)
            {
                _vesselId = navParameter.VesselId;
                _ephId = navParameter.EPermitId;
                _permitName = navParameter.PermitName;
            }
        }

        private void LoadEPermritToPrint()
        {
            SetPrintHtmlUrl();
            if (_webBrowser != null)
            {

                // A download handler is attached only when the browser has none, so a handler set
                // elsewhere is kept.
                if (_webBrowser.DownloadHandler == null)
                {
                    _webBrowser.DownloadHandler = new DownloadHandler();
                }


                if (!string.IsNullOrEmpty(FilePrintURL))
                {
                    WebBrowser.LoadUrl(FilePrintURL);
                }
            }
        }

        private void Print()
        {
#pragma warning disable 4014
            // PrintAsync is started without being awaited, so the command returns at once and the
            // alert appears later, once the PDF has been written.
            PrintAsync();
#pragma warning restore 4014
        }

        #region AsyncMethods
        private void SetPrintHtmlUrl()
        {
            FilePrintURL = _baseFilePrintUrl + GetParametersForPrint();
        }
        private string GetParametersForPrint()
        {
            // With both ids present the result is "?ephId=<encrypted>&vesId=<encrypted>"; with
            // both blank it is empty and the bare base address is loaded.
            string parameters = string.Empty;
            if (!string.IsNullOrWhiteSpace(_ephId))
            {
                parameters += "?ephId=" + SecurityDecryptor.Encrypt(_ephId);
            }
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                parameters += "&vesId=" + SecurityDecryptor.Encrypt(_vesselId);
            }
            return parameters;
        }
        private async Task PrintAsync()
        {
            if (_webBrowser != null)
            {
                // Characters that are not allowed in file names split the permit name and are
                // replaced by underscores, so "A/B" becomes "A_B.pdf"; a null name gives ".pdf".
                string savefilePath = GetNextFileName(Path.Combine(Directories.GetWindowsDefaultDownloadsDirectory(), string.Join("_", (_permitName ?? string.Empty).Split(Path.GetInvalidFileNameChars())) + ".pdf"));
                bool result = await _webBrowser.PrintToPdfAsync(savefilePath);
                // Only a true result shows the success alert; a false result shows nothing.
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.InfoSuccess, "Permit downloaded successfully. Kindly check download folder for the PDF.");
                }
            }
        }
        private string GetNextFileName(string fileName)
        {
            string extension = Path.GetExtension(fileName);

            int i = 0;
            // Adds or raises a counter before the extension until no file of that name exists: if
            // "Permit.pdf" and "Permit(1).pdf" both exist, the first pass gives "Permit(1).pdf"
            // and the second gives "Permit(2).pdf", which is returned.
            while (File.Exists(fileName))
            {
                if (i == 0)
                    fileName = fileName.Replace(extension, "(" + (++i) + ")" + extension);
                else
                    fileName = fileName.Replace("(" + i + ")" + extension,
                        "(" + (++i) + ")" + extension);
            }
            return fileName;
        }
        #endregion

        #endregion

        /// <summary>
        /// To clean all the managed and unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            #region Cleanup Collections
            // Cleanup disposes the browser the view assigned, so that instance must not be used
            // after this point.
            if (_webBrowser != null)
            {
                _webBrowser.Dispose();
                _webBrowser = null;
            }
            _printCommand = null;
            #endregion

            base.Cleanup();
        }
    }
    public class EPermitToMVCObject
    {

        public string id { get; set; }
        public string value { get; set; }

    }
}
