/*
 * Bundles a list of Lookup entries with a list of CoyDetailForVatReport items; either list stays
 * null unless a sender fills it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CompanyDetailForVatReport
    {
        [DataMember]
        public List<Lookup> AccountDetails { get; set; }
        [DataMember]
        public List<CoyDetailForVatReport> CoyAndCurrDet { get; set; }
    }
}
