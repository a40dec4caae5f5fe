/*
 * Partial class completing a WPF user control declared in XAML; its one member, the constructor,
 * turns that markup into live elements when the control is created.
 */
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using EvraTo.DataServices.Shared;
using Exceptions = EvraTo.Framework.Resource.Exceptions.Exceptions;
using EvraTo.Framework.Resource.Resources;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.Utility;

namespace EvraTo.Framework.Common.Module.View
{
	/// <summary>
	/// Interaction logic for InspectionRefNoLookupView.xaml
	/// </summary>
	public partial class InspectionRefNoLookupView : UserControl
	{
		#region Constructor
		public InspectionRefNoLookupView()
		{
			// Runs once per instance; it reads the component's markup and assigns the fields for
			// named elements.
			InitializeComponent();
		}
		#endregion
	}
}
