namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// The steps of the vessel requisition wizard, by their index.
    /// </summary>
    public enum CreateVesselReq
    {
        SupplierDetails = 3
    }
}
