/*
 * Backs a WPF user control with XAML alone; the constructor loads the markup and adds no handlers
 * or state.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices;
using EvraTo.Framework.Common.Shared;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CurrencyAndServices
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonAddEditCommoditiesView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonAddEditCommoditiesView : UserControl
    {
        #region Constructor

        public CompanyMaintainerCommonAddEditCommoditiesView()
        {
            // Builds the control from its compiled XAML; without this call the control would show
            // nothing.
            InitializeComponent();
        }

        #endregion

    }
}
