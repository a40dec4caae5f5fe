// Stand-in for Telerik UI for WPF's PlatformIndependentFreezable: an object that is copied through CreateInstanceOverride.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Core
{
    public abstract class PlatformIndependentFreezable : DependencyObject
    {
        /// <summary>
        /// A new instance of the same type, used when the object is copied.
        /// </summary>
        public PlatformIndependentFreezable Clone()
        {
            return CreateInstanceOverride();
        }

        protected abstract PlatformIndependentFreezable CreateInstanceOverride();
    }
}
