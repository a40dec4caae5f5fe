using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    /// <summary>
    /// The check before a vessel cash account's invoice is generated: the transaction types its lines
    /// have no account code for, which the cash account code validation dialog lists.
    /// </summary>
    [DataContract]
    public class ValidateVCAErrorResponse
    {
        [DataMember]
        public List<string> AccCodes { get; set; }
    }
}
