/*
 * WPF user control code-behind for a dialog view, with all content and behaviour left to its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.BotTemplateUploadStatus
{
    /// <summary>
    /// Interaction logic for BotTemplateUploadStatusDialogView.xaml
    /// </summary>
    public partial class BotTemplateUploadStatusDialogView : UserControl
    {
        public BotTemplateUploadStatusDialogView()
        {
            // Instantiates the markup-defined controls and connects the named elements to this
            // partial class.
            this.InitializeComponent();
        }
    }
}
