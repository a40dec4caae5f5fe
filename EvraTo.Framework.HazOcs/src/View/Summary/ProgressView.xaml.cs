namespace EvraTo.Framework.HazOcs.View.Summary
{
  using System.Windows.Controls;

  /// <summary>
  /// Interaction logic for ProgressView.xaml.
  /// </summary>
  public partial class ProgressView : UserControl
  {
    #region *-- Constructor --*

    /// <summary>
    /// Initializes a new instance of the <see cref="ProgressView"/> class.
    /// </summary>
    public ProgressView()
    {
      // Loads the progress layout from the markup; controls it declares stay null until this call
      // has run.
      this.InitializeComponent();
    }
    #endregion
  }
}
