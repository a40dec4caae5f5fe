/*
 * One pie chart slice: a description and a whole-number value, with no share or percentage
 * computed here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class DashboardPiechartDetailsViewModel
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int ValueData { get; set; }
    }
}
