/*
 * Code-behind for a WPF user control that only builds the visual tree declared in its paired XAML
 * and adds no logic of its own.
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
    /// Interaction logic for ImportAllotmentsValidationsErrorDialogView.xaml
    /// </summary>
    public partial class ImportAllotmentsValidationsErrorDialogView : UserControl
    {
        public ImportAllotmentsValidationsErrorDialogView()
        {
            // Loads the XAML-generated content, and named elements stay null until this call
            // returns, so code that reads them must run after it.
            InitializeComponent();
        }
    }
}
