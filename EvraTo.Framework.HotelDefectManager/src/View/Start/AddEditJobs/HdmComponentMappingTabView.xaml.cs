/*
 * Code-behind for a WPF user control: the constructor loads the markup-defined layout, and nothing
 * else runs in this class.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditJobs
{
    /// <summary>
    /// Interaction logic for HdmComponentMappingTabView.xaml
    /// </summary>
    public partial class HdmComponentMappingTabView : UserControl
    {
        public HdmComponentMappingTabView()
        {
            // Loading the XAML here is what gives the control its elements.
            InitializeComponent();
        }
    }
}
