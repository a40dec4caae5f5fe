// Stand-in for Telerik UI for WPF's RadButton: a push button.
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
        /// <summary>
        /// Key bindings declared on the button; they are the button's input bindings.
        /// </summary>
        public InputBindingCollection KeyBindings
        {
            get { return InputBindings; }
        }
    }
}
