/*
 * Code-behind for a WPF user control that does nothing beyond building its XAML-defined content in
 * the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace EvraTo.Framework.EnvironmentalManagement.View
{
    /// <summary>
    /// Interaction logic for BrowsePageStartItemView.xaml
    /// </summary>
    public partial class BrowsePageStartItemView : UserControl
    {
        public BrowsePageStartItemView()
        {
            InitializeComponent();
        }
    }
}
