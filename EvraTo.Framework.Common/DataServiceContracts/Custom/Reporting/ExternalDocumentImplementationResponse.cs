/*
 * Reports a single OperationSuccess flag; an absent flag reads as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting
{
    [DataContract]
    public class ExternalDocumentImplementationResponse
    {
        [DataMember]
        public bool OperationSuccess { get; set; }
    }
}
