/*
 * Paged search for global sites: paging through PagedRequest, free SearchText, and a list of
 * GlobalSiteType values to filter by.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Security
{
    [DataContract]
    public class GetGlobalSiteListRequest
    {
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        /// <summary>
        /// A list, so several site types can be requested at once; it may be null or empty.
        /// </summary>
        [DataMember]
        public List<GlobalSiteType> SiteType { get; set; }
    }
}
