/*
 * Describes one office service under a vessel management record: office type, serving company,
 * validity dates, sequence, primary and deleted flags, and the management types that require it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselManagementOfficeService
    {
        [DataMember]
        public string OfficeTypeId { get; set; }
        [DataMember]
        public DateTime? ValidFromDate { get; set; }
        [DataMember]
        public string OfficeServiceId { get; set; }
        [DataMember]
        public string OfficeType { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsPrimary { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse ServiceCompany { get; set; }
        [DataMember]
        public DateTime? ValidToDate { get; set; }
        [DataMember]
        public int? Sequence { get; set; }
        /// <summary>
        /// MinDateValidateFrom and MaxDateValidateTo are strings, not dates, so this class neither
        /// parses them nor compares them with ValidFromDate and ValidToDate.
        /// </summary>
        [DataMember]
        public string MinDateValidateFrom { get; set; }
        [DataMember]
        public string MaxDateValidateTo { get; set; }
        [DataMember]
        public List<string> RequiredForManagementType { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
    }
}
