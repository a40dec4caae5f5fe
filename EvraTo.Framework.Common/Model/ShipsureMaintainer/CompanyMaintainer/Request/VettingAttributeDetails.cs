/*
 * Holds the identifier and name of one vetting attribute as two strings. Nothing checks that
 * either one is set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class VettingAttributeDetails
    {
        [DataMember]
        public string AttributeId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
    }
}
