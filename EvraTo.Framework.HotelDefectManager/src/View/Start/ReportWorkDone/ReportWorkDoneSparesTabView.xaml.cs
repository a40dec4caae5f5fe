/*
 * Code-behind for the spares tab view, kept to construction only; its base type comes from the
 * XAML root element, as this part declares none.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for ReportWorkDoneSparesTabView.xaml
    /// </summary>
    public partial class ReportWorkDoneSparesTabView
    {
        public ReportWorkDoneSparesTabView()
        {
            InitializeComponent();
        }
    }
}
