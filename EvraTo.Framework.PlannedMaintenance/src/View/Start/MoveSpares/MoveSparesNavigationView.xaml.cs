/*
 * Code-behind for a WPF user control; its behaviour is defined in the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.MoveSpares
{
    public partial class MoveSparesNavigationView : UserControl
    {
        public MoveSparesNavigationView()
        {
            // Loads the markup and assigns the named element fields.
            InitializeComponent();
        }
    }
}
