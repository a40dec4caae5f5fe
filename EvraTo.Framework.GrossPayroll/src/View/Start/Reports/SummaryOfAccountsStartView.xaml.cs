/*
 * Creates a UserControl from its XAML markup and does nothing further in code.
 */
#region Namespace

using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using Unity;

using EvraTo.Framework.Common.Module;
using EvraTo.Framework.GrossPayroll.ViewModel; 

#endregion Namespace
namespace EvraTo.Framework.GrossPayroll.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for View.Start.SummaryOfAccountsStartView.xaml
    /// </summary>
    public partial class SummaryOfAccountsStartView : UserControl
    {
        #region Lifecycle

        public SummaryOfAccountsStartView()
        {
            // Builds the markup's element tree; bindings in it resolve against whatever
            // DataContext the control later receives, unless they name another source.
            InitializeComponent();
        }

        #endregion Lifecycle
    }
}
