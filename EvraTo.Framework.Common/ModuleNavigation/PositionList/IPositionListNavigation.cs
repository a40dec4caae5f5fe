namespace EvraTo.Framework.Common.ModuleNavigation.PositionList
{
    /// <summary>
    /// Opens the views of the PositionList area.
    /// </summary>
    public interface IPositionListNavigation
    {
        /// <summary>
        /// Opens the view NavigateVesselPosition stands for.
        /// </summary>
        void NavigateVesselPosition(string filter, string vesselName);
    }
}
