/*
 * Code-behind for an attachment view whose constructor only loads its markup through
 * InitializeComponent, with no added behaviour.
 */
using System.Windows;

namespace EvraTo.Framework.Common.Module.View.ViewAttachments.AttachmentViews
{
    /// <summary>
    /// Interaction logic for ReceiveItemAttachmentView.xaml
    /// </summary>
    public partial class ReceiveItemAttachmentView 
    {
        public ReceiveItemAttachmentView()
        {
            InitializeComponent();
        }
    }
}
