/*
 * Code-behind for a WPF user control whose content is declared entirely in its paired XAML; it
 * adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls.RichTextBoxUI.ColorPickers;
using System.Resources;
using ctrl = EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
	/// <summary>
	/// Interaction logic for JobDetailsWizardStepView.xaml
	/// </summary>
	public partial class JobDetailsWizardStepView : UserControl
	{
        #region Constructors

        public JobDetailsWizardStepView()
        {
            // Loads the XAML; named elements stay null until this call returns.
            this.InitializeComponent();
        }

        #endregion
    }
}
