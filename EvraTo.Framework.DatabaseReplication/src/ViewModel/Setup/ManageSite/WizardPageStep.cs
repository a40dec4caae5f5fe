namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite
{
    /// <summary>
    /// The steps of the add-vessel-for-replication wizard, in their order; numbered from 1, since a step
    /// numbered 0 adds no validations.
    /// </summary>
    public enum WizardPageStep
    {
        ServiceSelect = 1,
        ChangeVesselDetail = 2,
    }
}
