using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The list box of the views.
    /// </summary>
    public class VListBox : ListBox
    {
    }
}
