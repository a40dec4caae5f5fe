using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Provides parameter for Chat tag
    /// </summary>
    public class VChatTagsParameters
    {
        /// <summary>
        /// Upper-case property names; any serialised key takes these exact names.
        /// </summary>
        public string VESSEL { get; set; }

        public string ORDER { get; set; }

        public string CoyId { get; set; }
    }
}
