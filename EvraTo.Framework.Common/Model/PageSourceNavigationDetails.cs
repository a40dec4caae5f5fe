using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The module, view and start parameter a page source link reopens.
    /// </summary>
    [DataContract]
    public class PageSourceNavigationDetails
    {
        [DataMember]
        public string ModuleName { get; set; }

        [DataMember]
        public string ViewName { get; set; }

        [DataMember]
        public object Param { get; set; }
    }
}
