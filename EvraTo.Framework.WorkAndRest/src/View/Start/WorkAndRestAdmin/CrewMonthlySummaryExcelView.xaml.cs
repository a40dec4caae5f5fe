/*
 * Code-behind for a XAML view whose constructor only loads the controls declared in markup.
 */
namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for CrewMonthlySummaryExcelView.xaml
    /// </summary>
    public partial class CrewMonthlySummaryExcelView
    {
        public CrewMonthlySummaryExcelView()
        {
            // Builds the markup's controls, so it must run before any of them are touched.
            InitializeComponent();
        }
    }
}
