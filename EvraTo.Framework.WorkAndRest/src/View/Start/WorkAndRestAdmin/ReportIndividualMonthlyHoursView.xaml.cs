/*
 * Code-behind for a WPF view; constructing it just loads the interface declared in its XAML
 * markup.
 */
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.WorkAndRest.ViewModel;
using EvraTo.Framework.Resource;
using CommonServiceLocator;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for ReportIndividualMonthlyHoursView.xaml
    /// </summary>
    public partial class ReportIndividualMonthlyHoursView
    {
        public ReportIndividualMonthlyHoursView()
        {
            // Named controls from the markup exist only after InitializeComponent returns, so new
            // setup code belongs below this call.
            InitializeComponent();
        }
    }
}
