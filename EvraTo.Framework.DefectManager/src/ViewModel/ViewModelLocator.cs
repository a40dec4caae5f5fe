/*
 * Static access point that hands out DefectManager view models resolved from the application's
 * Unity container. The container is fetched once from CommonServiceLocator and then cached. The
 * static constructor registers ParameterTransform as the transform for data arguments, so
 * ServiceLocator.Current must already be configured before any member of this class is first
 * touched.
 */
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Start;
using DefectWorkBasketViewModel = EvraTo.Framework.DefectManager.ViewModel.DefectWorkBasketViewModel;
using CommonServiceLocator;
using Unity;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module;
using static EvraTo.Framework.Common.Module.Helper.UIHelper;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ModuleNavigation;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public static class ViewModelLocator
    {
        /// <summary>
        /// Cached container; it stays null until Container is first read.
        /// </summary>
        private static IUnityContainer _container;
        private static IUnityContainer Container
        {
            get
            {
                // The ?? assignment stores the locator's container on first read, so later reads
                // skip the lookup.
                return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        static ViewModelLocator()
        {
            RichTextBoxHelper.LoadWithoutMEF();

            //Register Data Aguments Transform
            Container.RegisterType<ITransform<Task<Dictionary<string, object>>>, ParameterTransform>();
        }

        // STARTING POINT
        public static DefectManagerStartViewModel Start
        {
            // Entry view model for the module, resolved through the container on every read of
            // this property.
            get { return Container.Resolve<DefectManagerStartViewModel>(); }
        }

        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();
    }
}
