using System.Configuration;
using EvraTo.Framework.Common.Model.VChat;
using Newtonsoft.Json;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Settings of the installation the program runs in, read once from the application settings.
    /// </summary>
    internal static class InstallationSettings
    {
        private static bool? _isVesselView;
        private static VChatVLinkURLReferences _vChatVLinkURLReferences;
        private static bool _isVChatVLinkURLReferencesRead;

        /// <summary>
        /// Gets whether the program runs on board (vessel) rather than in the office: the "IsVesselView" setting.
        /// </summary>
        internal static bool IsVesselView
        {
            get
            {
                if (!_isVesselView.HasValue)
                {
                    bool value;
                    _isVesselView = bool.TryParse(ConfigurationManager.AppSettings["IsVesselView"], out value) && value;
                }

                return _isVesselView.Value;
            }
        }

        /// <summary>
        /// Gets the page addresses of the chat: the "VChatVLinkURLReferences" setting, a JSON object such as
        /// {"VChatReferences":{"ViewAllChats":"...","CreateNewConversation":"...","MaximiseVChatList":"..."}};
        /// null when the setting is missing or blank.
        /// </summary>
        internal static VChatVLinkURLReferences VChatVLinkURLReferences
        {
            get
            {
                if (!_isVChatVLinkURLReferencesRead)
                {
                    var json = ConfigurationManager.AppSettings["VChatVLinkURLReferences"];
                    if (!string.IsNullOrWhiteSpace(json))
                    {
                        _vChatVLinkURLReferences = JsonConvert.DeserializeObject<VChatVLinkURLReferences>(json);
                    }

                    _isVChatVLinkURLReferencesRead = true;
                }

                return _vChatVLinkURLReferences;
            }
        }
    }
}
