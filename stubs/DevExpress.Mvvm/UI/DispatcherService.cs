// Stand-in for the DevExpress MVVM library's DispatcherService: the dispatcher a view model's work runs on.
using System.Windows.Threading;

namespace DevExpress.Mvvm.UI
{
    public class DispatcherService
    {
        private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;

        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
        }
    }
}
