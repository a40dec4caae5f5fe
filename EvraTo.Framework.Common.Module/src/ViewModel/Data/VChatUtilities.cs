/*
 * Static helpers for hosting the chat pages in the embedded Chromium browser. They parse the
 * channel events that the page posts as JSON and supply the script that forwards window messages
 * to the host. They also build a resource request handler factory from the current access token.
 * Finally, they assemble channel-creation parameters from the user session, the app settings and
 * that token, which can then be serialized to JSON and to UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VChat;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using CefSharp;
using System.Configuration;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase.VChat;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static class VChatUtilities
    {
        public static VChatChannelEvent ExtractVChatChannelEvent(string message)
        {
            // Blank input returns null instead of throwing. Malformed JSON is not caught here, so
            // Json.NET's exception reaches the caller, and the JSON literal null also yields null.
            if (!string.IsNullOrWhiteSpace(message))
            {
                return JsonConvert.DeserializeObject<VChatChannelEvent>(message);
            }

            return null;
        }

        /// <summary>
        /// Gets the script run in the chat page's main frame after each load: it hands every message the page
        /// posts to its window on to the host (CefSharp.PostMessage), as text, so that the view model receives
        /// the chat's channel events. It registers its listener once per page.
        /// </summary>
        public static string GetScriptForMainFrame()
        {
            return "(function () {" +
                   " if (window.vChatHostBridge) { return; }" +
                   " window.vChatHostBridge = true;" +
                   " window.addEventListener('message', function (event) {" +
                   " if (!window.CefSharp || event.data === undefined || event.data === null) { return; }" +
                   " CefSharp.PostMessage(typeof event.data === 'string' ? event.data : JSON.stringify(event.data));" +
                   " });" +
                   " })();";
        }

        /// <summary>
        /// The script that hands the events a chat channel page dispatches to the host. The page
        /// dispatches them as window messages, so this is the bridge the main frame gets.
        /// </summary>
        public static string GetDispatcherEvents()
        {
            // Returns the very same script, so running both scripts in one page still leaves a
            // single listener because of the window flag.
            return GetScriptForMainFrame();
        }

        public static IResourceRequestHandlerFactory CreateOMNIResourceRequestHandler(IViewModelService vmService)
        {
            // Any missing link (service, security service, token or token text) returns null, so
            // callers must handle having no factory.
            if (vmService != null && vmService.SecurityService != null)
            {
                var token = vmService.SecurityService.GetCurrentOMNIAccessToken();
                if (token != null && !string.IsNullOrWhiteSpace(token.Token))
                {
                    return new CustomResourceRequestHandlerFactory(token.Token);
                }
            }
            return null;
        }

        public static async Task<CreateChannelParameters> CreateOMNIChannelParameters(IViewModelService vmService, CancellationToken token)
        {
            // UserId is null when the current user can't be loaded or the load is canceled.
            var userId = await GetUserId(vmService, token);

            // vmService, its ModuleService and VesselUserDetail must be set, and
            // NotificationJwtToken becomes null when there is no token. Convert.ToInt32 turns a
            // missing ShipsureApplicationId setting into 0 and throws FormatException for a
            // non-numeric value. A missing VChatListURL leaves HtmlUrl null.
            return new CreateChannelParameters()
            {
                UserId = userId,
                UserEmailId = vmService.ModuleService.VesselUserDetail.EmailId,
                NotificationJwtToken = vmService.SecurityService.GetCurrentOMNIAccessToken()?.Token,
                ApplicationId = Convert.ToInt32(ConfigurationManager.AppSettings["ShipsureApplicationId"]),
                HtmlUrl = ConfigurationManager.AppSettings["VChatListURL"],
                CategoryId = 1
            };
        }

        private static async Task<string> GetUserId(IViewModelService vmService, CancellationToken token)
        {
            EvraTo.DataServices.Shared.Contracts.Common.User user = null;
            try
            {
                // Only cancellation is caught; any other failure from GetCurrentUser propagates to
                // the caller.
                user = await vmService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {

            }

            if (user != null)
            {
                return user.UserId;
            }

            return null;
        }

        public static async Task<string> CreateOMNIJsonParameters(IViewModelService vmService, CancellationToken token)
        {
            var parameters = await CreateOMNIChannelParameters(vmService, token);

            if (parameters != null)
            {
                // Serialized with Json.NET's default settings, so null members are written as JSON
                // null.
                return JsonConvert.SerializeObject(parameters);
            }

            return null;
        }

        public static byte[] ConvertJsonToUTF8Bytes(string json)
        {
            // Blank input gives null, not an empty array. For example, "{}" gives two bytes, and
            // each non-ASCII character takes two to four bytes.
            if (!string.IsNullOrWhiteSpace(json))
            {
                return Encoding.UTF8.GetBytes(json);
            }

            return null;
        }
        private static KeyValueRequest[] ExtractParameters(object tags)
        {
            if (tags == null)
            {
                return null;
            }

            var tagList = ExtractTagsList(tags);
            if (tagList == null || !tagList.Any())
            {
                return null;
            }

            return tagList.ToArray();
        }
        private static List<KeyValueRequest> ExtractTagsList(object tags)
        {
            if (tags == null)
            {
                return null;
            }

            var tagList = new List<KeyValueRequest>();
            var props = tags.GetType().GetProperties();
            foreach (var property in props)
            {
                if (property.GetValue(tags) != null)
                {
                    tagList.Add(new KeyValueRequest() { Key = property.Name, Value = property.GetValue(tags).ToString() });
                }
            }
            return tagList;
        }
    }
}
