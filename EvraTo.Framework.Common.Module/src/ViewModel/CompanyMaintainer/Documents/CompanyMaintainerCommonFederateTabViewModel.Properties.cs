/*
 * Keeps the tab's browser control and address as bindable properties that raise change
 * notification through Set; assigning a browser starts a page load, and Cleanup drops the browser
 * before base cleanup.
 */
#region Using Directives
using System;
using System.Threading.Tasks;
using System.Configuration;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.VUtilities;
using DataServices = EvraTo.DataServices.Shared;
using CefSharp;
using CefSharp.Wpf;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
	public partial class CompanyMaintainerCommonFederateTabViewModel : TabItemViewModel<CompanyDocumentParameter>
	{

		#region Private Members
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
				// Runs on every assignment, even when Set sees an unchanged value, so re-assigning
				// the same browser loads again.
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
				// Changing the address only notifies; it doesn't start a load.
				Set(() => URL, ref _url, value);
			}
		}

		#endregion
		#region Constructor
		#endregion
		#region Private Implementation
		#endregion
		#region Private Methods
		#endregion
		#region Public Implementation
		#endregion

		#region Public Functions
		public override void Cleanup()
		{
			// Clears the field directly, bypassing the setter, so teardown raises no notification
			// or load.
			this._webBrowser = null;
			base.Cleanup();
		}
		#endregion
	}

}
