/*
 * Partial WPF user control class whose only code builds the interface declared in its companion
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Utility;
using Spire.Xls;
using System.Windows.Media.Animation;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for ImportDuplicateBulkAdjustmentDialogView.xaml
    /// </summary>
    public partial class ImportDuplicateBulkAdjustmentDialogView : UserControl
    {
        /// <summary>
        /// The constructor sets no DataContext, so any bound data must come from the markup or from
        /// the code that creates the control.
        /// </summary>
        public ImportDuplicateBulkAdjustmentDialogView()
        {
            InitializeComponent();
        }
    }
}
