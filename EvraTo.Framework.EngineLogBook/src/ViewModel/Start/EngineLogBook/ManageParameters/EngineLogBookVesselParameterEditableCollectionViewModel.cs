/*
 * Holds the editable list of per-vessel engine log book parameters for one tab, with each
 * parameter wrapped in its own item view model. The full constructor stores the tab id, the vessel
 * id and a callback from the parent. RefreshItems later sends the two ids to the vessel service
 * and wraps each returned parameter with the navigation context and that same callback, so item
 * edits can reach the parent. The constructor that takes only a navigation context serves the
 * designer and fills the list with fixed sample rows, but only when design mode is on. Cleanup
 * drops the callback before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.ManageParameters
{
    /// <summary>
    /// The base collection supplies the busy counter, the service access, the navigation context
    /// and the add operation used below; this class supplies only the data request and how each
    /// item is built.
    /// </summary>
    public class EngineLogBookVesselParameterEditableCollectionViewModel : BaseEditableCollection<EngineLogBookVesselParameterViewModel>
    {
        /// <summary>
        /// Tab and vessel ids sent as the request filter in RefreshItems. Only the full constructor
        /// sets them, so they stay null on an instance made with the design-time constructor.
        /// </summary>
        private string _tabId;
        private string _vesselId;
        /// <summary>
        /// Callback from the owning tab, passed unchanged into every item built in RefreshItems and
        /// set to null in Cleanup.
        /// </summary>
        private Action _parentRaiseCommandChanges;

        /// <summary>
        /// Runtime constructor: it only stores its arguments, and nothing is loaded until
        /// RefreshItems is called.
        /// </summary>
        public EngineLogBookVesselParameterEditableCollectionViewModel(
            string tabId, string vesselId, 
            Action parentRaiseCommandChanges,
            INavigationContext navigationContext) : base (navigationContext)
        {
            this._tabId = tabId;
            this._vesselId = vesselId;
            this._parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        /// <summary>
        /// Design-time constructor: the ids and the callback are left null, so an instance made
        /// this way outside the designer starts empty and would send null ids if refreshed.
        /// </summary>
        public EngineLogBookVesselParameterEditableCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            // Paired lower and upper bounds shared by the sample rows below. For example, the
            // first pair gives the revolution counter row a range of 25 to 150, and the second
            // pair gives 100 to 5000.
            var minimum1Decimal = 25;
            var maximum1Decimal = 150;

            var minimum2Decimal = 100;
            var maximum2Decimal = 5000;

            var minimum3Decimal = 1000;
            var maximum3Decimal = 50000;

            var minimum4Decimal = 10;
            var maximum4Decimal = 200;

            var minimum5Decimal = 200;
            var maximum5Decimal = 2000;

            // Outside the designer nothing is added here, so the runtime list starts empty.
            if (this.IsInDesignMode)
            {
                // Every sample row uses the same component group id and is marked active. The rows
                // are built with the parameterless item constructor, so unlike runtime items they
                // get no navigation context and no parent callback.
                var myList = new List<EngineLogBookVesselParameterViewModel>
                {
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Revolution Counter", MeasurementUnit = "", ComponentGroupName = "General", VesselParameterMinimumValue = minimum1Decimal , VesselParameterMaximumValue = maximum1Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Total Revolution", MeasurementUnit = "", ComponentGroupName = "General", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Shaft Revolution", MeasurementUnit = "", ComponentGroupName = "General", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Fuel Pump Mark", MeasurementUnit = "", ComponentGroupName = "General", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Fuel Pump Position", MeasurementUnit = "", ComponentGroupName = "General", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "F.O. Operations", MeasurementUnit = "Hrs", ComponentGroupName = "General", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "J.C.W. Pressure", MeasurementUnit = "kg/cm", ComponentGroupName = "Fresh Water Cooling Pressure & Temps.", VesselParameterMinimumValue = minimum3Decimal , VesselParameterMaximumValue = maximum3Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "J.C.W. Cooler Inlet", MeasurementUnit = "C", ComponentGroupName = "Fresh Water Cooling Pressure & Temps.", VesselParameterMinimumValue = minimum4Decimal , VesselParameterMaximumValue = minimum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "J.C.W. Cooler Outlet", MeasurementUnit = "C", ComponentGroupName = "Fresh Water Cooling Pressure & Temps.", VesselParameterMinimumValue = minimum4Decimal , VesselParameterMaximumValue = minimum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "1 Outlet", MeasurementUnit = "C", ComponentGroupName = "Fresh Water Cooling Pressure & Temps.", VesselParameterMinimumValue = minimum5Decimal , VesselParameterMaximumValue = maximum5Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "2 Outlet", MeasurementUnit = "C", ComponentGroupName = "Fresh Water Cooling Pressure & Temps.", VesselParameterMinimumValue = minimum5Decimal , VesselParameterMaximumValue = maximum5Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "3 Outlet", MeasurementUnit = "C", ComponentGroupName = "Fresh Water Cooling Pressure & Temps.", VesselParameterMinimumValue = minimum5Decimal , VesselParameterMaximumValue = maximum5Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "4 Outlet", MeasurementUnit = "C", ComponentGroupName = "Fresh Water Cooling Pressure & Temps.", VesselParameterMinimumValue = minimum5Decimal , VesselParameterMaximumValue = maximum5Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "5 Outlet", MeasurementUnit = "C", ComponentGroupName = "Fresh Water Cooling Pressure & Temps.", VesselParameterMinimumValue = minimum5Decimal , VesselParameterMaximumValue = maximum5Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "6 Outlet", MeasurementUnit = "C", ComponentGroupName = "Fresh Water Cooling Pressure & Temps.", VesselParameterMinimumValue = minimum5Decimal , VesselParameterMaximumValue = maximum5Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "1 Cylinder", MeasurementUnit = "", ComponentGroupName = "Exhaust Gas", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "2 Cylinder", MeasurementUnit = "", ComponentGroupName = "Exhaust Gas", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "3 Cylinder", MeasurementUnit = "", ComponentGroupName = "Exhaust Gas", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Charger 1", MeasurementUnit = "", ComponentGroupName = "Turbochargers", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Charger 2", MeasurementUnit = "", ComponentGroupName = "Turbochargers", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Charger 3", MeasurementUnit = "", ComponentGroupName = "Turbochargers", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Charger 4", MeasurementUnit = "", ComponentGroupName = "Turbochargers", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Charger 5", MeasurementUnit = "", ComponentGroupName = "Turbochargers", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Cooler Inlet 1", MeasurementUnit = "", ComponentGroupName = "Air Coolers", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Cooler Outlet 1", MeasurementUnit = "", ComponentGroupName = "Air Coolers", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Cooler Inlet 2", MeasurementUnit = "", ComponentGroupName = "Air Coolers", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Cooler Outlet 2", MeasurementUnit = "", ComponentGroupName = "Air Coolers", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Fuel Pump", MeasurementUnit = "", ComponentGroupName = "Fuel System", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Fuel Pump", MeasurementUnit = "", ComponentGroupName = "Fuel System", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                    new EngineLogBookVesselParameterViewModel { ComponentGroupId = "02152", ParameterName = "Fuel Pump", MeasurementUnit = "", ComponentGroupName = "Fuel System", VesselParameterMinimumValue = minimum2Decimal , VesselParameterMaximumValue = maximum2Decimal, IsActive = true },
                };

                // Adds all 30 sample rows at once so the designer shows grouped data without any
                // service call.
                this.AddRange(myList);
            }
        }

        /// <summary>
        /// Loads the parameters for the stored tab and vessel and appends them to the collection;
        /// this method does not clear existing items itself.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            // Stays null if the call is cancelled, which makes the null check after the try block
            // skip adding anything.
            List<EngineLogBookVesselParameter> result = null;
            // Cancellation through the token is swallowed, so a superseded refresh ends quietly.
            // Any other exception still propagates to the caller once finally has run.
            try
            {
                // Busy is raised before the await and lowered in finally, so the counter stays
                // balanced whether the call returns, is cancelled or throws.
                this.AddIsBusy();
                result = await this.VMService.DataService.VesselServiceCoreAPI.GetELBVesselParameter(
                    new GetELBVesselParameterRequest
                    {
                        TabId = _tabId,
                        VesselId = _vesselId
                    },
                    token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // An empty list passes this check and adds nothing. A null result comes from
            // cancellation, or from the service itself returning null.
            if (result != null)
            {
                // Each item gets this collection's navigation context and the parent callback. For
                // example, three returned parameters yield three item view models that all share
                // the same callback.
                this.AddRange(result.Select(x => new EngineLogBookVesselParameterViewModel(x, this.NavigationContext, _parentRaiseCommandChanges)));
            }
        }

        public override void Cleanup()
        {
            // Only this collection's reference is dropped; items created in RefreshItems were
            // handed the callback directly and still hold it.
            _parentRaiseCommandChanges = null;
            base.Cleanup();
        }
    }
}
