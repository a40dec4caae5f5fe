/*
 * Code-behind of a user control; the constructor loads its XAML and nothing more.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for EditFormTemplateView.xaml
    /// </summary>
    public partial class EditFormTemplateView : UserControl
    {
        public EditFormTemplateView()
        {
            InitializeComponent();
        }
    }
}
