/*
 * Data contract entry pairing a PpcId with a PsnId, used as an element of
 * ValidateBulkAdjustmentRequest.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class ValidateZENNOZAMultiTypeBulkAdjustmentRequest
    {
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
    }
}
