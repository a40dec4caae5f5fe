/*
 * Carries one boolean GlTransactionState that applies to every id in TransactionIds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class UpdateEntityGLTransactionStateRequest
    {
        [DataMember]
        public bool GlTransactionState { get; set; }
        [DataMember]
        public List<string> TransactionIds { get; set; }
    }
}
