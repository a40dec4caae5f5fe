/*
 * Result of an office data operation: a success flag that reads as false when unset, and an error
 * message string that may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationOfficeDataResponse
    {
        [DataMember]
        public bool OperationSuccess { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
