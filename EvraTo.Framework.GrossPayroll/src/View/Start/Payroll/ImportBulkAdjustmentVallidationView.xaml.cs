/*
 * Code-behind for a WPF user control whose layout and bindings come wholly from the matching XAML
 * file.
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
    /// Interaction logic for ImportBulkAdjustmentVallidationView.xaml
    /// </summary>
    public partial class ImportBulkAdjustmentVallidationView : UserControl
    {
        /// <summary>
        /// The public parameterless constructor lets XAML markup create this control.
        /// </summary>
        public ImportBulkAdjustmentVallidationView()
        {
            // This call must run before any named child element is read.
            InitializeComponent();
        }



    }
}
