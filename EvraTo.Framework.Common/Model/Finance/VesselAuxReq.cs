/*
 * Carries a list of auxiliary codes and one AuxCodeType string that applies to all of them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselAuxReq
    {
        [DataMember]
        public List<string> AuxCodes { get; set; }
        [DataMember]
        public string AuxCodeType { get; set; }
    }
}
