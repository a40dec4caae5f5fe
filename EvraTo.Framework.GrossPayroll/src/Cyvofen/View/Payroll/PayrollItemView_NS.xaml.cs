/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Module;
using System.Windows.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.ShipSure.DAL;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.View.Payroll
{
	public partial class PayrollItemView_NS : UserControl
	{
		#region Constructor
		public PayrollItemView_NS()
		{
			// InitializeComponent builds the elements declared in the matching XAML, so named
			// elements cannot be used until it has run.
			InitializeComponent();
		}
		#endregion
	}
}
