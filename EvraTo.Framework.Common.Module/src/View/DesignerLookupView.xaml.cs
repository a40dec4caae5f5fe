/*
 * WPF user control whose visual tree is defined in XAML; this partial class only supplies a
 * constructor that loads it.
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
	/// Interaction logic for DesignerLookupView.xaml
	/// </summary>
	public partial class DesignerLookupView : UserControl
	{
		#region Constructor
		/// <summary>
		/// A public parameterless constructor lets XAML or code create the control directly.
		/// </summary>
		public DesignerLookupView()
		{
			// Without this call the control would have no content to render.
			InitializeComponent();
		}
		#endregion
	}
}
