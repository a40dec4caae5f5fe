/*
 * WPF user control code-behind with no logic of its own; construction calls InitializeComponent to
 * build the UI declared in XAML.
 */
using System.Windows.Controls;

using EvraTo.Framework.Resource;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CombinedExperience
{
  public partial class CombinedExperienceMaintainerStartItemsView : UserControl
  {
    public CombinedExperienceMaintainerStartItemsView()
    {
      InitializeComponent();
    }
  }
}
