/*
 * Describes one oil record entry: the waste type and sub-item, the initial, discharged, estimated
 * and incinerated quantities, the officer and the berth.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class OilRecord
    {
        [DataMember]
        public bool? WasteTypeSubItemIsLatLongApplicable { get; set; }
        [DataMember]
        public string WasteTypeCode { get; set; }
        /// <summary>
        /// All the quantity fields are nullable, so null means not entered. For example,
        /// DischargedQuantity null with InitialQuantity 10 shows that nothing has been recorded
        /// yet, not a discharge of 0.
        /// </summary>
        [DataMember]
        public decimal? DischargedQuantity { get; set; }
        [DataMember]
        public decimal? InitialQuantity { get; set; }
        [DataMember]
        public string WasteTypeSubItemOptionType { get; set; }
        [DataMember]
        public string WasteTypeCodeId { get; set; }
        [DataMember]
        public decimal? EstDischargeQuantity { get; set; }
        [DataMember]
        public decimal? IncineratedQuantity { get; set; }
        /// <summary>
        /// The officer's identifier. The first and last names are carried as separate fields beside
        /// it.
        /// </summary>
        [DataMember]
        public string OfficerId { get; set; }
        [DataMember]
        public string OfficerFirstName { get; set; }
        [DataMember]
        public string OfficerLastName { get; set; }
        [DataMember]
        public string BerthName { get; set; }
        [DataMember]
        public string WasteTypeDescription { get; set; }
        [DataMember]
        public string WasteTypeSubItemCode { get; set; }
        [DataMember]
        public string WasteTypeSubItemDescription { get; set; }
        [DataMember]
        public string WasteTypeSubItemId { get; set; }
    }
}
