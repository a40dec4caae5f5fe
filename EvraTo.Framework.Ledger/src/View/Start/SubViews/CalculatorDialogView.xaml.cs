/*
 * Holds a WPF user control that gets its whole layout from the matching XAML; construction is its
 * only code.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Ledger.ViewModel.Start;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for CalculatorDialogView.xaml
    /// </summary>
    public partial class CalculatorDialogView : UserControl
    {
        #region Constructor

        public CalculatorDialogView()
        {
            // Creates the elements declared in the markup; without this call the control renders
            // blank.
            InitializeComponent();
        }
        #endregion
    }
}
