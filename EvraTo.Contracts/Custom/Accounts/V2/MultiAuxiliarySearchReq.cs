/*
 * Sends many short codes with one AuxCodeType string, so that single type goes with every code in
 * ShortCodes; the list may be null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts.V2
{
    [DataContract]
    public class MultiAuxiliarySearchReq
    {
        [DataMember]
        public List<string> ShortCodes { get; set; }
        [DataMember]
        public string AuxCodeType { get; set; }
    }
}
