/*
 * Vessel profile attachment statuses; AddToOffice is 0, the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum VesselProfileAttachementStatus
    {
        AddToOffice,
        TransferToAndAddToOffice,
        TransferToOffice,
    }
}
