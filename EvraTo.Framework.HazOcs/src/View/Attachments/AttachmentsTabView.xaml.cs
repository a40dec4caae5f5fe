/*
 * WPF user control code-behind; its layout comes from the paired XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.HazOcs.View.Attachments
{
    public partial class AttachmentsTabView : UserControl
    {
        public AttachmentsTabView()
        {
            this.InitializeComponent();
        }
    }
}
