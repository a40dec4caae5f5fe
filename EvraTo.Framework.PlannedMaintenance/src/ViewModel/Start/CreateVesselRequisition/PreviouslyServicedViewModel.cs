/*
 * Lets the user pick which components mapped to one vessel inventory item should be added to a
 * service. RefreshAsync takes the inventory id as its parameter and loads the mapped components
 * through the purchasing data service. Each component is wrapped in a row view model, and this
 * view model subscribes to every row's property changes so the add command re-checks whenever a
 * row's selection flips. Running the command broadcasts the selected rows over the default
 * messenger, shows a success alert and closes the view. Cleanup detaches those row handlers before
 * it releases the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class PreviouslyServicedViewModel : BaseNavigationViewModel
    {
        #region Variable
        /// <summary>
        /// Set only by RefreshAsync; a parameter that is not a string becomes null here and is
        /// still passed to the service call.
        /// </summary>
        private string _vesselInventoryId;
        private SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> _mappedComponentList;
        #endregion

        #region Properties
        public SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> MappedComponentList
        {
            get => _mappedComponentList;
            set => Set(() => MappedComponentList, ref _mappedComponentList, value);
        }
        #endregion

        #region Commands
        private RelayCommand _addComponentToServiceCommand;
        public RelayCommand AddComponentToServiceCommand
        {
            get
            {
                // Created lazily on first read; Cleanup nulls the field, and RaiseCommandChanges
                // then skips it.
                return _addComponentToServiceCommand ?? (_addComponentToServiceCommand = new RelayCommand(
                    AddComponentToService, CanAddComponentToService));
            }
        }
        #endregion Commands

        public PreviouslyServicedViewModel() : base("Previously Serviced", "Previously Serviced", (BaseIconViewModel)null)
        {
            // Design-time sample rows only; at run time the list stays null until RefreshAsync
            // loads it.
            if (IsInDesignMode)
            {
                MappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>(Common.Services.Default.NavigationContext.DesignContext());
                MappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
                {
                    ComponentId = "PT00101",
                    ComponentName = "Free fall lifeboat davit",
                    ComponentType = "HDF32 DAVIT",
                    Position = "6509001500",
                    Maker = "BADA HEAVY  INDUSTRIES Co.Ltd",
                    SystemAreaName = "Davits & Davit Winches",
                    WarrantyDate = DateTime.Now.AddYears(1)
                }, Common.Services.Default.NavigationContext.DesignContext()));

                MappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
                {
                    ComponentId = "PT10121",
                    ComponentName = "LMR-03 LIFE & RESCUE BOAT DAVITS",
                    ComponentType = "HDD32 DAVIT",
                    Position = "6509001500",
                    Maker = "HYUNDAI HEAVY IND CO",
                    SystemAreaName = "Davits & Davit Winches",
                    WarrantyDate = DateTime.Now.AddYears(1)
                }, Common.Services.Default.NavigationContext.DesignContext()));

                MappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse()
                {
                    ComponentId = "PT20101",
                    ComponentName = "LIFE BOAT ENGINES",
                    ComponentType = "HB29D1",
                    Position = "6809001500",
                    Maker = "HYUNDAI HEAVY IND CO",
                    SystemAreaName = "Lifeboat Engines",
                    ClassId = "LR"
                }, Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        #region Misc Methods       

        private bool CanAddComponentToService()
        {
            // Enabled only when the list exists and at least one row has IsSelected, so an empty
            // list or a cancelled load keeps it disabled.
            return MappedComponentList != null && MappedComponentList.Any(x => x.IsSelected);
        }

        private void AddComponentToService()
        {
            // Sends a new List snapshot of the selected rows; a receiver gets it only if it
            // registered for List<SearchJobMapComponentResponseViewModel> with this exact token
            // string. The alert and close follow whether or not anything received it.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(MappedComponentList.Where(x => x.IsSelected).ToList(), "Selected Component For Services");
            VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Component added successfully.");
            CloseAfterSave();
        }

        private async Task GetMappedComponentDetail()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<SearchJobMapComponentResponse> componentList = null;

            AddIsBusy();
            try
            {
                // A cancellation is swallowed and leaves componentList null. Any other exception
                // propagates out of this method after the finally block has removed the busy flag.
                componentList = await VMService.DataService.PurchasingDataserviceAPI.GetMappedComponentForService(_vesselInventoryId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result is replaced by an empty collection so the view and
            // CanAddComponentToService still see a non-null list.
            if (componentList != null)
            {
                MappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>(NavigationContext, componentList.Select(x => new SearchJobMapComponentResponseViewModel(x, NavigationContext)));
                // Subscribing to each row is what lets toggling IsSelected re-enable the add
                // command through RaiseCommandChanges.
                MappedComponentList.ToList().ForEach(x => x.PropertyChanged += SelectedComponentItems_PropertyChanged);
            }
            else
            {
                MappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>(NavigationContext);
            }
        }

        private void SelectedComponentItems_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        #endregion

        #region Overridden Methods
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the current id and list untouched and makes no request.
            if (parameter != null)
            {
                _vesselInventoryId = parameter as string;
                await GetMappedComponentDetail();
            }
        }

        public override void RaiseCommandChanges()
        {
            // The field stays null until the command property has been read at least once.
            if (_addComponentToServiceCommand != null)
            {
                _addComponentToServiceCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion Overridden Methods

        #region IDisposable Support

       
        public override void Cleanup()
        {
            if(_mappedComponentList != null)
            {
                // Handlers are removed before the rows are cleaned up, so rows no longer call back
                // into this view model.
                _mappedComponentList.ToList().ForEach(x => x.PropertyChanged -= SelectedComponentItems_PropertyChanged);
                _mappedComponentList.Cleanup();
                _mappedComponentList = null;
            }
            _addComponentToServiceCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
