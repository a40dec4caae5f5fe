/*
 * WPF user control whose code-behind only loads its XAML layout; any data or behaviour must come
 * from markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// Interaction logic for CrewIndividualMonthlyHoursReportView.xaml
    /// </summary>
    public partial class CrewIndividualMonthlyHoursReportView : UserControl
    {
        public CrewIndividualMonthlyHoursReportView()
        {
            // Parses the control's XAML and attaches its elements; it must run before anything
            // touches them.
            InitializeComponent();
        }
    }
}
