namespace EvraTo.Framework.Common.Module.View
{
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for ResetTemporaryPinNavigationView.xaml
	/// </summary>
	public partial class ResetTemporaryPinNavigationView : UserControl
	{
	}
}
