/*
 * Code-behind for a WPF user control; its layout and content come from its XAML.
 */
namespace EvraTo.Framework.Insurance.View.Start.Attachment
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AttachmentTabView.xaml
    /// </summary>
    public partial class AttachmentTabView : UserControl
    {
        public AttachmentTabView()
        {
            // Parses that XAML.
            this.InitializeComponent();
        }
    }
}
