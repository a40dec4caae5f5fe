/*
 * Code-behind for a WPF user control whose only behaviour is building its markup-defined content
 * on construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for ExtraCrewSummaryStartView.xaml
    /// </summary>
    public partial class ExtraCrewSummaryStartView : UserControl
    {
        public ExtraCrewSummaryStartView()
        {
            // This creates the named child elements, so it must run before any code touches them.
            InitializeComponent();
        }
    }

}
