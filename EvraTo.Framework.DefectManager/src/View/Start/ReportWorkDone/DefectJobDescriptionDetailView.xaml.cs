/*
 * WPF user control whose constructor only loads the layout declared in its XAML markup.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone {
  using System.Windows.Controls;

  public partial class DefectJobDescriptionDetailView : UserControl
  {
    public DefectJobDescriptionDetailView ( )
    {
      this.InitializeComponent ( );
    }
  }
}
