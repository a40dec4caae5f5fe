/*
 * Code-behind for a WPF UserControl whose layout and behavior are declared entirely in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.Attachment
{
    /// <summary>
    /// Interaction logic for AttachmentAddView.xaml
    /// </summary>
    public partial class AttachmentAddView : UserControl
    {
        public AttachmentAddView()
        {
            InitializeComponent();
        }
    }
}
