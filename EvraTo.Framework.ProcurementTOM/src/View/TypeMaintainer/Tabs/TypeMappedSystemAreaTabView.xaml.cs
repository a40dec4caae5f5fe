using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.TypeMaintainer.Tabs
{
    /// <summary>
    /// Interaction logic for TypeMappedSystemAreaTabView.xaml.
    /// </summary>
    public partial class TypeMappedSystemAreaTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TypeMappedSystemAreaTabView"/> class.
        /// </summary>
        public TypeMappedSystemAreaTabView()
        {
            // Builds the toolbar and the system area grid from XAML. Named columns and menus stay
            // null until this returns.
            this.InitializeComponent();
        }
    }
}
