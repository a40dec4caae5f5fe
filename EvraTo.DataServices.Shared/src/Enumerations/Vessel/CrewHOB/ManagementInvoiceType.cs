/*
 * A single management invoice type, Budget, equal to the default value of zero.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel.CrewHOB
{
    public enum ManagementInvoiceType
    {
        Budget,
    }
}
