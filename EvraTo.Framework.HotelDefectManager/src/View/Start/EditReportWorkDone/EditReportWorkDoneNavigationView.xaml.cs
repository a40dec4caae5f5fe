/*
 * Code-behind for a WPF user control; its constructor loads the paired XAML markup and does
 * nothing else.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.EditReportWorkDone
{
    /// <summary>
    /// Interaction logic for EditReportWorkDoneNavigationView.xaml
    /// </summary>
    public partial class EditReportWorkDoneNavigationView : UserControl
    {
        public EditReportWorkDoneNavigationView()
        {
            // Creates this instance's elements from the markup.
            InitializeComponent();
        }
    }
}
