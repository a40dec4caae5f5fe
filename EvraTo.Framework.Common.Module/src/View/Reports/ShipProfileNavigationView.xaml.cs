/*
 * Code-behind for a WPF user control whose content is declared entirely in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Reports
{
    /// <summary>
    ///     Interaction logic for ShipProfileNavigationView.xaml
    /// </summary>
    public partial class ShipProfileNavigationView : UserControl
    {
        public ShipProfileNavigationView()
        {
            // This creates the elements declared in the markup; code touching them must run
            // afterwards.
            this.InitializeComponent();
        }
    }
}
