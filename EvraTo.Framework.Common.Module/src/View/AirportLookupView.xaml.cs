/*
 * Code-behind for a WPF user control whose layout and behavior are declared in its XAML; the class
 * adds nothing beyond loading that markup.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Resource.Exceptions;
using EvraTo.Framework.Common.Module.ViewModel;


namespace EvraTo.Framework.Common.Module.View
{
	/// <summary>
	/// Interaction logic for AirportLookupView.xaml
	/// </summary>
	public partial class AirportLookupView : UserControl
	{
		#region Constructor
		public AirportLookupView()
		{
			// Builds the control's element tree from the XAML.
			InitializeComponent();
		}
		#endregion
	}

}
