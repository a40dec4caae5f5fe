/*
 * User control code-behind that only builds its XAML-declared visual tree when constructed.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone {
  using System.Windows.Controls;

  public partial class DefectJobDescriptionWizardStepView : UserControl
  {
    public DefectJobDescriptionWizardStepView ( )
    {
      this.InitializeComponent ( );
    }
  }
}
