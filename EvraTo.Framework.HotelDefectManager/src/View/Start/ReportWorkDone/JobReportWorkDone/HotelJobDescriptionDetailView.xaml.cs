/*
 * Code-behind for a WPF view whose whole layout sits in the paired XAML markup.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Interaction logic for HotelJobDescriptionDetailView.xaml
    /// </summary>
    public partial class HotelJobDescriptionDetailView
    {
        public HotelJobDescriptionDetailView()
        {
            // Builds the markup tree, so any code touching named elements must run after this
            // call.
            InitializeComponent();
        }
    }
}
