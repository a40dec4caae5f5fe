/*
 * Code-behind for a WPF user control; its only logic is the constructor call to
 * InitializeComponent, so appearance and layout come from the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Resource.Behaviors;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View
{
    /// <summary>
    /// Interaction logic for BrowsePageStartView.xaml
    /// </summary>
    public partial class BrowsePageStartView : UserControl
    {
        public BrowsePageStartView()
        {
            InitializeComponent();
        }
    }
}
