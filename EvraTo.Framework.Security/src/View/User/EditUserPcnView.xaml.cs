namespace EvraTo.Framework.Security.View.User {
    using System.Windows.Controls;

    /// <summary>
    ///     EditUserPcnView.xaml 的交互逻辑
    /// </summary>
    public partial class EditUserPcnView : UserControl {
        /// <summary>
        ///     用户
        /// </summary>
        public EditUserPcnView() {
            // Builds the form from XAML, so the named fields are set only after this call.
            this.InitializeComponent();
        }
    }
}
