/*
 * Turns loosely typed navigation parameters into a name-keyed dictionary and gives views one
 * static place to get their view models from the Unity container. A string becomes a dictionary
 * holding only a VesselId, which is either the string itself or the VesselId field of a JSON
 * object, and a dictionary passes through unchanged. The locator's static constructor maps the
 * transform interface to ParameterTransform before any view model is resolved. Each property asks
 * the container again on every read, so the container must be reachable through
 * ServiceLocator.Current before first use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start;
using EvraTo.Framework.Vessel.ViewModels.Start.AddVessel;
using EvraTo.Framework.Vessel.ViewModels.Start.Communications;
using EvraTo.Framework.Vessel.ViewModels.Start.ComparePerformance;
using EvraTo.Framework.Vessel.ViewModels.Start.Contracts;
using EvraTo.Framework.Vessel.ViewModels.Start.Crew;
using EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.BallastTank;
using EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.BilgeTank;
using EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.BunkerCapacity;
using EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.LubOil;
using EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.SludgeOil;
using EvraTo.Framework.Vessel.ViewModels.Start.MainGenerator.MonthlyPerformance;
using EvraTo.Framework.Vessel.ViewModels.Start.Performance;
using EvraTo.Framework.Vessel.ViewModels.Start.Performance.AddTrial;
using EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook;
using EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels;
using EvraTo.Framework.Vessel.ViewModels.Start.MonthlyPerformance;

namespace EvraTo.Framework.Vessel.ViewModels
{
    /// <summary>
    /// Implements the transform contract that the locator registers, so view models asking the
    /// container for the interface receive this class.
    /// </summary>
    public class ParameterTransform : BaseViewModel, ITransform<Task<Dictionary<string, object>>>
    {
        /// <summary>
        /// There is no await, so the whole body runs synchronously and the returned task has
        /// already completed. A JSON parse error does not throw at the call; it surfaces as a
        /// faulted task when awaited.
        /// </summary>
        public async Task<Dictionary<string, object>> Transform(object parameter)
        {

            Dictionary<string, object> param = new Dictionary<string, object>();
            if (parameter is string)
            {
                string _param = parameter as string;
                // A brace anywhere in the text selects JSON parsing. Any other string, including
                // an empty one, is taken as the id itself.
                if (_param.Contains("{"))
                {
                    // Keys other than VesselId are dropped. For example,
                    // {"VesselId":"42","Tab":"x"} yields only VesselId = "42". If deserialization
                    // gives null, or VesselId is absent, the result is an empty dictionary rather
                    // than null.
                    Dictionary<string, object> paramObject = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(parameter));
                    if (paramObject != null)
                    {
                        if (paramObject.ContainsKey("VesselId"))
                        {
                            // A value that is not a string, such as a JSON number, becomes null
                            // here, but the key is still added.
                            string vesselId = paramObject["VesselId"] as string;
                            param.Add("VesselId", vesselId);
                        }

                    }
                }
                else
                {
                    // A plain string such as "42" becomes a one-entry dictionary with VesselId =
                    // "42".
                    string vesselId = _param;
                    param.Add("VesselId", vesselId);
                }
            }
            else if (parameter is Dictionary<string, object>)
            {
                // The caller's own dictionary instance is returned, not a copy, so later changes
                // to either are shared.
                param = TransformToVeselWithOtherNavigationParameter(parameter);
            }
            else
            {
                // Every input that is neither a string nor a dictionary, including null, ends here
                // and yields null.
                param = parameter as Dictionary<string, object>;
            }

            return param;
        }
        /// <summary>
        /// Both paths return the same cast of the input, so the result is identical whether or not
        /// VesselId is present.
        /// </summary>
        private Dictionary<string, object> TransformToVeselWithOtherNavigationParameter(object parameter)
        {
            Dictionary<string, object> dictionaryParameters = parameter as Dictionary<string, object>;
            if (dictionaryParameters != null)
            {
                if (dictionaryParameters.ContainsKey("VesselId"))
                {
                    return dictionaryParameters;
                }
            }
            return parameter as Dictionary<string, object>;
        }

    }
    public static class VesselViewModelLocator
    {
        /// <summary>
        /// The field is filled lazily by the Container property and then reused for every resolve.
        /// </summary>
        private static IUnityContainer _container;


        /// <summary>
        /// Runs once, before the first member of the locator is used, so the transform mapping is
        /// in place for every resolve made through this class.
        /// </summary>
        static VesselViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
            Container.RegisterType<ITransform<Task<Dictionary<string, object>>>, ParameterTransform>();
        }
        private static IUnityContainer Container => _container ??
                                                    (_container = ServiceLocator.Current
                                                        .GetInstance<IUnityContainer>());


        /// <summary>
        /// Each getter resolves on every read. Whether the same object comes back depends on the
        /// lifetime each type was registered with in the container.
        /// </summary>
        public static StartViewModel Start => Container.Resolve<StartViewModel>();
        public static NavItemViewModel NavItem => Container.Resolve<NavItemViewModel>();
        public static PerformanceReportViewModel PerformanceReport => Container.Resolve<PerformanceReportViewModel>();
        public static MonthlyPerformanceTabViewModel MonthlyPerformance => Container.Resolve<MonthlyPerformanceTabViewModel>();
        public static MainGeneratorMonthlyPerformanceViewModel MainGeneratorMonthlyPerformance => Container.Resolve<MainGeneratorMonthlyPerformanceViewModel>();
        public static MainGeneratorTrialAddEditViewModel MainGeneratorTrial => Container.Resolve<MainGeneratorTrialAddEditViewModel>();
        public static ComparePerformanceViewModel ComparePerformance => Container.Resolve<ComparePerformanceViewModel>();

        public static VesselBallastAddEditViewModel VesselBallastTank => Container.Resolve<VesselBallastAddEditViewModel>();
        public static VesselBunkerAddEditViewModel VesselBunkerOil => Container.Resolve<VesselBunkerAddEditViewModel>();
        public static VesselLubOilAddEditViewModel VesselLubOil => Container.Resolve<VesselLubOilAddEditViewModel>();
        public static VesselBilgeTankAddEditViewModel VesselBilgeTank => Container.Resolve<VesselBilgeTankAddEditViewModel>();
        public static VesselSludgeOilAddEditViewModel VesselSludgeOil => Container.Resolve<VesselSludgeOilAddEditViewModel>();
        public static CommunicationNavigationViewModel VesselCommunication => Container.Resolve<CommunicationNavigationViewModel>();

        public static AddVesselWizardViewModel AddVessel => Container.Resolve<AddVesselWizardViewModel>();
        public static ContractSupplierDialogViewModel ContractSupplierAddEdit => Container.Resolve<ContractSupplierDialogViewModel>();
        public static SetupEngineLogBookViewModel NavigateEngineLogbookSetup => Container.Resolve<SetupEngineLogBookViewModel>();
        public static MainEnginePerformanceStartViewModel MainEnginePerformanceHome => Container.Resolve<MainEnginePerformanceStartViewModel>();
        public static GeneratorPerformanceStartViewModel GeneratorPerformanceHome => Container.Resolve<GeneratorPerformanceStartViewModel>();
        public static CrewUnionDialogViewModel CrewUnionDialogView => Container.Resolve<CrewUnionDialogViewModel>();

        public static VesselsListViewModel Vessels => Container.Resolve<VesselsListViewModel>();
        public static PerformanceDialogViewModel PerformanceDialog => Container.Resolve<PerformanceDialogViewModel>();
        /// <summary>
        /// Resolves the concrete class directly rather than through the interface mapping
        /// registered in the static constructor.
        /// </summary>
        public static ParameterTransform ParameterTransform => Container.Resolve<ParameterTransform>();


    }

}
