/*
 * WPF UserControl code-behind that adds no logic; its whole content is defined in the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.ApplicationModule
{
    /// <summary>
    /// Interaction logic for AddApplicationModuleView.xaml
    /// </summary>
    public partial class AddApplicationModuleView : UserControl
    {
        public AddApplicationModuleView()
        {
            InitializeComponent();
        }
    }
}
