namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View;

/// <summary>
/// Interaction logic for SeafarerDeclarationComplianceDetailsView.
/// </summary>
public partial class SeafarerDeclarationComplianceDetailsView
{
    /// <summary>
    /// Initialises a new instance of the <see cref="SeafarerDeclarationComplianceDetailsView"/> class.
    /// </summary>
    public SeafarerDeclarationComplianceDetailsView()
    {
        // Builds the compliance grid and its eleven named columns from the XAML; their fields are
        // null until this runs.
        InitializeComponent();
    }
}
