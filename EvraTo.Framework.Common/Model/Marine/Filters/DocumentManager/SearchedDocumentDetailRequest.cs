/*
 * Serializable search request pairing free text with a list of EttIds; the list is null unless the
 * caller sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Filters.DocumentManager
{
    [DataContract]
    public class SearchedDocumentDetailRequest
    {
        [DataMember]
        public List<string> EttIds { get; set; }
        [DataMember]
        public string SearchText { get; set; }
    }
}
