// Stand-in for the DevExpress MVVM library's ViewModelBase: a bindable view model with its own service container.
namespace DevExpress.Mvvm
{
    public abstract class ViewModelBase : BindableBase
    {
        private readonly ServiceContainer _serviceContainer = new ServiceContainer();

        protected IServiceContainer ServiceContainer
        {
            get { return _serviceContainer; }
        }

        /// <summary>
        /// The first registered service that is a T, or null.
        /// </summary>
        public T GetService<T>() where T : class
        {
            return _serviceContainer.GetService<T>();
        }
    }
}
