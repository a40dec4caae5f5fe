using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A navigation parameter that carries a state object together with the navigation context of
    /// the view that opened the target, so a dialog can share its parent's context.
    /// </summary>
    public class NavigationModel<T>
    {
        public NavigationModel()
        {
        }

        public NavigationModel(T state, NavigationContext parentContext)
        {
            State = state;
            ParentContext = parentContext;
        }

        public T State { get; set; }

        public NavigationContext ParentContext { get; set; }
    }
}
