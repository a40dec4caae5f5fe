/*
 * Code-behind for a WPF user control; its constructor just loads the layout declared in the paired
 * XAML markup.
 */
#region Namespace

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectSummaryWizardStepView.xaml
    /// </summary>
    public partial class DefectSummaryWizardStepView : UserControl
    {
        #region Constructor
        public DefectSummaryWizardStepView()
        {
           // Builds the element tree from the XAML; named elements stay null until this call
           // returns.
           InitializeComponent();
        }
        #endregion
    }
}
