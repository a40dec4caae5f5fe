#region Using Directives
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

#endregion

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
	/// <summary>
	/// Interaction logic for CommonAccountsTabView.xaml
	/// </summary>
	public partial class CommonAccountsTabView
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public CommonAccountsTabView()
		{
			// Creates RadTabControlPersonal from the XAML; the tab control and its grid are null
			// before this call.
			InitializeComponent();
		}
		#endregion
	}
}
