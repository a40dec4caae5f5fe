using Telerik.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The tree grid of the views.
    /// </summary>
    public class VTreeListView : RadTreeListView
    {
    }
}
