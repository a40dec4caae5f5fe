/*
 * Serializable pair of a control's GUID and whether permission on it is granted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ControlPermission
    {
        [DataMember]
        public Guid ControlId { get; set; }
        [DataMember]
        public bool Permission { get; set; }
    }
}
