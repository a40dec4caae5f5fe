/*
 * Returns an event's verification details. These are the view name, a fallback view name and an
 * enhanced report id, the fuel-consumption and digital-verification flags, and the role, name and
 * date recorded for office and for vessel verification. Both dates are nullable, so either may be
 * null. The lower camel case property names are used unchanged on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    [DataContract]
    public class EventVerificationDetailsResponse
    {
        [DataMember]
        public string enhancedReportId { get; set; }
        [DataMember]
        public string fallbackViewName { get; set; }
        [DataMember]
        public bool fuelConsumptionApplicable { get; set; }
        [DataMember]
        public bool isDigitalVerificationApplicable { get; set; }
        [DataMember]
        public DateTime? verifiedByOfficeDate { get; set; }
        [DataMember]
        public string verifiedByOfficeRole { get; set; }
        [DataMember]
        public string verifiedByOfficeUserName { get; set; }
        [DataMember]
        public string verifiedByVesselCrewName { get; set; }
        [DataMember]
        public DateTime? verifiedByVesselDate { get; set; }
        [DataMember]
        public string verifiedByVesselRole { get; set; }
        [DataMember]
        public string viewName { get; set; }
    }
}
