/*
 * Import form of a fuel correction attribute. Its eleven members all appear, with the same names
 * and types, on PosFuelCorrectionAttributeDetail, but it omits the name fields, start and end
 * dates, readings, container fields and attachment count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PosFuelCorrectionAttributeImportDetail
    {
        [DataMember]
        public bool? BooleanValue { get; set; }
        [DataMember]
        public DateTime? DateValue { get; set; }
        [DataMember]
        public string FcaId { get; set; }
        [DataMember]
        public string FcdId { get; set; }
        [DataMember]
        public string FuelType { get; set; }
        /// <summary>
        /// Plain bool, reading as false when unset.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public decimal? NumericValue { get; set; }
        [DataMember]
        public string PlkIdFuelCorrectionTypeAttribute { get; set; }
        [DataMember]
        public string PlkIdFuelType { get; set; }
        [DataMember]
        public decimal? TankCapacity { get; set; }
        [DataMember]
        public string TextValue { get; set; }
    }
}
