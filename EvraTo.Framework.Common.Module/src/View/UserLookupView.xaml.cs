using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for UserLookupView.xaml
    /// </summary>
    public partial class UserLookupView : UserControl
    {
        public UserLookupView()
        {
            // Builds the department filters, search box, user grid and footer buttons from XAML.
            InitializeComponent();
        }
    }
}
