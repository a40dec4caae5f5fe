/*
 * Code-behind for the user site-detail editing view; its constructor only calls
 * InitializeComponent to build the XAML content.
 */
namespace EvraTo.Framework.Security.View.User {
    using System.Windows.Controls;

    /// <summary>
    ///     EditUserSiteDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class EditUserSiteDetailView : UserControl {
        /// <summary>
        ///     构造函数
        /// </summary>
        public EditUserSiteDetailView() {
            this.InitializeComponent();
        }
    }
}
