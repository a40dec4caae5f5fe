namespace EvraTo.Framework.HazOcs.View.Summary
{
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for ObservationSummaryView.xaml
  /// </summary>
  public partial class ObservationSummaryView : UserControl
  {
    #region *-- Constructor --*

    /// <summary>
    /// Initializes a new instance of the <see cref="ObservationSummaryView"/> class.
    /// </summary>
    public ObservationSummaryView()
    {
      // Builds the child controls declared in the markup; no named element or binding on this view
      // can be used before this call returns.
      this.InitializeComponent();
    }
    #endregion
  }
}
