/*
 * WPF user control whose code only loads its XAML markup when the control is constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CombinedExperience
{
  public partial class CombinedExperienceMaintainerStartItemView : UserControl
  {
    public CombinedExperienceMaintainerStartItemView()
    {
      InitializeComponent();
    }
  }
}
