using EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer;

namespace EvraTo.Framework.ProcurementTOM.View.RoleMaintainer
{
    /// <summary>
    /// Interaction logic for RoleMaintainerView.xaml.
    /// </summary>
    public partial class RoleMaintainerView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoleMaintainerView"/> class.
        /// </summary>
        public RoleMaintainerView()
        {
            // Builds the ribbon and the empty list-detail grid from XAML. Named elements stay null
            // until this call returns.
            this.InitializeComponent();
        }
    }
}
