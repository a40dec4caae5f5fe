using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Model.Icons
{
    /// <summary>
    /// Base icon for application icons
    /// </summary>
    public abstract class BaseIconViewModel : ObservableObject
    {
        private readonly object _value;

        /// <summary>
        /// Creates an instance of <see cref="BaseIconViewModel"/> based on the value
        /// </summary>
        /// <param name="value">The resource key or path of the icon</param>
        protected BaseIconViewModel(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value for the icon (resource key or path)
        /// </summary>
        public object Value
        {
            get { return _value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return _value == null ? string.Empty : _value.ToString();
        }
    }
}
