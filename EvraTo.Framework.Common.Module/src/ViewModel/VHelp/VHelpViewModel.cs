/*
 * View model for a help pane that hosts a Chromium browser and lets a user with the right
 * permission map the current screen's address to a help page. GetData reads the active navigation
 * context to set the module name and the parameter-free source address, then loads any existing
 * mapping through GetDetails. As the browser navigates, OnLoadingStateChanged records the frame
 * address in NewLink and flags IsLinkChanged whenever it differs from LinkToMap. SaveCommand
 * either creates a mapping or updates the known one, depending on whether a help id was found. On
 * logout a script clears the browser's session storage, and Cleanup detaches and disposes the
 * browser.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.VHelp;
using CefSharp;
using CefSharp.Wpf;
using CommonServiceLocator;

namespace EvraTo.Framework.Common.Module.ViewModel.VHelp
{
    public partial class VHelpViewModel : BaseViewModel
    {
        #region private members

        private string _url;
        private IWpfWebBrowser _webBrowser;
        private string _sourceURL;
        /// <summary>
        /// Id of the mapping found by GetDetails; null makes SaveAsync create a new mapping instead
        /// of updating one.
        /// </summary>
        private string _helpId;
        private string _moduleName;
        /// <summary>
        /// Address the browser last reported, compared against _linkToMap to set _isLinkChanged.
        /// </summary>
        private string _newLink;
        /// <summary>
        /// Help address currently mapped for SourceURL, or null when no mapping was found.
        /// </summary>
        private string _linkToMap;
        private bool _isLinkChanged;
        private bool _isMapLinkEnable;
        private RelayCommand _saveCommand;

        #endregion private members

        #region properties

        public string Url
        {
            get { return _url; }
            set
            {
                Set(() => Url, ref _url, value);
            }

        }

        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                // Hooks loading-state events on the incoming browser before it is stored; a null
                // value hooks nothing.
                OnWebBrowserChanging(ref value);
                Set(() => WebBrowser, ref _webBrowser, value);
            }
        }

        public string SourceURL
        {
            get { return _sourceURL; }
            set
            {
                Set(() => SourceURL, ref _sourceURL, value);
            }
        }

        public string ModuleName
        {
            get { return _moduleName; }
            set
            {
                Set(() => ModuleName, ref _moduleName, value);
            }
        }

        public string NewLink
        {
            get { return _newLink; }
            set
            {
                Set(() => NewLink, ref _newLink, value);
            }
        }

        public string LinkToMap
        {
            get { return _linkToMap; }
            set
            {
                Set(() => LinkToMap, ref _linkToMap, value);
            }
        }

        public bool IsLinkChanged
        {
            get { return _isLinkChanged; }
            set
            {
                Set(() => IsLinkChanged, ref _isLinkChanged, value);
            }
        }

        public bool IsMapLinkEnable
        {
            get { return _isMapLinkEnable; }
            set
            {
                Set(() => IsMapLinkEnable, ref _isMapLinkEnable, value);
            }
        }

        /// <summary>
        /// Built on first access; Cleanup clears the field, so a later access builds a fresh
        /// command.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save));
        #endregion properties

        #region constructors
        public VHelpViewModel()
        {
            // The browser is created up front so LoadURL and the view have an instance to bind to.
            this.InitialiseWebBrowser();
            this.VMService.SecurityService.LoginChanged += LoginChangeEvent;
        }

        private void LoginChangeEvent(object sender, EventArgs e)
        {
            // Acts only while a browser exists and the user is now logged out; any error from
            // running the script is ignored by the empty catch.
            if (this._webBrowser != null && !this.VMService.SecurityService.IsLoggedIn)
            {
                try
                {
                    this._webBrowser.ExecuteScriptAsync(Framework.Common.Helpers.CefSharpHelper.CleanSessionStorage());
                }
                catch
                {
                }
            }
        }
        #endregion constructors

        #region methods
        private void OnWebBrowserChanging(ref IWpfWebBrowser value)
        {
            if (value != null) value.LoadingStateChanged += OnLoadingStateChanged;
        }

        private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            if (this._webBrowser != null)
            {
                // Runs on every loading-state change, so NewLink follows each navigation the user
                // makes inside the help pane.
                NewLink = e.Browser.MainFrame.Url;
                // Example: with LinkToMap "h1", navigating to "h2" sets IsLinkChanged true, and
                // navigating back to "h1" sets it false.
                IsLinkChanged = LinkToMap == NewLink ? false : true;
            }
        }

        private void InitialiseWebBrowser()
        {
            if (this._webBrowser == null)
            {
                // Assigned through the property rather than the field so OnWebBrowserChanging
                // subscribes the new instance.
                this.WebBrowser = new ChromiumWebBrowser();
            }
        }

        public void LoadURL(string url)
        {
            // Recreates the browser if CleanupObjects has disposed it, so loading works after a
            // cleanup.
            this.InitialiseWebBrowser();

            if (this._webBrowser != null)
            {
                this.Url = url;
                this.WebBrowser.LoadUrl(this.Url);
            }
        }

        private void WebBrowser_LoadError(object sender, LoadErrorEventArgs e)
        {
            if (e.ErrorCode != CefErrorCode.Aborted)
            {
                // Aborted code can come because loading not completely done.
                Exception ex = new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode.ToString() + " , Error Message : " + e.ErrorText));
                // The logged message is the error text; the code and text together are kept in the
                // inner exception.
                this.VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex, false, "");
            }
        }

        /// <summary>
        /// Looks up the help page mapped to this screen, keyed by source address and module. A
        /// reply for another source address, or with an empty help address, counts as no mapping,
        /// so the mapping and help id stay empty.
        /// </summary>
        private async Task GetDetails()
        {
            // Clearing the mapping first stops a previous screen's link or id from surviving if
            // this lookup fails or finds nothing.
            LinkToMap = null;
            _helpId = null;
            // With LinkToMap now null, this is true whenever NewLink holds any address.
            IsLinkChanged = LinkToMap == NewLink ? false : true;
            var request = new VHelpRequest { sourceURL = SourceURL, tags = new List<Framework.Common.Model.VChat.KeyValueRequest> { new Framework.Common.Model.VChat.KeyValueRequest { Key = "MODULE_ID", Value = ModuleName } } };
            var response = await this.VMService.DataService.VHelpAPI.GetHelpURL(request);
            // The reply must echo the same source address and carry a non-blank help address
            // before it is accepted.
            if (response != null && !String.IsNullOrWhiteSpace(response.sourceURL) && response.sourceURL == SourceURL && !String.IsNullOrWhiteSpace(response.helpURL))
            {
                LinkToMap = response.helpURL;
                IsLinkChanged = LinkToMap == NewLink ? false : true;
                _helpId = response.helpId;
            }
        }

        private void Save()
        {
            // Not awaited; SaveAsync catches and logs its own exceptions and clears the busy
            // state.
            _ = this.SaveAsync();
        }

        private async Task SaveAsync()
        {
            this.AddIsBusy();
            try
            {
                bool result = false;
                List<Framework.Common.Model.VChat.KeyValueRequest> _tags = new List<Framework.Common.Model.VChat.KeyValueRequest> { new Framework.Common.Model.VChat.KeyValueRequest { Key = "MODULE_ID", Value = ModuleName } };
                if (_helpId == null)
                {
                    // Saves the browser's current address when it has moved away from the mapping,
                    // otherwise the existing mapping. Example: LinkToMap "h1", NewLink "h2" saves
                    // "h2".
                    var request = new VHelpRequest { sourceURL = SourceURL, helpURL = IsLinkChanged ? NewLink : LinkToMap, tags = _tags };
                    result = await this.VMService.DataService.VHelpAPI.MapHelpURL(request);
                }
                else
                {
                    var request = new VHelpUpdateRequest { sourceURL = SourceURL, helpURL = IsLinkChanged ? NewLink : LinkToMap, helpId = _helpId, tags = _tags };
                    result = await this.VMService.DataService.VHelpAPI.UpdateHelpURL(request);
                }


                if (result)
                {
                    // After a successful save the current address counts as mapped until the
                    // browser navigates again.
                    this.IsLinkChanged = false;
                    this.VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Link Mapped Successfully.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Failed to map link.");
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only; no dialog is shown, and the finally block still
                // removes the busy state.
                this.VMService.LoggerService.Error("Failed to update data.", ex.Message, ex, false, "");
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }
        #endregion methods

        #region public methods
        public async Task GetData()
        {
            // The mapping lookup runs only when this security key grants permission; otherwise the
            // link fields keep their current values.
            IsMapLinkEnable = VMService.ModuleService.GetSecurityKey(null, "F3805148-B1F6-413C-9F46-F0FE94E11A34").Permission;
            var moduleData = ServiceLocator.Current.GetInstance<INavigationService>().ActiveContext;
            var helper = new Framework.Common.Module.Model.HelpJsonModel();
            var pageSourceDetails = moduleData?.PageSourceDetails;
            // ActiveContext may be null, leaving ModuleName null and SourceURL at its previous
            // value.
            ModuleName = moduleData?.ModuleName;
            if (pageSourceDetails != null)
            {
                // The source address is stored without its parameters, so the same page with
                // different parameters shares one mapping.
                SourceURL = helper.GetSourceURLWithoutParams(pageSourceDetails.PageSource);
            }
            if(IsMapLinkEnable) await GetDetails();
        }
        public void CleanupObjects()
        {
            if (this._webBrowser != null)
            {
                // Unsubscribed before disposal so the disposed browser no longer reaches this view
                // model.
                this._webBrowser.LoadingStateChanged -= OnLoadingStateChanged;
                this._webBrowser.Dispose();
                // Setting the property to null lets LoadURL create a new browser later.
                this.WebBrowser = null;
            }
        }
        #endregion public methods

        #region cleanup
        public override void Cleanup()
        {
            // Drops the cached command along with the browser before the base cleanup runs.
            this._saveCommand = null;
            this.CleanupObjects();
            base.Cleanup();
        }
        #endregion cleanup
    }
}
