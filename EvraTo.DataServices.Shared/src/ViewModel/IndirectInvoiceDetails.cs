/*
 * Serializable pair of a nullable line-item rate and an account id; a null rate means unset rather
 * than zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.ViewModel
{
    [DataContract]
    public class IndirectInvoiceDetails
    {
        [DataMember]
        public decimal? LineItemRate { get; set; }
        [DataMember]
        public string Ar_Acc_Id { get; set; }
    }
}
