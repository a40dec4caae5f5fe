/*
 * A WPF user control whose constructor loads its XAML markup; no state, event handlers or other
 * members are defined in this code-behind.
 */
using System.Windows;
using System.Windows.Controls;



namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for ReportWorkDoneNavigationView.xaml
    /// </summary>
    public partial class ReportWorkDoneNavigationView: UserControl
    {
        public ReportWorkDoneNavigationView()
        {
            InitializeComponent();
        }
      
    }
}
