// Stand-in for Telerik UI for WPF's RadButton: a push button.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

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
