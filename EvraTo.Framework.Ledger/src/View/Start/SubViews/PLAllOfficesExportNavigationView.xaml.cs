/*
 * WPF user-control code-behind with no logic of its own; the view is defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for PLAllOfficesExportNavigationView.xaml.
    /// </summary>
    public partial class PLAllOfficesExportNavigationView : UserControl
    {
        public PLAllOfficesExportNavigationView()
        {
            // Loads that XAML; without this call the control has no content.
            this.InitializeComponent();
        }
    }
}
