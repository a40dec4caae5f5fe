/*
 * Code-behind for a WPF user control that builds its content from the matching XAML when
 * constructed.
 */
using System.Windows.Controls;
using System.Windows;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for ExoprtAllotmentsValidationsErrorDialogView.xaml
    /// </summary>
    public partial class ExoprtAllotmentsValidationsErrorDialogView : UserControl
    {
        public ExoprtAllotmentsValidationsErrorDialogView()
        {
            // Parses the markup and assigns the named fields, so those fields stay null until it
            // runs.
            InitializeComponent();
        }
    }
}
