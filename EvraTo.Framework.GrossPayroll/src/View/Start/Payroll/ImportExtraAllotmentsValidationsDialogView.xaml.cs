/*
 * Code-behind for a WPF user control, where all visible content and bindings are declared in the
 * paired XAML and loaded at construction.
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
    /// Interaction logic for ImportExtraAllotmentsValidationsDialogView.xaml
    /// </summary>
    public partial class ImportExtraAllotmentsValidationsDialogView : UserControl
    {
        public ImportExtraAllotmentsValidationsDialogView()
        {
            // The build generates this method from the XAML; it parses the markup and connects the
            // named fields.
            InitializeComponent();
        }



    }
}
