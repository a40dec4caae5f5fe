/*
 * Asks for dashboard data over a StartDate to EndDate range with a UserMenuItem; the dates are
 * non-nullable, so an unset one arrives as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EUMRVDashboardRequest
    {
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public UserMenuItem Item { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
    }
}
