/*
 * Dialog content that lists components whose running-hour, revolution or event counters have not
 * been updated, under a fixed warning text. The components arrive as the Refresh parameter rather
 * than from a service call; Refresh builds the row view models from them and then sets the alert
 * text. Cleanup releases the row collection before the base cleanup.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    using System;
    using Framework.Common.ViewModel;
    using Contracts.Custom.PlannedMaintenance;
    using Framework.Common.Module.ViewModelBase;
    using System.Collections.Generic;
    using System.Linq;
    using Framework.Common.Services;

    public class CounterNotUpdatedDialogViewModel : BaseNavigationViewModel
    {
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

        public CounterNotUpdatedDialogViewModel()
            : base("Component Counters Not Updated", "Component Counters Not Updated dialog", null)
        {
            // In the designer only, three sample rows with fixed totals are shown against a design
            // navigation context; at run time the list stays null until Refresh receives data.
            if (IsInDesignMode)
            {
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

        protected override void Refresh(object parameter)
        {
            // Parameters are handled first; the message is then assigned again on every refresh
            // whatever the parameter was.
            ExtractParameters(parameter);

            // The 31-day period appears only in this text; nothing in this class checks dates.
            AlertMessage = "RUNNING HOURS/REVOLUTIONS/EVENTS NOT UPDATED IN THE LAST 31 DAYS\n\n" +
                "Running hours/Revolutions/Events are one of the most important elements in the PPM system.\n\n" +
                "The run time components are dependent on the running hours/revolutions/events as these are used by" +
                " the PPM system for calculating and planning the maintenance work basket.\n\n" +
                "Please Update Running hours/Revolutions/Events prior to reporting counter based jobs";
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type, or null, is ignored and leaves ComponentList as it was.
            if (parameter is List<NonUpdatedCounterComponentResponse>)
            {
                InitialiseComponentList(parameter as List<NonUpdatedCounterComponentResponse>);
            }
        }

        private void InitialiseComponentList(List<NonUpdatedCounterComponentResponse> componentList)
        {
            // An empty list gives an empty collection, not null, so the dialog binds to zero rows;
            // each component is wrapped with this dialog's navigation context.
            if (componentList != null && componentList.Any())
            {
                ComponentList = new SpecialisedObservableCollection<NonUpdatedCounterComponentResponseViewModel>(
                    NavigationContext, componentList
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
