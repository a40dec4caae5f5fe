// Stand-in for the DevExpress WPF dashboard's view model service that hands out the data service.
using System;

namespace DevExpress.DashboardWpf.Internal
{
    public class DashboardService
    {
        public DashboardService(IXPFService dataService)
        {
            if (dataService == null)
                throw new ArgumentNullException(nameof(dataService));
            DataService = dataService;
        }

        public IXPFService DataService { get; private set; }
    }
}
