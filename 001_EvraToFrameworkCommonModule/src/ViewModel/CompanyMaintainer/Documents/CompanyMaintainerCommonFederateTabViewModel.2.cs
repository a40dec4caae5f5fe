#region Using Directives
using System;
using System.Threading.Tasks;
using System.Configuration;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Utilities;
using EvraTo.Framework.Common.Model.VUtilities;
using DataServices = EvraTo.DataServices.Shared;
using CefSharp;
using CefSharp.Wpf;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
	/// <summary>
	/// Tab that shows the supporting-documents page for one supplier. The page can only be opened
	/// once a short key has been fetched from the utilities service.
	/// </summary>
	public class CompanyMaintainerCommonFederateTabViewModel : TabItemViewModel<CompanyDocumentParameter>
	{
		#region Private Members
		private string _companyId;
		private string _baseUrl;
		private string _key;
		private IWpfWebBrowser _webBrowser;
		private string _url;
		#endregion
		#region Public Properties
		public IWpfWebBrowser WebBrowser
		{
			get
			{
				return _webBrowser;
			}
			set
			{
				Set(() => WebBrowser, ref _webBrowser, value);
				// The page loads either here or in Refresh, whichever supplies the last missing
				// piece: the browser or the key.
				this.LoadURL();
			}
		}
		public string URL
		{
			get
			{
				return _url;
			}
			set
			{
				Set(() => URL, ref _url, value);
			}
		}
		#endregion
		#region Constructor
		public CompanyMaintainerCommonFederateTabViewModel(INavigationContext context) : base(context, "SUPPORTING DOCUMENTS", false)
		{
			this._baseUrl = ConfigurationManager.AppSettings["VDocumentList"];
		}
		#endregion


		#region Private Implementation
		private void LoadURL()
		{
			// Nothing loads until both the browser and a key exist.
			if (this.WebBrowser != null && this._key != null)
			{
				this.WebBrowser.DownloadHandler = new DownloadHandler();
				// For example, base B and key K give "B?key=K".
				this.URL = this._baseUrl + "?key=" + this._key;
				this.WebBrowser.Load(URL);
			}
		}
		#endregion

		#region Private Methods
		private async Task GetShortenURL()
		{
			this.ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();
			GenerateShortValueResponse response = new GenerateShortValueResponse();
			this.AddIsBusy();

            try
            {
                var request = new GenerateShortValueRequest<Value>
                {
                    value = new Value()
                    {
                        supplierIds = this._companyId,
                        actions = "Download,Preview,Add,Edit,History,Renew",
                        isAdmin = true,
                        showClientPortal = false
                    }
                };
                response = await this.VMService.DataService.VUtilitiesAPI.GetShortenURL(request, token);
			}
			catch (Exception)
			{
            }
            finally
			{
				// Runs even when the request throws, so every AddIsBusy is balanced.
				this.RemoveIsBusy();
			}

			if (response != null)
			{
				this._key = response.result;
			}
		}
		#endregion

		#region Public Implementation
		public override async void Refresh(CompanyDocumentParameter parameter)
		{

			if (parameter != null)
			{
				this._companyId = parameter.CompanyId;
				// Awaited so that the LoadURL call below sees the key for this supplier.
				await this.GetShortenURL();
				this.LoadURL();
			}
		}
		#endregion

		#region Public Functions
		public override void Cleanup()
		{
			// Sets the field directly so that the setter's LoadURL call and change notification
			// are not triggered.
			this._webBrowser = null;
			base.Cleanup();
		}
		#endregion
	}

}
