/*
 * Code-behind for a WPF user control whose content is declared entirely in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.RankMaintainer
{
    /// <summary>
    /// Interaction logic for RankMaintainerStartItemsView.xaml
    /// </summary>
    public partial class RankMaintainerStartItemsView : UserControl
    {
        public RankMaintainerStartItemsView()
        {
            // Creates the XAML-declared elements; code touching named elements must run after this
            // call.
            InitializeComponent();
        }
    }
}
