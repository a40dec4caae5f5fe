using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Hosts a bookmark navigator: shows its data context through its data template.
    /// </summary>
    public class BookmarkNavigatorControl : ContentControl
    {
        public BookmarkNavigatorControl()
        {
            // Shows the view model it is given as data context through its data template.
            SetBinding(ContentProperty, new Binding());
        }
    }
}
