/*
 * User control whose layout lives in XAML, loaded by the constructor with no other code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for FormTemplatePreviewView.xaml
    /// </summary>
    public partial class FormTemplatePreviewView : UserControl
    {
        public FormTemplatePreviewView()
        {
            InitializeComponent();
        }
    }
}
