using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder;

/// <summary>
/// Interaction logic for VesselViewOrderDetailsView.xaml
/// </summary>
public partial class VesselViewOrderDetailsView : UserControl
{
    public VesselViewOrderDetailsView()
	{
		this.InitializeComponent();
	}

	/// <summary>
	/// Method to activate/deactivate context menu item depending on the text selection
	/// </summary>
	/// <param name="sender">The object</param>
	private void TextBoxOrderNumberOpened(object sender, RoutedEventArgs args)
	{
		// The copy item is enabled only while some text is selected, so Copy never runs on an
		// empty selection.
		if (this.TextBoxOrderNumber.SelectedText == "")
			this.OrderNumberItemCopy.IsEnabled = false;
		else
			this.OrderNumberItemCopy.IsEnabled = true;
	}

	/// <summary>
	/// Method to activate/deactivate context menu item depending on the text selection
	/// </summary>
	/// <param name="sender">The object</param>
	private void TextBoxOrderTitleOpened(object sender, RoutedEventArgs args)
	{
		// Same rule as the order number menu, applied to the title box and its own copy item.
		if (this.TextBoxOrderTitle.SelectedText == "")
			this.OrderTitleItemCopy.IsEnabled = false;
		else
			this.OrderTitleItemCopy.IsEnabled = true;
	}

	/// <summary>
	/// Method to copy the order number when clicking
	/// </summary>
	/// <param name="sender">The object</param>
	private void ClickCopyNumber(object sender, RoutedEventArgs args)
	{
		// Copies only the current selection to the clipboard, not the whole order number.
		this.TextBoxOrderNumber.Copy();
	}

	/// <summary>
	/// Method to copy the order title when clicking
	/// </summary>
	/// <param name="sender">The object</param>
	private void ClickCopyTitle(object sender, RoutedEventArgs args)
	{
		// Copies only the selected part of the title.
		this.TextBoxOrderTitle.Copy();
	}
}
