namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View;

/// <summary>
/// Interaction logic for PMSTechnicalDryDockView.
/// </summary>
public partial class PMSTechnicalDryDockView
{
    /// <summary>
    /// Initialises a new instance of the <see cref="PMSTechnicalDryDockView"/> class.
    /// </summary>
    public PMSTechnicalDryDockView()
    {
        // Loads the XAML so the grid and its seven named columns exist before any code touches
        // them.
        InitializeComponent();
    }
}
