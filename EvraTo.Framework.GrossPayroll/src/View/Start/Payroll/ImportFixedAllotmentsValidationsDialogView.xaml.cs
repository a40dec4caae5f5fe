/*
 * WPF user control code-behind that does nothing beyond loading the interface described in its
 * matching XAML.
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
    /// Interaction logic for ImportFixedAllotmentsValidationsDialogView.xaml
    /// </summary>
    public partial class ImportFixedAllotmentsValidationsDialogView : UserControl
    {
        /// <summary>
        /// The constructor is parameterless, as XAML instantiation requires, and assigns no view
        /// model here.
        /// </summary>
        public ImportFixedAllotmentsValidationsDialogView()
        {
            // Creates the child elements defined in the markup.
            InitializeComponent();
        }



    }
}
