namespace EvraTo.Framework.Common.ModuleNavigation.DefectManager
{
    /// <summary>
    /// Opens the views of the DefectManager area.
    /// </summary>
    public partial interface IDefectManagerNavigation
    {
    }
}
