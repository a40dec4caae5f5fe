namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite
{
    /// <summary>
    /// The steps of the add-vessel-for-replication wizard, in their order.
    /// </summary>
    public enum WizardPageStep
    {
        ServiceSelect,
        ChangeVesselDetail,
    }
}
