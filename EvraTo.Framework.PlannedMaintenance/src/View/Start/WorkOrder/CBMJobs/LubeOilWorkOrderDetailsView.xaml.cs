/*
 * Code-behind for a user control holding two rich text boxes for office and vessel job
 * descriptions. The constructor limits document format providers to HTML, builds the XAML, then
 * gives each box its own UI layers builder and turns off spell checking.
 */
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs;

public partial class LubeOilWorkOrderDetailsView : UserControl
{
	public LubeOilWorkOrderDetailsView()
	{
		// These static settings run before InitializeComponent so the XAML-created boxes see only
		// the HTML provider, and they apply beyond this control.
		DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
		DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
		InitializeComponent();
		if (RichTextBoxOfficeJobDescription != null)
		{
			RichTextBoxOfficeJobDescription.UILayersBuilder = new UILayersBuilder();
			RichTextBoxOfficeJobDescription.IsSpellCheckingEnabled = false;
		}
		if (RichTextBoxVesselJobDescription != null)
		{
			RichTextBoxVesselJobDescription.UILayersBuilder = new UILayersBuilder();
			RichTextBoxVesselJobDescription.IsSpellCheckingEnabled = false;
		}
	}
}
