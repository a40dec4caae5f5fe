/*
 * Hosts the fuel type and emission factor tab. Refresh stores the vessel id, passes it to the
 * collection and reloads it. A "RefreshFuelTypeAndEmmissionFactorTab" message replays Refresh with
 * the stored id, so the tab reloads after changes made on other screens. At design time the list
 * is filled with one sample row. Cleanup unregisters the message and cleans up and releases the
 * collection.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.FuelTypeEmissionFactor
{
    public class FuelTypeEmissionFactorTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Remembered so that a refresh message, which carries only a bool, can reload the same
        /// vessel.
        /// </summary>
        private string vesselId;

        private FuelTypeEmissionFactorCollectionViewModel _fuelTypeList;

        public FuelTypeEmissionFactorCollectionViewModel FuelTypeList
        {
            get => _fuelTypeList;
            set
            {
                Set(() => FuelTypeList, ref _fuelTypeList, value);
            }
        }

        public FuelTypeEmissionFactorTabViewModel(INavigationContext context) : base(context, "FUEL TYPE AND EF")
        {
            Messenger.Default.Register<bool>(this, "RefreshFuelTypeAndEmmissionFactorTab", RefreshListing);
            FuelTypeList = new FuelTypeEmissionFactorCollectionViewModel(NavigationContext);
        }

        /// <summary>
        /// Design-time constructor; the sample row gives the designer text, a decimal factor and
        /// six density method entries to lay out.
        /// </summary>
        public FuelTypeEmissionFactorTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "FUEL TYPE AND EF")
        {
            if (IsInDesignMode)
            {
                FuelTypeList = new FuelTypeEmissionFactorCollectionViewModel(NavigationContext);
                FuelTypeList.Add(
                    new FuelTypeEmissionFactorViewModel(
                            new Contracts.Custom.EnvironmentalManagement.EUMRV.FuelTypeEmissionFactor()
                            {
                                 FuelOrigin = "Test",
                                 FuelType = "Test",
                                 OtherFuelType = "Test",
                                 FactorReference = "Test",
                                 Factor = 10.25m,
                                 DensityMethods = new System.Collections.Generic.List<string> { "Test1", "Test2", "Test3", "Test4", "Test5", "Test6"}
                            }, NavigationContext));
            }
        }

        public override void Refresh(object parameter)
        {
            // The stored id is overwritten even when the parameter is not a string, which makes it
            // null.
            vesselId = parameter as string;
            // With no usable id the list is not reloaded, but base.Refresh still runs.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                FuelTypeList.VesselId = vesselId;
                FuelTypeList.Refresh();
            }
            base.Refresh(parameter);
        }

        private void RefreshListing(bool result)
        {
            // If Refresh has not yet received an id, this reaches only base.Refresh.
            Refresh(vesselId);
        }

        public override void Cleanup()
        {
            // The message token must match the one used in the constructor for the unregistration
            // to take effect.
            Messenger.Default.Unregister<bool>(this, "RefreshFuelTypeAndEmmissionFactorTab", RefreshListing);
            if (FuelTypeList != null)
            {
                FuelTypeList.Cleanup();
                FuelTypeList = null;
            }
            base.Cleanup();
        }
    }
}
