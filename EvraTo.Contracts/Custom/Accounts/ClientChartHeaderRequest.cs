/*
 * Request contract carrying a chart description, a company type from the AccountUsedBy enumeration
 * and a ChartHeaderStatus, both taken from the shared Accounts enumerations namespace.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ClientChartHeaderRequest
    {
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public AccountUsedBy CoyType { get; set; }
        [DataMember]
        public ChartHeaderStatus Status { get; set; }
    }
}
