/*
 * Supplies the code-behind for a UserControl whose appearance comes wholly from XAML; the class
 * keeps no fields and handles no events itself.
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
    /// Interaction logic for View.Start.PayItemSummaryDialogView.xaml
    /// </summary>
    public partial class PayItemSummaryDialogView : UserControl
    {
        #region Lifecycle

        public PayItemSummaryDialogView()
        {
            // Parses the associated markup and attaches the resulting visual tree to this instance
            // before the constructor finishes.
            InitializeComponent();
        }

        #endregion Lifecycle
    }
}
