namespace EvraTo.Framework.Common.Interface.ViewComponent
{
    /// <summary>
    /// A view that is a component of a dialog, bound to a view model of type <typeparamref name="TViewModel"/>.
    /// </summary>
    public interface IViewComponent<TViewModel>
    {
    }
}
