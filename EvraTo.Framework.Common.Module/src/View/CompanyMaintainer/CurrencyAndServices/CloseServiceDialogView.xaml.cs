/*
 * WPF user control code-behind whose only job is building the element tree defined in markup when
 * the control is constructed.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices;


namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CurrencyAndServices
{
    /// <summary>
    /// Interaction logic for CloseServiceDialogView.xaml
    /// </summary>
    public partial class CloseServiceDialogView : UserControl
    {
        #region Constructor

        public CloseServiceDialogView()
        {
            // Sets no DataContext, so bindings in the markup use one that is inherited or assigned
            // later.
            InitializeComponent();
        }

        #endregion

    }
}
