namespace EvraTo.Framework.Common.ModuleNavigation.ProcurementTOM
{
    /// <summary>
    /// Opens the views of the ProcurementTOM area.
    /// </summary>
    public interface IProcurementTOMNavigation
    {

    }
}
