/*
 * Code-behind for a WPF UserControl shown as a sub-tab, with no logic beyond loading its
 * markup-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.PlannedMaintenance.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for SparesSubTabView.xaml
    /// </summary>
    public partial class SparesSubTabView : UserControl
    {
        public SparesSubTabView()
        {
            // Builds the element tree declared in the markup, and nothing else runs on
            // construction.
            InitializeComponent();
        }
    }
}
