/*
 * Code-behind for a XAML-defined view; its constructor only loads the markup.
 */
#region Using Directives
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

#endregion
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
    /// <summary>
    /// Interaction logic for CommonBankDetailsView.xaml
    /// </summary>
    public partial class CommonBankDetailsView
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CommonBankDetailsView()
        {
            // Named elements declared in the XAML stay null until this call builds them.
            InitializeComponent();
        }
        #endregion
	}
}
