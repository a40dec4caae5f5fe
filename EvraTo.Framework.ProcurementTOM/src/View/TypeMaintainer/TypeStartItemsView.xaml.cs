using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.TypeMaintainer
{
    /// <summary>
    /// Interaction logic for TypeStartItemsView.xaml.
    /// </summary>
    public partial class TypeStartItemsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeStartItemsView"/> class.
        /// </summary>
        public TypeStartItemsView()
        {
            // Builds the search box, status filter and type list from XAML. Named elements are
            // null before this call.
            this.InitializeComponent();
        }
    }
}
