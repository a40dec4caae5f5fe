namespace EvraTo.Framework.PlannedMaintenance.Localization.Resources.Views
{
    /// <summary>
    /// Titles of the planned maintenance views.
    /// </summary>
    public static class PlannedMaintenance
    {
        /// <summary>
        /// Title of the work basket view.
        /// </summary>
        public static string WorkBasket_View_Title => "Work Basket";

        /// <summary>
        /// Subtitle of the work basket view.
        /// </summary>
        public static string WorkBasket_View_SubTitle => "Work Basket";
    }
}
