using System.Windows.Controls;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// The item a load-on-demand tree node holds until its children are loaded; its DataContext
    /// is the view model that loads them.
    /// </summary>
    public class PagingPlaceholder : ContentControl
    {
    }
}
