/*
 * Shows a company's supporting documents in an embedded browser. Refresh first asks the utilities
 * service for a short key for the company and its permitted actions, then loads the configured
 * list page with that key; the order matters because LoadURL needs the key.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading.Tasks;
using CefSharp.Wpf;
using System.Configuration;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Model.VUtilities;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CompanyMaintainerCommonFederateTabViewModel : TabItemViewModel<CompanyDocumentParameter>
    {
        public CompanyMaintainerCommonFederateTabViewModel(INavigationContext context) : base(context, "SUPPORTING DOCUMENTS", false)
        {
            // Base address of the document list page, read from app settings; the key is appended
            // as a query string.
            _baseUrl = ConfigurationManager.AppSettings["VDocumentList"];
        }

        private string _companyId;
        private string _baseUrl;
        private string _key;
        private IWpfWebBrowser _webBrowser;
        private string _url;

        /// <summary>
        /// Does nothing until both the browser and a key exist; for base X and key k1 it loads
        /// X?key=k1, with downloads routed through DownloadHandler.
        /// </summary>
        private void LoadURL()
        {
            if (WebBrowser != null && _key != null)
            {
                WebBrowser.DownloadHandler = new DownloadHandler();
                URL = _baseUrl + "?key=" + _key;
                WebBrowser.Load(URL);
            }
        }

        private async Task GetShortenURL()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            GenerateShortValueResponse response = new GenerateShortValueResponse();
            AddIsBusy();
            try
            {
                // Sends the company as supplierIds together with the permitted actions and flags,
                // and the service returns a key for them.
                var request = new GenerateShortValueRequest<Value>()
                {
                    value = new Value() {  supplierIds = _companyId, actions = "Download,Preview,Add,Edit,History,Renew", isAdmin = true, showClientPortal = false }
                };
                response = await VMService.DataService.VUtilitiesAPI.GetShortenURL(request,token);
            }
            catch(Exception e)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Exceptions are swallowed, leaving response as the freshly constructed object, so
            // _key then takes that object's result.
            if(response !=null)
            {
                _key = response.result;
            }
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; the page loads only after the key
        /// request finishes.
        /// </summary>
        public override async void Refresh(CompanyDocumentParameter parameter)
        {
            if (parameter != null)
            {
                _companyId = parameter.CompanyId;
                await GetShortenURL();
                LoadURL();
                
            }
           
        }
    }
}
