/*
 * Carries the list of company ids for an OCR request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class CompanyOcrRequest
    {
        [DataMember]
        public List<string> CompanyIDs { get; set; }
    }
}
