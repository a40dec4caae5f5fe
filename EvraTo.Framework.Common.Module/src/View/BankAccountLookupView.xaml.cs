/*
 * Partial class that pairs with its XAML file to form a WPF user control; the constructor's single
 * call is the whole of its code-behind.
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.Utility;
using Exceptions = EvraTo.Framework.Resource.Exceptions.Exceptions;

namespace EvraTo.Framework.Common.Module.View
{
	/// <summary>
	/// Interaction logic for BankAccountLookupView.xaml
	/// </summary>
	public partial class BankAccountLookupView : UserControl
	{

		#region Constructor
		public BankAccountLookupView()
		{
			// Creates the elements declared in the XAML.
			this.InitializeComponent();
		}
		#endregion

}
}
