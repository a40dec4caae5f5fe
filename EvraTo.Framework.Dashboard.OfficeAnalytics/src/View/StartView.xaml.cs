namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View;

/// <summary>
/// Interaction logic for StartView.
/// </summary>
/// <seealso cref="System.Windows.Controls.UserControl" />
public partial class StartView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StartView" /> class.
    /// </summary>
    public StartView()
    {
        // Creates the ribbon groups, overview and tiles; each tile's ContentPresenter stays empty
        // until content is set.
        this.InitializeComponent();
    }
}
