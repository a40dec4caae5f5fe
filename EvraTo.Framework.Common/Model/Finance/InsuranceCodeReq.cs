/*
 * Insurance code query for a company, with a list of ICL aux numbers and a deleted flag that
 * defaults to false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InsuranceCodeReq
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<string> IclNumberAuxs { get; set; }
        [DataMember]
        public bool IsIclDeleted { get; set; }
    }
}
