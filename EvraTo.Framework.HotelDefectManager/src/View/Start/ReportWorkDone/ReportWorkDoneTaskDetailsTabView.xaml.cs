/*
 * Code-behind for the task details tab; it only loads its markup, and its base type is set by the
 * XAML root element.
 */
using System.Windows;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for ReportWorkDoneTaskDetailsTabView.xaml
    /// </summary>
    public partial class ReportWorkDoneTaskDetailsTabView
    {
        public ReportWorkDoneTaskDetailsTabView()
        {
            InitializeComponent();
        }
    }
}
