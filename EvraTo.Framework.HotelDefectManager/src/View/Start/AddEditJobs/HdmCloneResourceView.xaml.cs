/*
 * Code-behind for a WPF user control that adds no logic of its own; building an instance just
 * builds its content from the paired XAML markup.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditJobs
{
    /// <summary>
    /// Interaction logic for HdmCloneResourceView.xaml
    /// </summary>
    public partial class HdmCloneResourceView : UserControl
    {
        public HdmCloneResourceView()
        {
            InitializeComponent();
        }
    }
}
