/*
 * Wraps XAML-defined content in a UserControl with no code-behind logic, so all layout and any
 * data binding live in the markup.
 */
#region Namespace
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Unity;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.GrossPayroll.ViewModel;

#endregion Namespace

namespace EvraTo.Framework.GrossPayroll.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for View.Start.MonthlyPayrollReportDilogView.xaml
    /// </summary>
    public partial class MonthlyPayrollReportDilogView : UserControl
    {
        #region Lifecycle

        /// <summary>
        /// A public parameterless constructor lets the control be created from XAML.
        /// </summary>
        public MonthlyPayrollReportDilogView()
        {
            // Without this call the control would have no content.
            InitializeComponent();
        }

        #endregion Lifecycle
    }
}
