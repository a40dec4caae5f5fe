/*
 * Code-behind for a WPF user control built from its XAML; it declares no fields, events or methods
 * besides the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Exceptions = EvraTo.Framework.Resource.Exceptions.Exceptions;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Module.ViewModel;


using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.View
{
	/// <summary>
	/// Interaction logic for ComponentLookupView.xaml
	/// </summary>
	public partial class ComponentLookupView : UserControl
	{
		#region Constructor
		/// <summary>
		/// Parameterless, so the control can be created from XAML markup elsewhere.
		/// </summary>
		public ComponentLookupView()
		{
			// Loads and connects the declared elements.
			InitializeComponent();
		}
		#endregion
	}
}
