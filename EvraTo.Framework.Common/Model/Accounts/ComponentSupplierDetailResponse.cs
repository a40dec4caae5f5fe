/*
 * A response row for a component supplier in which every member is a string, so any rating arrives
 * as text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ComponentSupplierDetailResponse
    {
        [DataMember]
        public string Av_Rating { get; set; }
        [DataMember]
        public string Cad_AttributeValue { get; set; }
        [DataMember]
        public string CadId { get; set; }
        [DataMember]
        public string CntId { get; set; }
        /// <summary>
        /// No DataMember here sets a Name, so each serialized member name is the property name,
        /// underscores included.
        /// </summary>
        [DataMember]
        public string Mla_Id_Attribute { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string VlkId { get; set; }
    }
}
