/*
 * CreateProformaInvoice, the only member, has value 0, the enum's default.
 */
namespace EvraTo.Contracts.Custom.Authentication
{
    public enum StatusUpdateVesselInspectionItem
    {
        CreateProformaInvoice,
    }
}
