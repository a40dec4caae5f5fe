/*
 * Code-behind for a WPF user control; its constructor only builds the element tree declared in the
 * matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for DuplicateSpareMappedComponentsTabView.xaml
    /// </summary>
    public partial class DuplicateSpareMappedComponentsTabView : UserControl
    {
        public DuplicateSpareMappedComponentsTabView()
        {
            InitializeComponent();
        }
    }
}
