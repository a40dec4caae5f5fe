/*
 * WPF user control whose code-behind only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for PurchaseHistorySubTabView.xaml
    /// </summary>
    public partial class PurchaseHistorySubTabView : UserControl
    {
        public PurchaseHistorySubTabView()
        {
            // Named elements from the markup stay null until this call runs.
            InitializeComponent();
        }
    }
}
