/*
 * Code-behind for a WPF user control that constructs its interface from the XAML file sharing its
 * name.
 */
using System.Windows.Controls;
using System.Windows;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for ExportBulkAdjustmentFileDialogView.xaml
    /// </summary>
    public partial class ExportBulkAdjustmentFileDialogView : UserControl
    {
        public ExportBulkAdjustmentFileDialogView()
        {
            // Loads and connects the markup; code placed before this call sees no child elements
            // yet.
            InitializeComponent();
        }
    }
}
