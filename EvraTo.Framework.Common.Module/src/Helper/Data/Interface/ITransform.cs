namespace EvraTo.Framework.Common.Module.Helper.Data.Interface
{
    /// <summary>
    /// Turns a navigation parameter into what a module's start view needs.
    /// </summary>
    public interface ITransform<T>
    {
        T Transform(object parameter);
    }
}
