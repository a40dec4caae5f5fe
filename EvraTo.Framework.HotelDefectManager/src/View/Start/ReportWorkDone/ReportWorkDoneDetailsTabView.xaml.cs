/*
 * Code-behind for the details tab view, holding nothing beyond construction; the base type is set
 * by the XAML root, since this part names none.
 */
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone;



namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for ReportWorkDoneDetailsTabView.xaml
    /// </summary>
    public partial class ReportWorkDoneDetailsTabView
    {
        public ReportWorkDoneDetailsTabView()
        {
            // Loads the paired markup into this instance.
            InitializeComponent();
        }
    }
}
