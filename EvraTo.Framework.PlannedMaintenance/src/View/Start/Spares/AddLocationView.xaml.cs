/*
 * Code-behind for a WPF user control whose constructor only loads its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for AddLocationView.xaml
    /// </summary>
    public partial class AddLocationView : UserControl
    {
        public AddLocationView()
        {
            // Builds the controls declared in the markup.
            InitializeComponent();
        }
    }
}
