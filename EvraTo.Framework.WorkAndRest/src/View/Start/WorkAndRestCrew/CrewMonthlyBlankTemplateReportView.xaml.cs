/*
 * Code-behind for a WPF user control that does nothing beyond loading the content declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestCrew
{
    /// <summary>
    /// Interaction logic for CrewMonthlyBlankTemplateReportView.xaml
    /// </summary>
    public partial class CrewMonthlyBlankTemplateReportView : UserControl
    {
        public CrewMonthlyBlankTemplateReportView()
        {
            // Creates the child elements described in the matching XAML; without it the control
            // shows nothing.
            InitializeComponent();
        }
    }
}
