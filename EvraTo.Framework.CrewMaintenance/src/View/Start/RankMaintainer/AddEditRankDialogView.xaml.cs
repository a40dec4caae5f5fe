/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.CrewMaintenance.View.Start.RankMaintainer
{

    /// <summary>
    /// Interaction logic for AddEditRankDialogView.xaml
    /// </summary>
    public partial class AddEditRankDialogView : UserControl
    {

        public AddEditRankDialogView()
        {
            // Loads and connects the XAML markup, so this call must precede any use of named
            // elements.
            InitializeComponent();
        }
    }
}
