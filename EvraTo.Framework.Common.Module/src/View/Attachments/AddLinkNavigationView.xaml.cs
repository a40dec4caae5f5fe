/*
 * Code-behind for a WPF user control whose visual content is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Attachments
{
    public partial class AddLinkNavigationView : UserControl
    {
        public AddLinkNavigationView()
        {
            // Builds the XAML-declared element tree; it must precede any use of named elements.
            this.InitializeComponent();
        }
    }
}
