using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.DefectManager
{
	/// <summary>
	/// Interaction logic for DefectRequiredSparesView.xaml.
	/// </summary>
	public partial class DefectRequiredSparesView : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DefectRequiredSparesView"/> class.
		/// </summary>
		public DefectRequiredSparesView()
		{
			// Builds the header presenters, toolbar, grid host and buttons from the XAML.
			this.InitializeComponent();
		}
	}
}
