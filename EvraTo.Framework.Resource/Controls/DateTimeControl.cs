using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A date entry field.
    /// </summary>
    public class DateTimeControl : DatePicker
    {
    }
}
