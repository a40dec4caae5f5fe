using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PlannedFor
{
    /// <summary>
    /// Interaction logic for PlannedForView.xaml
    /// </summary>
    public partial class PlannedForView : UserControl
    {
        #region "--- CONSTRUCTORS ---"
        
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <remarks></remarks>
        public PlannedForView()
        {
            // The fields generated for the named elements, such as DatePickerPlannedForDate and
            // TextBoxRequestedComments, are null until InitializeComponent loads
            // PlannedForView.xaml, so no member may use them earlier.
            InitializeComponent();
        }
        
        #endregion
    }
}
