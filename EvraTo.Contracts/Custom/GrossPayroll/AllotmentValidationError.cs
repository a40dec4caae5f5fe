/*
 * One validation finding, flagged as either a warning or not.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class AllotmentValidationError
    {
        [DataMember]
        public bool IsWarning { get; set; }
    }
}
