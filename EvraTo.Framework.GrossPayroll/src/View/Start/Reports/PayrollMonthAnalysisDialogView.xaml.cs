/*
 * Defines a UserControl shell whose content comes from XAML, so changes to what the control shows
 * belong in the markup.
 */
#region Namespace
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Unity;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.GrossPayroll.ViewModel;
using Telerik.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using EvraTo.Framework.Resource.Controls;
#endregion Namespace

namespace EvraTo.Framework.GrossPayroll.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for View.Start.PayrollMonthAnalysisDialogView.xaml
    /// </summary>
    public partial class PayrollMonthAnalysisDialogView : UserControl
    {
        #region Lifecycle

        /// <summary>
        /// Constructing the control runs no logic except loading its markup.
        /// </summary>
        public PayrollMonthAnalysisDialogView()
        {
            // Any code added here that uses named elements must follow this call, because those
            // fields are null until it runs.
            InitializeComponent();
        }

        #endregion Lifecycle
    }
}
