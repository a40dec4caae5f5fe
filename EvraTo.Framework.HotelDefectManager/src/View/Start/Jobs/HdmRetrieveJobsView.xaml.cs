/*
 * Code-behind for a WPF user control that only loads its XAML layout in the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.Jobs
{
    /// <summary>
    /// Interaction logic for HdmRetrieveJobsView.xaml
    /// </summary>
    public partial class HdmRetrieveJobsView : UserControl
    {
        public HdmRetrieveJobsView()
        {
            InitializeComponent();
        }
    }
}
