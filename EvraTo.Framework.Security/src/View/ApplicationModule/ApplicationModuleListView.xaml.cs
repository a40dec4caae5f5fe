/*
 * WPF UserControl with no code of its own beyond construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.ApplicationModule
{
    /// <summary>
    /// Interaction logic for ApplicationModuleListView.xaml
    /// </summary>
    public partial class ApplicationModuleListView : UserControl
    {
        public ApplicationModuleListView()
        {
            // Loads the XAML markup, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
