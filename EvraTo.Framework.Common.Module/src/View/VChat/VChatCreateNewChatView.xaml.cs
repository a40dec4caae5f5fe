/*
 * Code-behind for the create-new-chat view; the constructor only builds the control from its XAML
 * markup.
 */
namespace EvraTo.Framework.Common.Module.View.VChat
{
    using System.Windows.Controls;


    public partial class VChatCreateNewChatView : UserControl
    {
        #region VChatCreateNewChatView

        public VChatCreateNewChatView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
