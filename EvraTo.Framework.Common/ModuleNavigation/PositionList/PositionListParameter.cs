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
        public object Filter { get; set; }
    }
}
