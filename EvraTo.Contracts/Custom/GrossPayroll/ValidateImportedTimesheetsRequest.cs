/*
 * Asks for the imported timesheets under one PtkId to be validated, together with a service id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ValidateImportedTimesheetsRequest
    {
        [DataMember]
        public string PtkId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
