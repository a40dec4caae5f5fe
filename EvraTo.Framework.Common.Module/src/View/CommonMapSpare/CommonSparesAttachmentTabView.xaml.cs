/*
 * Code-behind for an attachment tab user control; its constructor only builds the visual tree
 * declared in its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonMapSpare
{
    /// <summary>
    /// Interaction logic for CommonSparesAttachmentTabView.xaml
    /// </summary>
    public partial class CommonSparesAttachmentTabView : UserControl
    {
        public CommonSparesAttachmentTabView()
        {
            this.InitializeComponent();
        }
    }
}
