namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Controls.Dashboard.Transition
{
    /// <summary>
    /// <see cref="TileTransitionType"/> indicates <see cref="MarineVesselStatusUserControl" />
    /// physical transition (does not take care of actual concrete resizing).
    /// </summary>
    public enum TileTransitionType
    {
        /// <summary>
        /// The maximize
        /// </summary>
        Maximize = 0,

        /// <summary>
        /// The minimize
        /// </summary>
        Minimize
    }

    /// <summary>
    /// TopTile is expandable tile and it has this two states and this enumeration represents them.
    /// </summary>
    public enum TopTransitionType
    {
        /// <summary>
        /// The expand
        /// </summary>
        Expand = 0,

        /// <summary>
        /// The collapse
        /// </summary>
        Collapse = 1
    }
}
