namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View;

/// <summary>
/// Interaction logic for PortStateControlDetentionView.
/// </summary>
public partial class PortStateControlDetentionView
{
    /// <summary>
    /// Initialises a new instance of the <see cref="PortStateControlDetentionView"/> class.
    /// </summary>
    public PortStateControlDetentionView()
    {
        // Loads the grid and its seven named columns from the XAML; access them only after this
        // call.
        InitializeComponent();
    }
}
