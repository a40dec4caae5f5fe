using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP.AddSEEMP {
    /// <summary>   
    /// Interaction logic for AddApproveSEEMPNavigationView.xaml  
    /// </summary>
    public partial class AddApproveSEEMPNavigationView : UserControl {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AddApproveSEEMPNavigationView" /> class.
        /// </summary>
        public AddApproveSEEMPNavigationView() {
            // InitializeComponent loads the XAML and assigns the named elements, such as
            // ButtonSave and VListBoxSECAList, so they are null before this call.
            InitializeComponent();
        }
        #endregion  
    }
}
