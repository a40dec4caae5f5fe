using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.Component
{
    /// <summary>
    /// Interaction logic for RemoveComponentAcrossCabinDialogView.xaml
    /// </summary>
    public partial class RemoveComponentAcrossCabinDialogView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Constructor for is ran when started
        /// </summary>
        public RemoveComponentAcrossCabinDialogView()
        {
            // InitializeComponent builds the busy indicator, cabin selection grid and Save and
            // Cancel buttons from XAML.
            InitializeComponent();
        }
        #endregion

    }
}
