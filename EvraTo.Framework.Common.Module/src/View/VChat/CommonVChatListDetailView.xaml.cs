/*
 * Code-behind for a WPF user control whose only work is building its XAML-defined content when it
 * is constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.VChat
{
    /// <summary>
    /// Interaction logic for CommonVChatListDetailView.xaml
    /// </summary>
    public partial class CommonVChatListDetailView : UserControl
    {
        public CommonVChatListDetailView()
        {
            InitializeComponent();
        }
    }
}
