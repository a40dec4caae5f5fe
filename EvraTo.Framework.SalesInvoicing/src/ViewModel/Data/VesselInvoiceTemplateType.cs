/*
 * Records whether a vessel invoice template is issued on behalf of or directly by the vessel
 * company. Each KeyValue is an identifier string, not the member name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public enum VesselInvoiceTemplateType
    {
        [EnumValueData(Name = "Issued on behalf of vessel company", KeyValue = "GLAS00000001")]
        IssuedOnBehalfOfVesselCompany,

        [EnumValueData(Name = "Issued directly by vessel company", KeyValue = "GLAS00000002")]
        IssuedDirectlyByVesselCompany,
    }
}
