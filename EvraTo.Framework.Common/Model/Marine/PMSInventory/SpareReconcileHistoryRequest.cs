/*
 * Carries a FromDate to ToDate range, paging values and the VesId and VivId strings as one
 * serializable request.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSInventory
{
    [DataContract]
    public class SpareReconcileHistoryRequest
    {
        /// <summary>
        /// Not nullable, so an omitted date arrives as DateTime.MinValue and can't be told apart
        /// from a real bound.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
