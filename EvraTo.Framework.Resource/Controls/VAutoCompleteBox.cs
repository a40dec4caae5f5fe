using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// An editable combo box that completes the typed text from its items.
    /// </summary>
    public class VAutoCompleteBox : ComboBox
    {
        public VAutoCompleteBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = true;
        }
    }
}
