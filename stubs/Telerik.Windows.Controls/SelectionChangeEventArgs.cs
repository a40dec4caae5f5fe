// Stand-in for Telerik UI for WPF's SelectionChangeEventArgs: arguments of a selection change.
using System;

namespace Telerik.Windows.Controls
{
    public class SelectionChangeEventArgs : EventArgs
    {
    }
}
