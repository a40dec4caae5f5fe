using EvraTo.Framework.ProcurementTOM.ViewModel.TypeMaintainer;

namespace EvraTo.Framework.ProcurementTOM.View.TypeMaintainer
{
    /// <summary>
    /// Interaction logic for TypeMaintainerView.xaml.
    /// </summary>
    public partial class TypeMaintainerView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeMaintainerView"/> class.
        /// </summary>
        public TypeMaintainerView()
        {
            // Builds the ribbon, list and detail area from XAML. Named elements stay null until
            // this returns.
            this.InitializeComponent();
        }
    }
}
