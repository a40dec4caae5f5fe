/*
 * Links a catalogue to a supplier company and carries the company name, CompanyCntId and an
 * optional assessment rating.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class CatalogueSupplierDetail
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CompanyCmpName { get; set; }
        [DataMember]
        public string CompanyCntId { get; set; }
        [DataMember]
        public string CsId { get; set; }
        /// <summary>
        /// A nullable enum, so a supplier with no rating arrives as null rather than as the enum's
        /// default value.
        /// </summary>
        [DataMember]
        public SupplierRating? SupplierAssessmentAvRating { get; set; }
    }
}
