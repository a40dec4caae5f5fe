/*
 * Start view code-behind whose constructor only loads the XAML markup.
 */
namespace EvraTo.Framework.Security.View {
  public partial class StartView {
    public StartView() {
      this.InitializeComponent();
    }
  }
}
