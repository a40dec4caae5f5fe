namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View;

/// <summary>
/// Interaction logic for PMSTechAndInspOverdueDefectsView.
/// </summary>
public partial class PMSTechAndInspOverdueDefectsView
{
    /// <summary>
    /// Initialises a new instance of the <see cref="PMSTechAndInspOverdueDefectsView"/> class.
    /// </summary>
    public PMSTechAndInspOverdueDefectsView()
    {
        // Builds the grid and its eleven named columns from the XAML; those fields stay null until
        // this runs.
        InitializeComponent();
    }
}
