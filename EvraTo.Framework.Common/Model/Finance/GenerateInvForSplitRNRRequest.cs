/*
 * Requests invoice generation for split RNR and HOB items. It carries customer data, the RNR and
 * HOB ids with their types, a source company and two create-all switches.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GenerateInvForSplitRNRRequest
    {
        [DataMember]
        public List<CustomerData> CustomerData { get; set; }
        /// <summary>
        /// Both create-all flags read false when they are omitted.
        /// </summary>
        [DataMember]
        public bool IsCreateAllHOB { get; set; }
        [DataMember]
        public bool IsCreateAllRNR { get; set; }
        [DataMember]
        public List<RNRAndHOBIdWithType> RNRAndHOBIdWithTypes { get; set; }
        [DataMember]
        public string SRC_CoyID { get; set; }
    }
}
