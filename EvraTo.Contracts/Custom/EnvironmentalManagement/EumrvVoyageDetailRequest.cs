/*
 * Requests Eumrv voyage details for a vessel, optionally within a date range and for a header, and
 * can carry the voyage rows themselves.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.EUMRVVoyageTypes;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EumrvVoyageDetailRequest
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public bool IsIncompleteData { get; set; }
        /// <summary>
        /// This is a list of EUMRVVoyageDetail records that stays null until assigned; null differs
        /// from an empty list when serialized.
        /// </summary>
        [DataMember]
        public List<EUMRVVoyageDetail> VoyageDetails { get; set; }
    }
}
