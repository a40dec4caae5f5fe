namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.Details
{
  using System.Windows;
  using System.Windows.Controls;

  /// <summary>
  ///  Interaction logic for NewComplianceDetailsView
  /// </summary>
  public partial class NewComplianceTemplateMaintainerDetailsView : UserControl
  {
    /// <summary>
    ///  Constructor
    /// </summary>
    public NewComplianceTemplateMaintainerDetailsView()
    {
      // InitializeComponent builds the view from XAML, including the Alert header and the
      // updated-by and updated-on text. Those named fields are null before this call.
      this.InitializeComponent();
    }
  }
}
