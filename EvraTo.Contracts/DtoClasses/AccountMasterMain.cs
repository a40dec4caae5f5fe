/*
 * Account master record of string codes and descriptions, plus a nullable int attribute and three
 * bool flags. It is serialized as a data contract and has no logic.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class AccountMasterMain
    {
        [DataMember]
        public int? AccAttribute { get; set; }
        [DataMember]
        public string AccCoyType { get; set; }
        [DataMember]
        public string AccCoyTypeVship { get; set; }
        [DataMember]
        public string AccCurrType { get; set; }
        [DataMember]
        public string AccDesc { get; set; }
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string AccPosting { get; set; }
        [DataMember]
        public string AccType { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public bool IsReportableForEntity { get; set; }
        [DataMember]
        public bool IsReportableForVessel { get; set; }
        /// <summary>
        /// Plain bool, so an absent value deserializes as false; nothing here sets it, so the
        /// producer of the object decides its value.
        /// </summary>
        [DataMember]
        public bool IsNew { get; set; }
    }
}
