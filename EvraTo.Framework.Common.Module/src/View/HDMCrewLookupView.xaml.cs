/*
 * Code-behind for a WPF user control; the class contributes only the constructor, and its content
 * lives in the XAML.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Resource.Exceptions;


namespace EvraTo.Framework.Common.Module.View
{
	/// <summary>
	/// Interaction logic for HDMCrewLookupView.xaml
	/// </summary>
	public partial class HDMCrewLookupView : UserControl
	{
		#region Constructor
		public HDMCrewLookupView()
		{
			// Builds the XAML-declared content.
			InitializeComponent();
		}
		#endregion
	}
}
