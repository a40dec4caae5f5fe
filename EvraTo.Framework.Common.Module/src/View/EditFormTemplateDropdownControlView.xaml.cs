/*
 * A user control with no code logic beyond loading the XAML markup that defines it.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for EditFormTemplateDropdownControlView.xaml
    /// </summary>
    public partial class EditFormTemplateDropdownControlView : UserControl
    {
        public EditFormTemplateDropdownControlView()
        {
            InitializeComponent();
        }
    }
}
