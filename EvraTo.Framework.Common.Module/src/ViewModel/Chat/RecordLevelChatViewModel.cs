/*
 * Drives a record-level chat panel that shows a chat web page for whichever record is selected in
 * the same navigation context. A SelectionMessage carrying a NotificationSearchRequest, matched on
 * the context ID, reaches Refresh, which stores the request, reads the page address from
 * configuration and pushes the request to the page through LoadChat. IsBrowserLoaded records
 * whether that push has been queued, and the loading-state handler sends it after a page load
 * finishes while the flag is false. The commands check for a JWT and the user's email, then
 * re-broadcast the held request for this context. The page can call back to navigate to a record
 * or to hide the panel.
 */
using CefSharp;
using CefSharp.Wpf;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Notification;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Chat
{
    public partial class RecordLevelChatViewModel : BaseDetailsViewModel<NotificationSearchRequest>
    {
        #region Declarations
        /// <summary>
        /// The request sent to the page. Refresh replaces it, SetNavigationRequestDetails fills it
        /// in place, and Reset and Cleanup clear it.
        /// </summary>
        NotificationSearchRequest _notificationSearchRequest = null;
        private IWpfWebBrowser _webBrowser;
        private string _fileHtmlUrl;
        /// <summary>
        /// True once LoadChat has been queued for the current request; false means the next
        /// finished page load will send the request.
        /// </summary>
        private bool _isBrowserLoaded;
        #endregion

        #region Commands

        private RelayCommand _openChatDetails;
        private RelayCommand<string> _openVUpdateDetails;
        public RelayCommand OpenChatDetails
        {
            get
            {
                // Created on first read and cached, so bindings always get the same command
                // instance.
                return _openChatDetails ?? (_openChatDetails = new RelayCommand(OpenChatDetailsWindow));
            }
        }

        public RelayCommand<string> OpenVUpdateDetails
        {
            get
            {
                return _openVUpdateDetails ?? (_openVUpdateDetails = new RelayCommand<string>(OpenVUpdateDetailsWindow));
            }
        }

        #endregion

        #region Constructor
        public RecordLevelChatViewModel(INavigationContext context, bool isVisible = true)
            : base(context, "Chat", "Chat")
        {
            // Cleanup unregisters this same handler.
            Messenger.Default.Register<SelectionMessage<NotificationSearchRequest>>(this, UpdateChatDetailsSection);

            IsVisible = isVisible;
        }
        #endregion

        #region Private Methods
        private void OpenChatDetailsWindow()
        {
            // Without a navigation context nothing happens, not even an alert, because the message
            // is addressed by the context ID.
            if (NavigationContext != null)
            {
                // The checks run in order: a JWT must exist before the email is looked at, and a
                // missing JWT gets its own alert.
                if (VMService.SecurityService.GetCurrentJWTToken() != null)
                {
                    if (!string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.EmailId))
                    {
                        // Re-sends the held request under this context's ID. This instance's own
                        // handler receives it and refreshes the page, and the panel is shown. A
                        // null request makes that Refresh return at once.
                        Messenger.Default.Send(
                            new SelectionMessage<NotificationSearchRequest>(_notificationSearchRequest,
                                NavigationContext.ID));
                        IsVisible = true;
                    }
                    else
                    {
                        VMService.DialogService.Alert("Email ID is not updated. Please contact administrator");
                    }
                }
                else
                {
                    VMService.DialogService.Alert("Chat cannot be loaded at the moment. \nPlease check if your email id updated in the system.");
                }

            }
        }

        /// <summary>
        /// SOLMELIX00000002 does nothing. Every other key, SOLMELIX00000001 included, follows the same
        /// path as OpenChatDetailsWindow.
        /// </summary>
        private void OpenVUpdateDetailsWindow(string keyValue)
        {
            // keyValue is compared with the key strings EnumsHelper.GetKeyValue gives for each
            // UpdatesType value.
            if (keyValue == EnumsHelper.GetKeyValue(UpdatesType.SOLMELIX00000001))
            {
                if (NavigationContext != null)
                {
                    if (VMService.SecurityService.GetCurrentJWTToken() != null)
                    {
                        if (!string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.EmailId))
                        {
                            Messenger.Default.Send(
                           new SelectionMessage<NotificationSearchRequest>(_notificationSearchRequest,
                               NavigationContext.ID));
                            IsVisible = true;
                        }
                        else
                        {
                            VMService.DialogService.Alert("Email ID is not updated. Please contact administrator");
                        }
                    }
                    else
                    {
                        VMService.DialogService.Alert("Chat cannot be loaded at the moment. \nPlease check if your email id updated in the system.");
                    }

                }
            }
            else if (keyValue == EnumsHelper.GetKeyValue(UpdatesType.SOLMELIX00000002))
            {
                return;

            }
            else
            {
                if (NavigationContext != null)
                {
                    if (VMService.SecurityService.GetCurrentJWTToken() != null)
                    {
                        if (!string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.EmailId))
                        {
                            Messenger.Default.Send(
                           new SelectionMessage<NotificationSearchRequest>(_notificationSearchRequest,
                               NavigationContext.ID));
                            IsVisible = true;
                        }
                        else
                        {
                            VMService.DialogService.Alert("Email ID is not updated. Please contact administrator");
                        }
                    }
                    else
                    {
                        VMService.DialogService.Alert("Chat cannot be loaded at the moment. \nPlease check if your email id updated in the system.");
                    }

                }
            }
        }

        private async void UpdateChatDetailsSection(SelectionMessage<NotificationSearchRequest> selectedItem)
        {
            // Only messages whose ContextId equals this context's ID are handled, so chat panels
            // in different contexts each react only to their own selection.
            if (NavigationContext != null && string.Equals(selectedItem.ContextId, NavigationContext.ID))
            {
                // A messenger callback can't return a Task, so the sender's Send has already
                // returned by the time this await finishes.
                await Refresh(selectedItem.SelectedItem, this.GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Forgets the previous request, so a hidden panel or no selection shows nothing stale.
        /// </summary>
        protected override void Reset()
        {
            _notificationSearchRequest = null;
            IsBrowserLoaded = false;
        }

        protected override async Task Refresh(NotificationSearchRequest entity, CancellationToken token)
        {
            // A null selection keeps the previous request and page.
            if (entity == null)
                return;

            // The flag is cleared before the new request is stored; ReloadWebBrowser sets it back
            // to true straight away.
            IsBrowserLoaded = false;
            _notificationSearchRequest = entity;

            // The address is re-read from configuration on every refresh; a missing key yields
            // null.
            FileHtmlUrl = ConfigurationManager.AppSettings["ShipsureShowChatNotificationUrl"];

            // IsBrowserLoaded becomes true here even when no browser is attached, and in that case
            // the load-state handler won't send this request later.
            ReloadWebBrowser();
        }

        #region Webbrowser Methods
        private void OnWebBrowserInitialise()
        {
            if (WebBrowser != null)
            {
                WebBrowser.DownloadHandler = new DownloadHandler();
                WebBrowser.LoadError += browser_LoadError;
                // This handler sends the request after a page load ends with IsBrowserLoaded
                // false.
                WebBrowser.LoadingStateChanged += browser_LoadStateChanges;

                if (!WebBrowser.JavascriptObjectRepository.HasBoundObjects)
                {
                    // Both names are bound to this instance, so script can reach
                    // ViewRecordInApplication and CloseVChatApplication through either. Nothing is
                    // registered while any object is already bound.
                    WebBrowser.JavascriptObjectRepository.Register("chatViewRecord", this, true);
                    WebBrowser.JavascriptObjectRepository.Register("closeVChat", this, true);
                }
                // Blocks the calling thread, checking once a second, until the browser reports
                // that it is initialised.
                while (!WebBrowser.IsBrowserInitialized)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        private void ReloadWebBrowser()
        {
            IsBrowserLoaded = true;
            if (WebBrowser != null)
            {
                // The request is serialised, and that text is then serialised again as a string,
                // so LoadChat receives a quoted JSON string rather than an object literal. For
                // example, {"UserId":5} becomes the argument "{\"UserId\":5}".
                string notificationsJson = JsonConvert.SerializeObject(_notificationSearchRequest);

                // Queued until the page has loaded, so this works even before navigation
                // completes.
                WebBrowser.ExecuteScriptAsyncWhenPageLoaded("LoadChat(" + JsonConvert.SerializeObject(notificationsJson) + ")");
            }
        }

        public void CloseVChatApplication()
        {
            // Calls from the page's script arrive off the UI thread, so the visibility change is
            // queued on the application dispatcher.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => CloseVChat()), DispatcherPriority.Background);
        }

        private void CloseVChat()
        {
            if (NavigationContext != null)
            {
                // Only hides the panel; the request and the browser are kept.
                IsVisible = false;
            }
        }

        public void ViewRecordInApplication(string navigationParameter, string context)
        {
            // Uses the same dispatcher hand-off as CloseVChatApplication. Both arguments arrive
            // from the page as JSON text.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => NavigateToRecord(navigationParameter, context)), DispatcherPriority.Background);
        }

        private void NavigateToRecord(string navigationParameterJson, string contextJson)
        {
            ChatNavigationParameter navigationParameter = new ChatNavigationParameter();
            ChatDataParameter context = new ChatDataParameter();
            // A blank navigation parameter does nothing.
            if (!string.IsNullOrWhiteSpace(navigationParameterJson))
            {
                navigationParameter = JsonConvert.DeserializeObject<ChatNavigationParameter>(navigationParameterJson);

                var isModule = false;
                var isView = false;

                // NavigationType sets the target kind: VGRP00000003 sets the module flag,
                // VGRP00000002 sets the view flag, and any other value passes both as false.
                if (navigationParameter.NavigationType == "VGRP00000003")
                {
                    isModule = true;
                }
                else if (navigationParameter.NavigationType == "VGRP00000002")
                {
                    isView = true;
                }
                // contextJson is handed to the navigation service as unparsed text.
                this.VMService.ModuleNavigationService.Common.NavigateToSelectedView(this.NavigationContext,
                    navigationParameter.ModuleName, navigationParameter.ViewName,
                    isModule, isView, contextJson);
            }
        }
        private void browser_LoadError(object sender, LoadErrorEventArgs e)
        {
            // Transient loading errors will be reported with CefErrorCode.Aborted.
            // To check for this error, use the following code:
            if (e.ErrorCode != CefErrorCode.Aborted)
            {
                var ex = new Exception(e.ErrorText, new Exception("Error Code : " + e.ErrorCode.ToString() + " , Error Message : " + e.ErrorText));

                VMService.LoggerService.Error("Error occurred. Could not load URL", ex.Message, ex);
                // A real load failure also hides the panel; aborted loads do neither.
                CloseVChat();
            }
        }

        private void browser_LoadStateChanges(object sender, LoadingStateChangedEventArgs e)
        {
            // Loading-state changes fire at both the start and the end of a load; only a finished
            // load with the flag false sends the request. ReloadWebBrowser then sets the flag to
            // true, so later loads don't send it again.
            if (!e.IsLoading && !IsBrowserLoaded)
            {
                IsBrowserLoaded = false;
                ReloadWebBrowser();
            }
        }
        #endregion
        #endregion

        #region Public Methods
        public void SetNavigationRequestDetails(string referenceIdentifier)
        {
            // Builds a request when none is held; otherwise the existing one is updated in place,
            // and any fields not set below keep their values.
            if (_notificationSearchRequest == null)
            {
                _notificationSearchRequest = new NotificationSearchRequest();
            }
            var userID = this.VMService.ModuleService.VesselUserDetail.UsrId;
            // Convert.ToInt32 gives 0 for a missing setting and throws FormatException for
            // non-numeric text.
            _notificationSearchRequest.ApplicationId = Convert.ToInt32(ConfigurationManager.AppSettings["ShipsureApplicationId"]);
            _notificationSearchRequest.ReferenceIdentifier = referenceIdentifier;
            _notificationSearchRequest.UserEmailId = this.VMService.ModuleService.VesselUserDetail.EmailId;
            // The token is null when there is no current JWT.
            _notificationSearchRequest.NotificationJwtToken =
                        VMService.SecurityService.GetCurrentJWTToken() != null ? VMService.SecurityService.GetCurrentJWTToken().Token : null;
            _notificationSearchRequest.UserId = userID;
            
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_openChatDetails != null)
            {
                _openChatDetails = null;
            }

            _notificationSearchRequest = null;
            // Only the reference is dropped; the browser is not disposed here, and no change
            // notification is raised.
            _webBrowser = null;

            // Unregisters the handler registered in the constructor, so later selections no longer
            // reach this instance.
            Messenger.Default.Unregister<SelectionMessage<NotificationSearchRequest>>(this, UpdateChatDetailsSection);

            base.Cleanup();
        }

        #endregion

        public IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                _webBrowser = value;
                RaisePropertyChanged(() => WebBrowser);
            }
        }

        public string FileHtmlUrl
        {
            get { return _fileHtmlUrl; }
            set
            {
                _fileHtmlUrl = value;
                RaisePropertyChanged(() => FileHtmlUrl);
            }
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool IsBrowserLoaded
        {
            get { return _isBrowserLoaded; }
            set
            {
                _isBrowserLoaded = value;
                RaisePropertyChanged(() => IsBrowserLoaded);
            }
        }
    }
}
