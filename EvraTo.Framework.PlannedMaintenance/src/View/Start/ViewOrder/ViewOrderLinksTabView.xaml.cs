/*
 * User control built only from its XAML, with no logic in the code-behind.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for ViewOrderLinksTabView.xaml
    /// </summary>
    public partial class ViewOrderLinksTabView : UserControl
    {
        public ViewOrderLinksTabView()
        {
            // Loads the markup before the control is shown or any of its elements are touched.
            InitializeComponent();
        }
    }
}
