using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class InternetResponse<T>
    {
        [DataMember]
        public List<object> Result { get; set; }
    }
}
