/*
 * Constructs a WPF user control whose content comes entirely from its XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices;


namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.CurrencyAndServices
{
    /// <summary>
    /// Interaction logic for InvEmailCompanyView.xaml
    /// </summary>
    public partial class InvEmailCompanyView : UserControl
    {
        #region Constructor

        public InvEmailCompanyView()
        {
            // This generated method creates the markup's elements and connects them to this
            // instance.
            InitializeComponent();
        }

        #endregion

    }
}
