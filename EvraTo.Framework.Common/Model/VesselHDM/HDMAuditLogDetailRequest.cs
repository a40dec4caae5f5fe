/*
 * Points at an audit log by a HotelDefectTableEnum value and a PrimaryKey string; an omitted enum
 * arrives as its zero value.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class HDMAuditLogDetailRequest
    {
        [DataMember]
        public HotelDefectTableEnum HotelDefectTableEnum { get; set; }
        [DataMember]
        public string PrimaryKey { get; set; }
    }
}
