/*
 * Backs a WPF user control that just loads its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.HotelDefectManager.View.Start.RoundWorkOrder
{
    /// <summary>
    /// Interaction logic for HdmRoundsReportWorkDoneView.xaml
    /// </summary>
    public partial class HdmRoundsReportWorkDoneView : UserControl
    {
        public HdmRoundsReportWorkDoneView()
        {
            // Named elements declared in the markup are null until this runs.
            InitializeComponent();
        }
    }
}
