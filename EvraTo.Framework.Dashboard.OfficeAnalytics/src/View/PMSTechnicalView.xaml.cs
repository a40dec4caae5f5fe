namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View;

/// <summary>
/// Interaction logic for PMSTechnicalView.
/// </summary>
public partial class PMSTechnicalView
{
    /// <summary>
    /// Initialises a new instance of the <see cref="PMSTechnicalView"/> class.
    /// </summary>
    public PMSTechnicalView()
    {
        // Creates the grid and its six columns from the XAML; named fields are null before this
        // call.
        InitializeComponent();
    }
}
