/*
 * Code-behind for the office tile control; its constructor only loads the layout from the matching
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View
{
    /// <summary>
    /// Interaction logic for OfficeTileView.xaml
    /// </summary>
    public partial class OfficeTileView : UserControl
    {
        public OfficeTileView()
        {
               InitializeComponent();
        }
    }
}
