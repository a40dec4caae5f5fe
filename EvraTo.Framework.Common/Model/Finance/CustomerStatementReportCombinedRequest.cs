/*
 * Bundles a customer statement report's parameters with a sales ledger invoice search, so both
 * travel to the service as one serialized request.
 */
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CustomerStatementReportCombinedRequest
    {
        [DataMember]
        public CustomerStatementReportParameter CustomerStatementReportRequest { get; set; }
        [DataMember]
        public SalesLedgerInvoiceSearchRequest DataRequest { get; set; }
    }
}
