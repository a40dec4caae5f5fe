/*
 * Code-behind for a XAML view whose constructor only builds the markup, with no further logic
 * here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for MapSparesDailogView.xaml
    /// </summary>
    public partial class MapSparesDailogView
    {
        public MapSparesDailogView()
        {
            // Creates the controls declared in the matching XAML.
            InitializeComponent();
        }
    }
}
