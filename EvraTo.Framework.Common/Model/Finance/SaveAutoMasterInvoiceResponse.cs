/*
 * Reports the outcome of an automatic master invoice save as an error message and a success flag
 * that reads as false when missing.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SaveAutoMasterInvoiceResponse
    {
        [DataMember]
        public string ErrorMsg { get; set; }
        [DataMember]
        public bool IsSuccess { get; set; }
    }
}
