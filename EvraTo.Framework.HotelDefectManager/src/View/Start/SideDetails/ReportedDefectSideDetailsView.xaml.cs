/*
 * Backs a WPF user control; the constructor loads its XAML markup and does nothing more.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.HotelDefectManager.View.Start.SideDetails
{
    /// <summary>
    /// Interaction logic for ReportedDefectSideDetailsView.xaml
    /// </summary>
    public partial class ReportedDefectSideDetailsView : UserControl
    {
        public ReportedDefectSideDetailsView()
        {
            // Without this call the control would show nothing.
            InitializeComponent();
        }
    }
}
