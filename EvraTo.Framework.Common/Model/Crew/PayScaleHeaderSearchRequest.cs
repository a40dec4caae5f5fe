/*
 * Searches pay scale headers by active flag, header id and text, with paging values.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayScaleHeaderSearchRequest
    {
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// PageNumber and PageSize are plain ints, so both read as 0 when omitted.
        /// </summary>
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string PayScaleHeaderId { get; set; }
        [DataMember]
        public string SearchText { get; set; }
    }
}
