/*
 * Loads a WPF user control's content from its XAML definition and adds no logic of its own.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices;


namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CurrencyAndServices
{
    /// <summary>
    /// Interaction logic for CancelServiceDialogView.xaml
    /// </summary>
    public partial class CancelServiceDialogView : UserControl
    {
        #region Constructor

        public CancelServiceDialogView()
        {
            // InitializeComponent is generated from the XAML and builds the element tree; named
            // elements are null until it runs.
            InitializeComponent();
        }

        #endregion

    }
}
