/*
 * Shows an eform as a view-only web page in an embedded Chromium browser and saves it as a PDF on
 * request. The constructor reads the base preview URL from app settings, and Refresh stores the
 * report, user, vessel and history ids from a VesselListParameter. When a new browser is assigned
 * to WebBrowser, the full URL is built from those ids and loaded. Refresh therefore needs to run
 * before the view sets WebBrowser, or the null ids are concatenated as empty query values.
 * PrintCommand writes the loaded page to a PDF with a unique name in the Windows downloads folder.
 */
using System.Configuration;
using System.IO;
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Chromium;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Eforms
{
    public class EformPrintPreviewDialogViewModel : BaseNavigationViewModel
    {
        private string _baseFilePrintUrl;
        private string _reportId;
        private string _efhId;
        private string _vesselId;
        private string _eFormName;
        private string _userId;
        private string _filePrintURL;
        private IWpfWebBrowser _webBrowser;
        private RelayCommand _printCommand;

        public string FilePrintURL
        {
            get => _filePrintURL;
            set => Set(() => FilePrintURL, ref _filePrintURL, value);
        }

        public IWpfWebBrowser WebBrowser
        {
            get => _webBrowser;
            set
            {
                // Set returns true only when the instance changes. Reassigning the same browser
                // does not reload the page, and setting it to null loads nothing.
                if (Set(() => WebBrowser, ref _webBrowser, value))
                {
                    if (value != null) { LoadEFormToPrint(); }
                }
            }
        }

        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        public EformPrintPreviewDialogViewModel()
            : base("Print EForm", "Print EForm", new ResourceIcon("PrintGeometry"))
        {
            _baseFilePrintUrl = ConfigurationManager.AppSettings["ShipsureEformPrintPreview"];
        }

        protected override void Refresh(object parameter)
        {
            ExtractParameter(parameter);
        }

        private void ExtractParameter(object parameter)
        {
            var objParameter = parameter as VesselListParameter;
            if (objParameter != null)
            {
                _vesselId = objParameter.VesselId;
                _reportId = objParameter.ReportId;
                _eFormName = objParameter.EFormName;
                _userId = objParameter.UserId;
                _efhId = objParameter.ReportHistoryId;
            }
        }

        private void LoadEFormToPrint()
        {
            SetPrintHtmlUrl();

            if (_webBrowser != null)
            {
                // An existing download handler is kept; a new one is added only when the browser
                // has none.
                if (_webBrowser.DownloadHandler == null)
                {
                    _webBrowser.DownloadHandler = new EvraTo.Framework.Common.Chromium.DownloadHandler();
                }

                // Load the url to the browser
                if (!string.IsNullOrEmpty(FilePrintURL))
                {
                    _webBrowser.LoadUrl(FilePrintURL);
                }
            }
        }

        private void SetPrintHtmlUrl()
        {
            // Example: base U with reportId R, userId A, vesselId V and history id H gives
            // U?reportId=R&userId=A&vesselId=V&EFH_Id=H&viewOnly=True.
            FilePrintURL = _baseFilePrintUrl + "?reportId=" + _reportId + "&userId=" + _userId + "&vesselId=" + _vesselId + "&EFH_Id=" + _efhId + "&viewOnly=True";
        }

        void Print()
        {
            // The task is not awaited, so the command returns at once while the PDF is written.
            var t = PrintAsync();
        }

        private async System.Threading.Tasks.Task PrintAsync()
        {
            if (_webBrowser != null)
            {
                string savefilePath = GetNextFileName(Path.Combine(Directories.GetWindowsDefaultDownloadsDirectory(), _eFormName + ".pdf"));
                var success = await _webBrowser.PrintToPdfAsync(savefilePath);
                // A false result shows no message.
                if (success)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, @"EForm downloaded successfully. Kindly check download folder for the PDF.");
                }
            }
        }

        /// <summary>
        /// Example: if Report.pdf exists it tries Report(1).pdf and then Report(2).pdf, replacing
        /// the previous counter each time. It stops at the first name with no existing file.
        /// </summary>
        private string GetNextFileName(string fileName)
        {
            var ext = Path.GetExtension(fileName);
            int i = 0;
            while (File.Exists(fileName))
            {
                if (i == 0)
                    fileName = fileName.Replace(ext, "(" + ++i + ")" + ext);
                else
                    fileName = fileName.Replace("(" + i + ")" + ext, "(" + ++i + ")" + ext);
            }

            return fileName;
        }

        public override void Cleanup()
        {
            // The browser is disposed and the field cleared without raising a WebBrowser change
            // notification.
            if (_webBrowser != null) { _webBrowser.Dispose(); _webBrowser = null; }
            if (_printCommand != null) { _printCommand = null; }
            base.Cleanup();
        }
    }
}
