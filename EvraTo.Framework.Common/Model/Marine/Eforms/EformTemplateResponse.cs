using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Eforms
{
    [DataContract]
    public class EformTemplateResponse
    {
        [DataMember]
        public List<object> AttributesList { get; set; }
    }
}
