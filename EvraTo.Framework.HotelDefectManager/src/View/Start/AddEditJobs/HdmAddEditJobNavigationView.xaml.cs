/*
 * Code-behind for a WPF user control whose only work is loading its matching XAML when an instance
 * is constructed.
 */
using System.Windows.Controls;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditJobs
{
    /// <summary>
    /// Interaction logic for HdmAddEditJobNavigationView.xaml
    /// </summary>
    public partial class HdmAddEditJobNavigationView : UserControl
    {
        public HdmAddEditJobNavigationView()
        {
            // Without this call the control shows no content and its named elements stay null.
            InitializeComponent();
        }
    }
}
