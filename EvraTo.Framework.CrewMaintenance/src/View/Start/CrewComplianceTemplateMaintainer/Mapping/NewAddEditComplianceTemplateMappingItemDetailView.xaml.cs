namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.Mapping
{
  using System.Windows.Controls;

  /// <summary>
  ///  Compliance detail edit control
  /// </summary>
  public partial class NewAddEditComplianceTemplateMappingItemDetailView : UserControl
  {
    /// <summary>
    ///  Constructor
    /// </summary>
    public NewAddEditComplianceTemplateMappingItemDetailView()
    {
      // InitializeComponent loads the XAML and assigns the x:Name fields such as ButtonAdd and
      // DropDownGridControlCompliance; those fields stay null until this call returns.
      this.InitializeComponent();
    }
  }
}
