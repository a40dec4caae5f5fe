using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    [DataContract]
    public class RadFixedDocument
    {
        [DataMember]
        public List<object> Bookmarks { get; set; }
    }
}
