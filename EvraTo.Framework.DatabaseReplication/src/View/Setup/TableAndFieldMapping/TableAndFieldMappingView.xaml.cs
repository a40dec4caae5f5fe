/*
 * Code-behind for a WPF user control with no logic of its own beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.TableAndFieldMapping
{
    /// <summary>
    /// Interaction logic for TableAndFieldMappingView.xaml
    /// </summary>
    public partial class TableAndFieldMappingView : UserControl
    {
        public TableAndFieldMappingView()
        {
            InitializeComponent();
        }
    }
}
