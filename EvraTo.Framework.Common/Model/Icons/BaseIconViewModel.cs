using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Model.Icons
{
    /// <summary>
    /// Base icon for application icons (placeholder until the icon types land).
    /// </summary>
    public abstract class BaseIconViewModel : ObservableObject
    {
        private readonly object _value;

        /// <summary>
        /// Creates an icon for <paramref name="value"/>.
        /// </summary>
        protected BaseIconViewModel(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the icon's resource value.
        /// </summary>
        public object Value
        {
            get { return _value; }
        }
    }
}
