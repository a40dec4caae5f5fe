/*
 * Tab that fetches, for one vessel id, the components whose counters have not been updated and
 * shows them under a fixed warning text. Refresh starts an unawaited load that builds a request,
 * calls the vessel core API with a fresh cancellation token, and replaces ComponentList with row
 * view models, or with an empty collection when nothing comes back. The warning text is set once
 * in the runtime constructor rather than on each refresh.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    using Framework.Common.Module;
    using Framework.Common.Module.Patterns.Tabs;
    using Framework.Common.Services;
    using Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Linq;
    using Contracts.Custom.PlannedMaintenance;
    using Framework.Common.Module.ViewModelBase;

    public class CounterReadingsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Passed unchanged into each counter request.
        /// </summary>
        private String _vesselId;
        private SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel> _componentList;
        private string _alertMessage;

        public SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel> ComponentList
        {
            get { return _componentList; }
            set { Set(() => ComponentList, ref _componentList, value); }
        }

        public string AlertMessage
        {
            get { return _alertMessage; }
            set { Set(() => AlertMessage, ref _alertMessage, value); }
        }

        public CounterReadingsTabViewModel()
            : base()
        {
            // In the designer only, three sample rows with fixed totals are shown against a design
            // navigation context.
            if (IsInDesignMode)
            {
                // Design Data
                var context = Framework.Common.Services.Default.NavigationContext.DesignContext();
                ComponentList = new SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel>(context)
                {
                    new NonUpdatedCounterComponentResponseViewModel(new NonUpdatedCounterComponentResponse
                    {
                        ComponentName = "Acme Component",
                        CounterType = "Hours",
                        LastUpdatedOn = DateTime.Now,
                        Total =1234
                    }, context),
                    new NonUpdatedCounterComponentResponseViewModel(new NonUpdatedCounterComponentResponse
                    {
                        ComponentName = "Main engine",
                        CounterType = "Revolutions",
                        LastUpdatedOn = DateTime.Now,
                        Total =11
                    }, context),
                    new NonUpdatedCounterComponentResponseViewModel(new NonUpdatedCounterComponentResponse
                    {
                        ComponentName = "Keyboard wire",
                        CounterType = "Event(s)",
                        LastUpdatedOn = DateTime.Now,
                        Total =34
                    }, context)
                };
            }
        }

        /// <summary>
        /// Runtime constructor; ComponentList stays null until the first Refresh completes.
        /// </summary>
        public CounterReadingsTabViewModel(INavigationContext context, String vesselId)
          : base(context, "Counter Readings", allowClose: false)
        {
            _vesselId = vesselId;

            AlertMessage = "RUNNING HOURS/REVOLUTIONS/EVENTS NOT UPDATED IN THE LAST 31 DAYS\n\n" +
                "Running hours/Revolutions/Events are one of the most important elements in the PPM system.\n\n" +
                "The run time components are dependent on the running hours/revolutions/events as these are used by" +
                " the PPM system for calculating and planning the maintenance work basket.\n\n" +
                "Please Update Running hours/Revolutions/Events prior to reporting counter based jobs";
        }

        public override void Refresh(Object parameter)
        {
            // Not awaited; ComponentList is replaced when the load finishes, and a second Refresh
            // swaps in a new token for its own load.
            var t = GetNonUpdatedCounterComponents();
        }

        private async Task GetNonUpdatedCounterComponents()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();

            // The request carries the vessel id, with IsFromHotelMaintenance fixed to false for
            // this tab.
            var request = new Contracts.Custom.PlannedMaintenance.NonUpdatedCounterComponentRequest
            {
                VesselId = _vesselId,
                IsFromHotelMaintenance = false
            };
            
            // The busy mark is added before the call and removed in finally, so it clears on
            // success, on cancellation or when any other exception leaves the method.
            AddIsBusy();
            List<Contracts.Custom.PlannedMaintenance.NonUpdatedCounterComponentResponse> result = null;
            
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetNonUpdatedCounterComponent(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //Do nothing            
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call leaves result null, which like an empty result gives an empty
            // collection rather than null.
            if (result != null && result.Any())
            {
                // Each component is wrapped with this tab's navigation context.
                ComponentList = new SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel>(
                    NavigationContext, result
                        .Select(component => new NonUpdatedCounterComponentResponseViewModel(component, NavigationContext)));
            }
            else
            {
                ComponentList = new SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel>(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            // The row collection is cleaned up and released before the base cleanup.
            if (_componentList != null)
            {
                _componentList.Cleanup();
                _componentList = null;
            }
            base.Cleanup();
        }
    }
}
