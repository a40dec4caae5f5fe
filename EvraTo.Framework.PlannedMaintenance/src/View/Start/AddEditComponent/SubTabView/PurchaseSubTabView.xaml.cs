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
    /// Interaction logic for PurchaseSubTabView.xaml
    /// </summary>
    public partial class PurchaseSubTabView : UserControl
    {
        public PurchaseSubTabView()
        {
            // Loads the compiled markup and connects its named elements to this instance.
            InitializeComponent();
        }
	}
}
