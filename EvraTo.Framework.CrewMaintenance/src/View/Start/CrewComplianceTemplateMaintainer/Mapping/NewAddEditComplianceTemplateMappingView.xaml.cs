namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.Mapping
{
  using System.Windows.Controls;

  /// <summary>
  ///  Code behind for New Compliance Template
  /// </summary>
  public partial class NewAddEditComplianceTemplateMappingView : UserControl
  {
    /// <summary>
    ///  Constructor
    /// </summary>
    public NewAddEditComplianceTemplateMappingView()
    {
      // InitializeComponent builds the grid and count boxes from XAML. Named elements such as
      // VGridViewMappingDetails are null before this call.
      this.InitializeComponent();
    }
  }
}
