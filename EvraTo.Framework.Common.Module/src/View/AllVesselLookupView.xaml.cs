/*
 * Code-behind for a WPF user control defined in XAML; all of its content comes from the markup,
 * and the class itself holds no state or handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Reflection;
using System.Windows.Threading;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

using EvraTo.DataServices.Shared;
using Exceptions = EvraTo.Framework.Resource.Exceptions.Exceptions;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.Common.Module.View
{
	/// <summary>
	/// Interaction logic for AllVesselLookupView.xaml
	/// </summary>
	public partial class AllVesselLookupView : UserControl
	{
		#region Constructor
		public AllVesselLookupView()
		{
			// Loads the markup; elements named in the XAML exist only after this call.
			this.InitializeComponent();
		}		
		#endregion
	}
}
