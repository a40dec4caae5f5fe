using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The combo box of the views.
    /// </summary>
    public class VComboBox : ComboBox
    {
    }
}
