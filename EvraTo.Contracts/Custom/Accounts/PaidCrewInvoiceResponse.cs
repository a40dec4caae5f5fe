/*
 * Gives the crew id, the first, middle and last names, and the invoice currency id for one paid
 * crew invoice, all as strings that are null when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class PaidCrewInvoiceResponse
    {
        [DataMember]
        public string Crw_Id { get; set; }
        [DataMember]
        public string CrewFisrtName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string InvoiceCurId { get; set; }
    }
}
