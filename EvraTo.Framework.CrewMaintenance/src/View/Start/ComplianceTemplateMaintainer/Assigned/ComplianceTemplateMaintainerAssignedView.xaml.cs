/*
 * WPF user control; its constructor builds the visual content declared in the matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer.Assigned
{
  public partial class ComplianceTemplateMaintainerAssignedView : UserControl
  {
    public ComplianceTemplateMaintainerAssignedView()
    {
      InitializeComponent();
    }
  }
}
