namespace EvraTo.Framework.HotelDefectManager.View.Start.Jobs
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HdmJobSideDetailsView.xaml
    /// </summary>
    public partial class HdmJobSideDetailsView : UserControl
    {
        #region Constructor -------------------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the <see cref="HdmJobSideDetailsView"/> class.
        /// </summary>
        public HdmJobSideDetailsView()
        {
            // Loads the job detail layout. The HTML provider finds its rich text box through an
            // element-name binding, so both must keep the names set in the XAML.
            InitializeComponent();
        }
        #endregion
    }
}
