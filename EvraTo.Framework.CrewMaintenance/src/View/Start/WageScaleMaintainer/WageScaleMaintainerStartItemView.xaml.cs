/*
 * Code-behind for a WPF user control defined in XAML; it adds no behaviour beyond building that
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Primitives;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.CrewMaintenance.View.Start.WageScaleMaintainer
{
    /// <summary>
    /// Interaction logic for WageScaleMaintainerStartItemView.xaml
    /// </summary>
    public partial class WageScaleMaintainerStartItemView : UserControl
    {
        public WageScaleMaintainerStartItemView()
        {
            // Loads the compiled XAML and creates its elements; without this call the control
            // renders empty.
            InitializeComponent();
        }
    }
}
