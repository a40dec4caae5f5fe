namespace EvraTo.Framework.Common.ModuleNavigation.PositionList
{
    /// <summary>
    /// The values a view of the PositionList area is opened with.
    /// </summary>
    public class PositionListParameter
    {
        /// <summary>
        /// Gets or sets Filter.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreviewFilter Filter { get; set; }
    }
}
