/*
 * User control backed only by XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for EditFormTemplateGridViewControlView.xaml
    /// </summary>
    public partial class EditFormTemplateGridViewControlView : UserControl
    {
        public EditFormTemplateGridViewControlView()
        {
            // Loads its markup; named-element fields stay null until this call.
            InitializeComponent();
        }
    }
}
