using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VUtilities
{
    /// <summary>
    /// The value a short link of the document portal stands for: the suppliers it opens on and what
    /// its user may do there.
    /// </summary>
    [DataContract]
    public class Value
    {
        [DataMember]
        public string supplierIds { get; set; }
        [DataMember]
        public string actions { get; set; }
        [DataMember]
        public bool isAdmin { get; set; }
        [DataMember]
        public bool showClientPortal { get; set; }
    }
}
