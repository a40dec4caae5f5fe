/*
 * Generic page wrapper. Result holds the items of type T, and the nullable HasMoreResults flag may
 * be left unset.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class BaseNodeJsApiPagedResponse<T>
    {
        [DataMember]
        public IEnumerable<T> Result { get; set; }
        [DataMember]
        public bool? HasMoreResults { get; set; }
    }
}
