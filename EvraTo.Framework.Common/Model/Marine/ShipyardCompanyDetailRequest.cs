/*
 * Filters a shipyard company search by company type ids, name, country and a full text flag, with
 * optional paging.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine
{
    [DataContract]
    public class ShipyardCompanyDetailRequest
    {
        [DataMember]
        public List<string> CompanyTypeIds { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public bool IsFullTextSearch { get; set; }
        /// <summary>
        /// The paging ints are nullable, so null stays apart from a page of 0.
        /// </summary>
        [DataMember]
        public int? PageNumber { get; set; }
        [DataMember]
        public int? PageSize { get; set; }
    }
}
