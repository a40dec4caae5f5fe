namespace EvraTo.Framework.CrewMaintenance.View.Start.CrewComplianceTemplateMaintainer.Details
{
  using System.Windows.Controls;

  /// <summary>
  ///  Interaction logic for NewAddEditComplianceTemplate
  /// </summary>
  public partial class NewAddEditComplianceTemplateDetailsView : UserControl
  {
    /// <summary>
    ///  Constructor
    /// </summary>
    public NewAddEditComplianceTemplateDetailsView()
    {
      // InitializeComponent loads the XAML and sets fields such as TextBoxName and the
      // VSearchComboBox controls. Reading them before this call gives null.
      this.InitializeComponent();
    }
  }
}
