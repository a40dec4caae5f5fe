/*
 * Code-behind for a WPF user control; the constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Attachment
{
    public partial class AttachmentTabView : UserControl
    {
        public AttachmentTabView()
        {
            InitializeComponent();
        }
    }
}
