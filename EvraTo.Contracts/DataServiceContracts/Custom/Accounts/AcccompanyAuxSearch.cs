/*
 * Search criteria holding two string lists, either of which is null when omitted. The contract
 * namespace follows the declared CLR namespace, not the folder path.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class AcccompanyAuxSearch
    {
        [DataMember]
        public List<string> CoyIds { get; set; }
        [DataMember]
        public List<string> MultipleAccountCodes { get; set; }
    }
}
