/*
 * Code-behind for VChannelChatDetailsView, whose constructor only builds the control from its
 * markup.
 */
namespace EvraTo.Framework.Common.Module.View.VChat
{
    using Unity;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;


    public partial class VChannelChatDetailsView :UserControl
    {
        public VChannelChatDetailsView()
        {
            this.InitializeComponent();
        }
    }
}
