/*
 * Code-behind for a WPF user control holding only a constructor; its layout and content come from
 * the paired XAML markup.
 */
using System.Windows.Controls;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using CefSharp;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
	/// <summary>
	/// Interaction logic for ReportEformWizardStepView.xaml
	/// </summary>
	public partial class ReportEformWizardStepView : UserControl
    {
        public ReportEformWizardStepView()
        {
            // Builds the elements the XAML declares.
            this.InitializeComponent();
        }
	}
}
