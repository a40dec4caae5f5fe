/*
 * WPF user control whose constructor calls InitializeComponent, so its layout is built from the
 * XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ComplianceTemplateMaintainer.Details
{
  public partial class ComplianceTemplateMaintainerDetailsView : UserControl
  {
    public ComplianceTemplateMaintainerDetailsView()
    {
      InitializeComponent();
    }
  }
}
