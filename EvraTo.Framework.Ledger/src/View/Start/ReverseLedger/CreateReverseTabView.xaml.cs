/*
 * Code-behind for a WPF user control whose content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.ReverseLedger
{
    /// <summary>
    /// Interaction logic for CreateReverseTabView.xaml
    /// </summary>
    public partial class CreateReverseTabView : UserControl
    {
        public CreateReverseTabView()
        {
            // Builds the control from its XAML, so named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
