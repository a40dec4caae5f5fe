/*
 * WPF user control code-behind; the constructor only loads the control's XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.CombinedExperience
{
  public partial class AddEditCombinedExperienceDialogView : UserControl
  {
    public AddEditCombinedExperienceDialogView()
    {
      InitializeComponent();
    }
  }
}
