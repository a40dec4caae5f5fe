/*
 * Code-behind for a WPF UserControl sub-tab whose constructor only loads its markup-defined
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for StoreSubTabView.xaml
    /// </summary>
    public partial class StoreSubTabView : UserControl
    {
        public StoreSubTabView()
        {
            InitializeComponent();
        }
    }
}
