using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.TypeMaintainer
{
    /// <summary>
    /// Interaction logic for TypeStartItemView.xaml.
    /// </summary>
    public partial class TypeStartItemView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeStartItemView"/> class.
        /// </summary>
        public TypeStartItemView()
        {
            // Builds the tab control from XAML. The named VTabControl is null until this call
            // returns.
            this.InitializeComponent();
        }

    }
}
