using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Hosts the new-chat panel: shows its data context through its data template.
    /// </summary>
    public class VChatCreateControl : ContentControl
    {
        public VChatCreateControl()
        {
            // Shows the view model it is given as data context through its data template.
            SetBinding(ContentProperty, new Binding());
        }
    }
}
