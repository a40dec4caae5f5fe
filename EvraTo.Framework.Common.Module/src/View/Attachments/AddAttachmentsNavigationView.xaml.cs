/*
 * Code-behind for a WPF user control; its content and bindings come entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Attachments
{
    public partial class AddAttachmentsNavigationView : UserControl
    {
        public AddAttachmentsNavigationView()
        {
            // Loads the XAML-defined content; without this call the control would render empty.
            this.InitializeComponent();
        }
    }
}
