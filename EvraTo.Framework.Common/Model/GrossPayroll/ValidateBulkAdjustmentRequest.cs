/*
 * Request data contract validating bulk adjustments for one PayId. Each entry in the list pairs a
 * PpcId with a PsnId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class ValidateBulkAdjustmentRequest
    {
        [DataMember]
        public List<ValidateZENNOZAMultiTypeBulkAdjustmentRequest> BulkAdjustmentDetails { get; set; }
        [DataMember]
        public string PayId { get; set; }
    }
}
