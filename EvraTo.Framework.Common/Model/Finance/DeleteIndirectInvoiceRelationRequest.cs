/*
 * Names the indirect invoice relations to delete by their InvConfigId strings, sent as one list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DeleteIndirectInvoiceRelationRequest
    {
        [DataMember]
        public List<string> ListOfInvConfigId { get; set; }
    }
}
