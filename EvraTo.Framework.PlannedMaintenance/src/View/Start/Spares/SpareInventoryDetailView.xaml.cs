/*
 * Code-behind for a WPF user control; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SpareInventoryDetailView.xaml
    /// </summary>
    public partial class SpareInventoryDetailView : UserControl
    {
        public SpareInventoryDetailView()
        {
            // Creates the controls declared in the markup.
            InitializeComponent();
        }
    }
}
