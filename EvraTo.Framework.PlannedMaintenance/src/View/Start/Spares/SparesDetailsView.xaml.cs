/*
 * WPF user control whose constructor only loads the accompanying XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesDetailsView.xaml
    /// </summary>
    public partial class SparesDetailsView : UserControl
    {
        public SparesDetailsView()
        {
            // Loads the compiled markup and wires up its named elements.
            InitializeComponent();
        }
    }
}
