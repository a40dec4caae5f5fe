using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// An expander holding the search fields of a view.
    /// </summary>
    public class SearchExpander : Expander
    {
        public SearchExpander()
        {
            IsExpanded = true;
        }
    }
}
