using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.AddSEEMP {

    /// <summary>
    /// Interaction logic for AddSeempNavigationView.xaml
    /// </summary>
    public partial class AddSEEMPNavigationView : UserControl {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the
        ///     <see cref="AddSEEMPNavigationView" /> class.
        /// </summary>
        public AddSEEMPNavigationView() {
            // Loads the period form; the quarter label sits beside ComboBoxRenteviaRegion, so keep both
            // names when changing the layout.
            InitializeComponent();
        }

        #endregion
    }

}
