// Stand-in for Telerik UI for WPF's PlatformIndependentFreezable: an object that is copied through CreateInstanceOverride.
using System.Windows;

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
