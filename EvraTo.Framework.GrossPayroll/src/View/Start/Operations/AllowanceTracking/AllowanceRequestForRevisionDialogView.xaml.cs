/*
 * WPF code-behind for a UserControl that does nothing but load its paired XAML markup, which
 * defines its layout and bindings.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Operations.AllowanceTracking
{
    /// <summary>
    /// Interaction logic for AllowanceRequestForRevisionDialogView.xaml
    /// </summary>
    public partial class AllowanceRequestForRevisionDialogView : UserControl
    {
        #region Constructor
        public AllowanceRequestForRevisionDialogView()
        {
            // The generated InitializeComponent builds the XAML element tree, so named elements
            // are usable only after it returns.
            InitializeComponent();
        }
        #endregion
    }
}
