using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CefSharp;
using CefSharp.Wpf;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Chat;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.ChatV;

/// <summary>
///     The create v chat view model class
/// </summary>
public partial class CreateVChatViewModel : BaseNavigationViewModel
{
    /// <summary>
    /// The url
    /// </summary>
    private string _url = System.Configuration.ConfigurationManager.AppSettings["VChatListURL"];

    /// <summary>
    ///     The page source parameters
    /// </summary>
    private PageSourceParameters _pageSourceParameters;

    /// <summary>
    /// The web browser
    /// </summary>
    private CefSharp.Wpf.IWpfWebBrowser _webBrowser;

    /// <summary>
    /// The v chat references
    /// </summary>
    private VChatReferences _vChatReferences =>
        VChatVLinkURLReferences != null ? VChatVLinkURLReferences.VChatReferences : null;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CreateVChatViewModel" /> class.
    /// </summary>
    public CreateVChatViewModel() : base("Create Chat", "Create Chat", null)
    {
    }

    /// <summary>
    /// Builds the chat address from the page the chat is opened for.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    protected override void Refresh(object parameter)
    {
        ExtractParameters(parameter);
        UpdateURL();
    }

    /// <summary>
    /// Extracts the parameters.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    private void ExtractParameters(object parameter)
    {
        // Parameters of any other type are ignored and leave the previously stored parameters in
        // place.
        if (parameter is PageSourceParameters)
        {
            _pageSourceParameters = parameter as PageSourceParameters;
        }
    }

    /// <summary>
    /// Updates the URL.
    /// </summary>
    private void UpdateURL()
    {
        // If the chat references are null, the path part is empty and only the configured host URL
        // remains.
        var hostUrl =
            $"{System.Configuration.ConfigurationManager.AppSettings["VChatListURL"]}{_vChatReferences?.CreateNewConversation}";

        // Each value is added as "&name=value" with the value URL encoded, so this assumes the
        // CreateNewConversation path already contains a query string. For example, a title "A" and
        // tags "B" add "&title=A&tags=B".
        if (_pageSourceParameters != null)
        {
            if (!string.IsNullOrWhiteSpace(_pageSourceParameters.Title))
            {
                hostUrl += "&title=" + Uri.EscapeDataString(_pageSourceParameters.Title);
            }

            if (!string.IsNullOrWhiteSpace(_pageSourceParameters.PageTags))
            {
                hostUrl += "&tags=" + Uri.EscapeDataString(_pageSourceParameters.PageTags);
            }

            if (!string.IsNullOrWhiteSpace(_pageSourceParameters.PageSource))
            {
                hostUrl += "&SourceURL=" + Uri.EscapeDataString(_pageSourceParameters.PageSource);
            }
        }

        Url = hostUrl;
    }

    /// <summary>
    /// Web browsers the loading state changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnLoadingStateChanged(object sender, EventArgs e)
    {
        if (_webBrowser != null)
        {
            var mainFrame = WebBrowser.GetMainFrame();

            mainFrame?.ExecuteJavaScriptAsync(VChatUtilities.GetScriptForMainFrame());
        }
    }

    /// <summary>
    /// Webs the browser changing.
    /// </summary>
    /// <param name="value">The value.</param>
    private void OnWebBrowserChanging(ref CefSharp.Wpf.IWpfWebBrowser value)
    {
        // Handlers are attached to the incoming browser, and Cleanup detaches them before
        // disposing it.
        if (value != null)
        {
            value.LoadingStateChanged += OnLoadingStateChanged;
            value.JavascriptMessageReceived += OnReceiveNotification;
        }
    }

    /// <summary>
    /// Handles the <see cref="E:ReceiveNotification" /> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="CefSharp.JavascriptMessageReceivedEventArgs" /> instance containing the event data.</param>
    private void OnReceiveNotification(object sender, CefSharp.JavascriptMessageReceivedEventArgs e)
    {
        var messageRecieved = VChatUtilities.ExtractVChatChannelEvent((string)e.Message);

        if (messageRecieved == null)
        {
            return;
        }

        // Chat events are ignored in this view; only create and cancel close the dialog.
        if (messageRecieved.MessageType ==
            EnumsHelper.GetKeyValue(VChatChannelEventType.ChannelChatEvent))
        {
            return;
        }

        if (messageRecieved.MessageType == EnumsHelper.GetKeyValue(VChatChannelEventType.ChannelCreate) ||
            messageRecieved.MessageType == EnumsHelper.GetKeyValue(VChatChannelEventType.ChannelCancel))
        {
            // Close must run on the UI thread because this event arrives from the browser.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Close();
            });
        }
    }

    /// <summary>
    /// Webs the browsers setup.
    /// </summary>
    private async Task WebBrowserSetupAsync()
    {
        if (WebBrowser != null)
        {
            WebBrowser.Load(Url);

            // This waits asynchronously one second at a time until the browser is
            // initialised, until the view stops being a dialog, or until Cleanup drops the browser.
            while (WebBrowser != null && !WebBrowser.IsBrowserInitialized && IsDialog)
            {
                await Task.Delay(1000);
            }
        }
    }

    /// <summary>
    ///     Releases unmanaged and - optionally - managed resources.
    /// </summary>
    public override void Cleanup()
    {
        if (_webBrowser != null)
        {
            // The handlers are detached before Dispose so that no events reach this view model
            // after disposal.
            _webBrowser.LoadingStateChanged -= OnLoadingStateChanged;
            _webBrowser.JavascriptMessageReceived -= OnReceiveNotification;

            _webBrowser.Dispose();

            // Setting the property to null clears the reference, so a second call to Cleanup skips
            // the disposal.
            WebBrowser = null;
        }

        base.Cleanup();
    }

        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }

        public CefSharp.Wpf.IWpfWebBrowser WebBrowser
        {
            get { return _webBrowser; }
            set
            {
                _webBrowser = value;
                RaisePropertyChanged(() => WebBrowser);
            }
        }

        public VChatReferences VChatReferences
        {
            get { return _vChatReferences; }
        }
}
