using System;
using System.Configuration;
using System.Diagnostics;
using System.Threading.Tasks;
using CefSharp;
using CefSharp.Wpf;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Chat;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.ChatV;

/// <summary>
/// VChatMaximizeViewModel
/// </summary>
public partial class VChatMaximiseViewModel : BaseNavigationViewModel
{
    /// <summary>
    /// The url
    /// </summary>
    private readonly string _url = System.Configuration.ConfigurationManager.AppSettings["VChatListURL"];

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
    /// Initializes a new instance of the <see cref="VChatMaximiseViewModel"/> class.
    /// </summary>
    public VChatMaximiseViewModel()
        : base("V.Chat", "V.Chat", new ResourceIcon("VChatIconGeometry"))
    {
    }

    /// <summary>
    ///     Gets the chat URL.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    /// <returns></returns>
    private string GetChatUrl(object parameter)
    {
        // A channel HTML URL is used only when OpenChannelChat is set and the URL is not blank;
        // otherwise the maximised list URL is built.
        if (parameter is CreateChannelParameters)
        {
            var param = (CreateChannelParameters)parameter;


            // After the type check the cast cannot yield null, so only the two flag and URL
            // conditions decide the result.
            if (param != null && param.OpenChannelChat && !string.IsNullOrWhiteSpace(param.HtmlUrl))
            {
                return param.HtmlUrl;
            }
        }

        // If the chat references are null, this gives only the configured host URL.
        return
            $"{System.Configuration.ConfigurationManager.AppSettings["VChatListURL"]}{_vChatReferences?.MaximiseVChatList}";
    }

    /// <summary>
    /// Sets up the web browser and loads the URL.
    /// </summary>
    private async Task WebBrowserSetupAsync()
    {
        if (WebBrowser != null)
        {
            // An existing download handler is kept; a default one is assigned only when none is
            // set.
            if (WebBrowser.DownloadHandler == null)
            {
                WebBrowser.DownloadHandler = new DownloadHandler();
            }
                
            WebBrowser.Load(Url);
        }
    }

    /// <summary>
    /// Webs the browser changing.
    /// </summary>
    /// <param name="value">The value.</param>
    private void OnWebBrowserChanging(ref IWpfWebBrowser value)
    {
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

        // Only URL events are handled in this view; every other message type is ignored.
        if (messageRecieved != null && !string.IsNullOrWhiteSpace(messageRecieved.MessageType) &&
            messageRecieved.MessageType ==
            EnumsHelper.GetKeyValue(VChatChannelEventType.URL))
        {
            //open url in browser
            if (Uri.TryCreate(messageRecieved.Response.Url, UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                // Only absolute http or https addresses are passed to the shell, which opens them
                // in the default browser, so other schemes and relative paths are never started.
                Process.Start(uri.AbsoluteUri);
            }
        }
    }

    /// <summary>
    ///     called when [loading state changed].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The e.</param>
    private void OnLoadingStateChanged(object sender, EventArgs e)
    {
        if (_webBrowser != null)
        {
            var mainFrame = WebBrowser.GetMainFrame();

            mainFrame?.ExecuteJavaScriptAsync(VChatUtilities.GetScriptForMainFrame());
        }
    }

    /// <summary>
    /// Webs the browser setup
    /// </summary>
    private void WebBrowserSetup()
    {
    }

    /// <summary>
    ///     Releases unmanaged and - optionally - managed resources.
    /// </summary>
    public override void Cleanup()
    {
        if (WebBrowser != null)
        {
            // The handlers attached in OnWebBrowserChanging are not detached before the browser is
            // disposed.
            WebBrowser.Dispose();

            WebBrowser = null;
        }

        base.Cleanup();
    }

        public string Url
        {
            get { return _url; }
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
