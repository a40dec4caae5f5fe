using System.Windows;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.Controls
{
    /// <summary>
    /// The discharge screens' drop-down grid: the control library's drop-down grid under the name
    /// these views use, drawn with the library's template.
    /// </summary>
    public class DropDownGridControl : VDropDownGridControl
    {
        static DropDownGridControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownGridControl), new FrameworkPropertyMetadata(typeof(VDropDownGridControl)));
        }
    }
}
