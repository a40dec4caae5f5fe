/*
 * WPF code-behind for a user control whose layout is defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Summary
{
  public partial class NearMissSummaryView : UserControl
  {
    public NearMissSummaryView()
    {
      // Builds the XAML content; named elements stay null until this runs.
      this.InitializeComponent();
    }
  }
}
