using Newtonsoft.Json;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Parses JSON messages raised by a browser view into a caller-chosen type.
    /// </summary>
    public static class WebviewUtilities
    {
        public static T ExtractWebviewEvents<T>(string message)
        {
            // Null, empty or whitespace-only messages yield default(T) instead of reaching the
            // parser.
            if (!string.IsNullOrWhiteSpace(message))
            {
                return JsonConvert.DeserializeObject<T>(message);
            }
            return default;
        }

        /// <summary>
        /// Gets the script that hands the notification page's requests to open the history dialog
        /// (messages of type URL) on to the host.
        /// </summary>
        public static string GetScriptForVNotification_NavigateToHistoryDialog()
        {
            return GetScriptForwardingMessageType(EnumsHelper.GetKeyValue(Enumerations.VChatChannelEventType.URL));
        }

        /// <summary>
        /// Gets the script that hands the notification page's redirect requests on to the host.
        /// </summary>
        public static string GetScriptForVNotification_RedirectShipsure()
        {
            return GetScriptForwardingMessageType("RedirectShipsure");
        }

        /// <summary>
        /// Gets the script that hands the notification page's close requests on to the host.
        /// </summary>
        public static string GetScriptForVNotification_ClosePopup()
        {
            return GetScriptForwardingMessageType("CloseVNotification");
        }

        /// <summary>
        /// Builds a script that passes every message the page posts to its window with the given
        /// MessageType on to the host (CefSharp.PostMessage), as text. It registers its listener
        /// once per page and message type.
        /// </summary>
        private static string GetScriptForwardingMessageType(string messageType)
        {
            string type = JsonConvert.SerializeObject(messageType);
            return "(function () {" +
                   " var type = " + type + ";" +
                   " window.vNotificationHostBridge = window.vNotificationHostBridge || {};" +
                   " if (window.vNotificationHostBridge[type]) { return; }" +
                   " window.vNotificationHostBridge[type] = true;" +
                   " window.addEventListener('message', function (event) {" +
                   " if (!window.CefSharp || event.data === undefined || event.data === null) { return; }" +
                   " var data = event.data;" +
                   " if (typeof data === 'string') { try { data = JSON.parse(data); } catch (e) { return; } }" +
                   " if (!data || data.MessageType !== type) { return; }" +
                   " CefSharp.PostMessage(JSON.stringify(data));" +
                   " });" +
                   " })();";
        }
    }
}
