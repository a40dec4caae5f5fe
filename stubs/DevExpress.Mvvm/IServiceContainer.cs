// Stand-in for the DevExpress MVVM library's IServiceContainer.
namespace DevExpress.Mvvm
{
    public interface IServiceContainer
    {
        void RegisterService(object service);

        T GetService<T>() where T : class;
    }
}
