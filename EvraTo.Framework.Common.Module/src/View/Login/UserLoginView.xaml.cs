using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Login
{
    /// <summary>
    /// Interaction logic for UserLoginView.xaml
    /// </summary>
    public partial class UserLoginView : UserControl
    {
        public UserLoginView()
        {
            InitializeComponent();
        }
    }
}
