/*
 * Code-behind for a WPF user control; its constructor only builds the layout declared in the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.TableAndFieldMapping
{
    /// <summary>
    /// Interaction logic for MapColumnsView.xaml
    /// </summary>
    public partial class MapColumnsView : UserControl
    {
        public MapColumnsView()
        {
            InitializeComponent();
        }
    }
}
