/*
 * Describes one selectable report type: its id, identifier, texts and hint, a sort position, and
 * whether child reports may be linked to it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccReport
    {
        [DataMember]
        public string ReportTypeId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
        [DataMember]
        public string Hint { get; set; }
        /// <summary>
        /// Order is a plain int, so an unset value sorts as 0.
        /// </summary>
        [DataMember]
        public int Order { get; set; }
        [DataMember]
        public bool EnableLinkChildReport { get; set; }
    }
}
