/*
 * Asks for control rights on one record, identified by its id and the workflow functionality it
 * belongs to.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.Contact
{
    [DataContract]
    public class GetVoyageReportingControlRightsRequest
    {
        [DataMember]
        public WorkFlowFunctionalityEnum Functionality { get; set; }
        [DataMember]
        public string RecordId { get; set; }
    }
}
