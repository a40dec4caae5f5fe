/*
 * Builds a WPF user control entirely from its paired XAML markup; the code-behind holds no state
 * and adds no behavior.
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
    /// Interaction logic for View.Start.MonthlyCoverPageReportDilogView.xaml
    /// </summary>
    public partial class MonthlyCoverPageReportDilogView : UserControl
    {
        #region Lifecycle

        public MonthlyCoverPageReportDilogView()
        {
            // Loads the markup and creates its element tree; named elements exist only after this
            // call returns.
            InitializeComponent();
        }

        #endregion Lifecycle
    }
}
