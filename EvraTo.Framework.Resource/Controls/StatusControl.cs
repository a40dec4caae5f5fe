using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Shows a record's status, with its details as tooltip.
    /// </summary>
    public class StatusControl : ContentControl
    {
    }
}
