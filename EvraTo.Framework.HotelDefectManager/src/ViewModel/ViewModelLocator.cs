/*
 * Gives XAML static access to three view models of the hotel defect module by resolving them from
 * the application's Unity container. The container is fetched through the common service locator
 * on first use and cached in a static field, so ServiceLocator must be set before any property is
 * read.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone.JobReportWorkDone;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails;

namespace EvraTo.Framework.HotelDefectManager.ViewModel
{
    public static class ViewModelLocator
    {
        private static IUnityContainer _container;

        private static IUnityContainer Container
        {
            get
            {
                if (_container == null)
                {
                    _container = ServiceLocator.Current.GetInstance<IUnityContainer>();
                }

                return _container;
            }
        }

        /// <summary>
        /// Each property resolves again on every read; whether callers get a shared or a new
        /// instance depends on how the type is registered in the container.
        /// </summary>
        public static HotelDefectManagerStartViewModel Start
        {
            get
            {
                return Container.Resolve<HotelDefectManagerStartViewModel>();
            }
        }

        public static HotelReportWorkDoneWizardViewModel HotelReportWorkDone
        {
            get
            {
                return Container.Resolve<HotelReportWorkDoneWizardViewModel>();
            }
        }

        public static HMMWorkOrderViewModel HotelWorkOrderView
        {
            get
            {
                return Container.Resolve<HMMWorkOrderViewModel>();
            }
        }
    }
}
