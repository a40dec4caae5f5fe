using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    /// <summary>
    /// One page of a list the document processing service returns: its items and where the page stands.
    /// </summary>
    [DataContract]
    public class PagedListDTO<T>
    {
        [DataMember]
        public List<T> Items { get; set; }
        [DataMember]
        public int PageCount { get; set; }
        [DataMember]
        public int TotalItemCount { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
    }
}
