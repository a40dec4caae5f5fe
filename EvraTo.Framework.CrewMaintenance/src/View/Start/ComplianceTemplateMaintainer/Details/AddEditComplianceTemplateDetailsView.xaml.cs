/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML when constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer.Details
{
  public partial class AddEditComplianceTemplateDetailsView : UserControl
  {
    public AddEditComplianceTemplateDetailsView()
    {
      InitializeComponent();
    }
  }
}
