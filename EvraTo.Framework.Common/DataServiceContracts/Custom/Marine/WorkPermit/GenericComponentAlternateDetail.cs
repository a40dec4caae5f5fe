/*
 * Data contract for one alternate entry on a component: its name, description, CadId,
 * MlaIdAlternativeNumber, PtrId and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Marine.WorkPermit
{
    [DataContract]
    public class GenericComponentAlternateDetail
    {
        [DataMember]
        public string AlternateDescription { get; set; }
        [DataMember]
        public string AlternativeName { get; set; }
        [DataMember]
        public string CadId { get; set; }
        /// <summary>
        /// A plain bool, so an entry sent without this member reads as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MlaIdAlternativeNumber { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}
