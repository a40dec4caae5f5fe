/*
 * Code-behind for the dashboard start control, which only loads its XAML markup when it is
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Dashboard.EntityP2P.View
{
    /// <summary>
    /// Interaction logic for EntityP2PDashboardStartView.xaml
    /// </summary>
    public partial class EntityP2PDashboardStartView : UserControl
    {
        public EntityP2PDashboardStartView()
        {
            InitializeComponent();
        }
    }
}
