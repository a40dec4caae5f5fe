// Stand-in for CefSharp's BindingOptions: how a bound object's values are converted; the tree asks only for the default.
namespace CefSharp
{
    public class BindingOptions
    {
        private static readonly BindingOptions _defaultBinder = new BindingOptions();

        public static BindingOptions DefaultBinder
        {
            get { return _defaultBinder; }
        }
    }
}
