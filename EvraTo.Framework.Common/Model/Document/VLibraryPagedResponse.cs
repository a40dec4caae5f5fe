/*
 * Generic wrapper that serializes one value of type T under the lowercase member name result.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Document
{
    [DataContract]
    public class VLibraryPagedResponse<T>
    {
        [DataMember]
        public T result { get; set; }
    }
}
