/*
 * WPF user control code-behind that only instantiates the layout from its XAML, leaving display
 * and interaction to the markup.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource.Exceptions;


namespace EvraTo.Framework.Common.Module.View
{
	/// <summary>
	/// Interaction logic for ChartDetailAccountLookupView.xaml
	/// </summary>
	public partial class ChartDetailAccountLookupView : UserControl
	{
		#region Constructor
		public ChartDetailAccountLookupView()
		{
			// Must run before any element named in the XAML is accessed, since those fields are
			// set here.
			InitializeComponent();
		}
		#endregion
	}
}
