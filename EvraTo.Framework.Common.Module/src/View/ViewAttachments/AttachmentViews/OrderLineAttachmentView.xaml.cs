/*
 * Code-behind for an attachment view that just calls InitializeComponent to load its XAML and
 * holds no state.
 */
using System.Windows;

namespace EvraTo.Framework.Common.Module.View.ViewAttachments.AttachmentViews
{
    /// <summary>
    /// Interaction logic for OrderLineAttachmentView.xaml
    /// </summary>
    public partial class OrderLineAttachmentView 
    {
        public OrderLineAttachmentView()
        {
            InitializeComponent();
        }
    }
}
