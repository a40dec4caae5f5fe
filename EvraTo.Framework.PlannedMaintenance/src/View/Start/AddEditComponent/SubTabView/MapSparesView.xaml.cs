/*
 * Code-behind that only loads the XAML for this view and defines no logic here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for MapSparesView.xaml
    /// </summary>
    public partial class MapSparesView
    {
        public MapSparesView()
        {
            // Builds the elements declared in the matching XAML.
            InitializeComponent();
        }
    }
}
