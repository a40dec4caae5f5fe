namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.Mapping
{
  using System.Windows.Controls;

  /// <summary>
  ///  Interaction logic for NewComplianceMappingView
  /// </summary>
  public partial class NewComplianceTemplateMaintainerMappingView : UserControl
  {
    /// <summary>
    ///  Constructor
    /// </summary>
    public NewComplianceTemplateMaintainerMappingView()
    {
      // InitializeComponent creates the elements from XAML, including the Alert text and the
      // custom equivalence and coverage column headers. Until it runs, those named fields are
      // null.
      this.InitializeComponent();
    }
  }
}
