/*
 * Creates a WPF user control from its XAML definition, with no code-side logic, fields or event
 * wiring.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Details;
using EvraTo.Framework.Common.Shared;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Details
{
    /// <summary>
    /// Interaction logic for CompanyMaintainerCommonDetailsView.xaml
    /// </summary>
    public partial class CompanyMaintainerCommonDetailsView : UserControl
    {
        #region Constructor

        public CompanyMaintainerCommonDetailsView()
        {
            // Loads the markup; data reaches the control only through a DataContext that is
            // inherited or assigned.
            InitializeComponent();
        }

        #endregion

    }
}
