/*
 * Loads the external CBM report for one work order history record into an embedded Chromium
 * browser. The constructor reads the history id from the parameters and a URL template from the
 * module manifest's ReportDetailUrl. When the view hands over a browser through WebBrowser,
 * LoabCbmReport fills the template with the id and navigates to the result.
 */
using System.Windows;
using CefSharp.Wpf;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CBMReport
{
    public class CbmExternalReportViewModel : BaseViewModel
    {
        private string _workOrderHistoryId;
        /// <summary>
        /// A string.Format template whose {0} placeholder receives the work order history id; it
        /// stays null when the parameters or the manifest configuration are null, and then no
        /// report is loaded.
        /// </summary>
        private string _cbmReportViewUrl;
        private IWpfWebBrowser _webBrowser;
        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                // Loading happens only when the assigned browser differs from the current one and
                // is not null, so assigning the same browser again does not reload.
                if (Set(() => WebBrowser, ref _webBrowser, value))
                {
                    if(value!=null)
                    LoabCbmReport();
                }
            }
        }
        private string _seatecCbmReportURL;

        public string SeatecCbmReportURL
        {
            get { return _seatecCbmReportURL; }
            set { Set(() => SeatecCbmReportURL, ref _seatecCbmReportURL, value); }
        }

        public CbmExternalReportViewModel(INavigationContext navigationContext, CbmReportParameter parameters)
            : base(navigationContext)
        {
            if (parameters != null)
            {
                _workOrderHistoryId = parameters.WorkOrderHistoryId;
                if (VMService.ModuleService.ManifestConfiguration != null)
                    _cbmReportViewUrl = VMService.ModuleService.ManifestConfiguration.ReportDetailUrl;
            }
        }
        public CbmExternalReportViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        public void LoabCbmReport()
        {
            if (_webBrowser != null)
            {
                // A download handler is attached only if the browser has none, so one already set
                // elsewhere is kept.
                if (_webBrowser.DownloadHandler == null)
                    _webBrowser.DownloadHandler = new DownloadHandler();
                if (!string.IsNullOrEmpty(_cbmReportViewUrl))
                {
                    // For example, a template ending in report/{0} with history id 42 yields a URL
                    // ending in report/42, which is also published through SeatecCbmReportURL.
                    SeatecCbmReportURL = string.Format(_cbmReportViewUrl, _workOrderHistoryId);
                    WebBrowser.LoadUrl(SeatecCbmReportURL);
                }

            }
        }
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
