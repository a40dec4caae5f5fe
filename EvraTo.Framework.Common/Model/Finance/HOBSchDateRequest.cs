/*
 * Wraps a list of HOBSchDateDetails, which is null if the sender omits it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBSchDateRequest
    {
        [DataMember]
        public List<HOBSchDateDetails> HOBSchDateDetails { get; set; }
    }
}
