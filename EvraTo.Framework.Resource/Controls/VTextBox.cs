using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The text box of the views.
    /// </summary>
    public class VTextBox : TextBox
    {
    }
}
