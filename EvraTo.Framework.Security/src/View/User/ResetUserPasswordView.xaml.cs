using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.User
{
    /// <summary>
    /// Interaction logic for ResetUserPasswordView.xaml.
    /// </summary>
    public partial class ResetUserPasswordView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResetUserPasswordView" /> class.
        /// </summary>
        public ResetUserPasswordView()
        {
            // Creates TextBoxPassword, PasswordAlert and the other named elements; code reading
            // them before this call sees null fields.
            this.InitializeComponent();
        }
    }
}
