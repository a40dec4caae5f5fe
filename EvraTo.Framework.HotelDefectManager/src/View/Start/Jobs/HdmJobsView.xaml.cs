namespace EvraTo.Framework.HotelDefectManager.View.Start.Jobs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HdmJobsView.xaml
    /// </summary>
    public partial class HdmJobsView : UserControl
    {
        #region Constructor -----------------------------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the HdmJobsView class.
        /// </summary>
        public HdmJobsView()
        {
            // Builds the ribbon, the search panel, the jobs grid and the details side panel. Named
            // controls such as the grid's context menu exist only after this call.
            this.InitializeComponent();
        }
        #endregion
    }
}
