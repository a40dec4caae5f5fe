/*
 * Code-behind for a WPF user control that only loads its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for RetrieveSparesView.xaml
    /// </summary>
    public partial class RetrieveSparesView : UserControl
    {
        public RetrieveSparesView()
        {
            // Builds the declared controls; no other setup follows.
            InitializeComponent();
        }
    }
}
