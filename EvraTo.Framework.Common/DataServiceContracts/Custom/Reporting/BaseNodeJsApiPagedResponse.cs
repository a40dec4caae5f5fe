using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class BaseNodeJsApiPagedResponse<T>
    {
        [DataMember]
        public IEnumerable<object> Result { get; set; }
        [DataMember]
        public string HasMoreResults { get; set; }
    }
}
