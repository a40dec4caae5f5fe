/*
 * Paging request for a vessel's VOI rating details, giving page number and page size.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class VesselVoiRatingDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        /// <summary>
        /// Travels in the request as a plain int and reads as 0 when the sender leaves it out.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
    }
}
