/*
 * Detail pane of the travel-cost screen: it loads the travel costs from the country in
 * NavParameter, lets the user edit them, and saves only the dirty rows. Refresh cleans up the old
 * rows, fetches fresh details, builds a new editable collection, and subscribes to the navigation
 * context's dirty notifications so that Save and Cancel re-evaluate whether they are enabled. Save
 * checks a module permission, sends the changed rows, shows a success or error alert and then
 * reloads. Cancel only reloads, which discards edits. Cleanup unhooks the event and releases the
 * commands and the collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common;
using System.Security.Policy;
using HelloSign;
using System.Linq.Expressions;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.TravelCostMaintainer
{
    public class TravelCostMaintainerStartItemViewModel : DetailViewModel<LookupViewModel>
    {
        #region "PRIVATE VARIABLES"
        private TravelCostEditableCollectionViewModel _crewTravelCostEditableCollection;
        #endregion
        #region PROPERTIES
        public TravelCostEditableCollectionViewModel CrewTravelCostEditableCollection
        {
            get { return _crewTravelCostEditableCollection; }
            set { Set(() => CrewTravelCostEditableCollection, ref _crewTravelCostEditableCollection, value); }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Gets the Save		
        /// </summary>
        /// <value>The SaveCommand</value>
        public RelayCommand SaveCommand
        {
            // The command is created lazily on first read, and RaiseCommandChanges skips
            // notification while it is still null.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _cancelCommand;
        /// <summary>
        /// Gets the Cancel		
        /// </summary>
        /// <value>The CancelCommand</value>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        private RelayCommand _navigateToCopyCommand;
        /// <summary>
        /// Gets the NavigateToCopy		
        /// </summary>
        /// <value>The NavigateToCopyCommand</value>
        public RelayCommand NavigateToCopyCommand
        {
            // This command is always enabled because no can-execute check is supplied.
            get { return _navigateToCopyCommand ?? (_navigateToCopyCommand = new RelayCommand(NavigateToCopy)); }
        }

        #endregion

        public TravelCostMaintainerStartItemViewModel(INavigationContext context) : base(context)
        {

        }

        public TravelCostMaintainerStartItemViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        private async void Save()
        {
            // Without the permission the method does nothing: no save, no alert and no reload.
            bool saveCheckListStatus = VMService.ModuleService.GetSecurityKey("CrewMaintenance", "AD99A88C-25A4-46A4-A970-0F88CCC8D709").Permission;

            if (saveCheckListStatus)
            {
                try
                {
                // Only dirty rows are sent. Each row is tagged with the shown country's Identifier
                // as CountryFrom, and the row's own id, CountryId, description and cost are copied
                // across.
                await SaveTravelCostDetailsAsync(
                    CrewTravelCostEditableCollection.Where(cost => cost.IsDirty).Select(cost =>
                       new CrewTravelCostDetail
                       {
                           TravelCostId = cost.TravelCostId,
                           CountryFrom = NavParameter.Identifier,
                           CountryId = cost.CountryId,
                           CountryDescription = cost.CountryDescription,
                           TravelCost = cost.TravelCost
                       }).ToList()
                       );
                }
                catch (Exception)
                {
                    // The error alert has already been shown by SaveTravelCostDetailsAsync.
                }
                
                // This reloads whether the save succeeded or threw, so the edited rows are
                // replaced by freshly loaded ones in both cases.
                this.Refresh(base.Parameter);
            }
            
        }
        private async Task SaveTravelCostDetailsAsync(List<CrewTravelCostDetail> changedCrewTravelCosts)
        {
            // The result stays false when the list is null or the call throws, so the finally
            // block shows the error alert in both cases. On an exception the alert appears before
            // the exception reaches Save.
            bool result = false;
            try
            {
                // The busy state is raised before the call and lowered in finally, which keeps the
                // two paired even when the request fails.
                AddIsBusy();
                if (changedCrewTravelCosts != null)
                {
                    result = await VMService.DataService.CrewingDataserviceAPI.SaveCrewTravelCostDetails(changedCrewTravelCosts, CreateCurrentCancelationToken());
                }
            }

            finally
            {
                RemoveIsBusy();
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Travel cost details saved successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Travel cost details cannot be saved.");
                }
            }
        }
        private bool CanSave()
        {
            // Saving is enabled when any row or the collection itself is dirty. A null collection
            // compares as null rather than true and yields false.
            return CrewTravelCostEditableCollection?.Any(x => x.IsDirty) == true || CrewTravelCostEditableCollection?.IsDirty == true;
        }

        private void Cancel()
        {
            this.Refresh(base.Parameter);
        }

        private bool CanCancel()
        {
            // Cancel follows the same rule as CanSave, so Save and Cancel become available
            // together.
            return CrewTravelCostEditableCollection?.Any(x => x.IsDirty) == true || CrewTravelCostEditableCollection?.IsDirty == true;
        }

        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }
        }

        private void NavigateToCopy()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToCopyTravelCostMaintainer(NavigationContext);
        }
        /// <summary>
        /// Refresh is async void, so callers cannot await the reload; the code after the first
        /// await runs once the fetch returns.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            base.Refresh(parameter);

            if (CrewTravelCostEditableCollection != null)
            {
                // The old rows are cleaned up before the fetch. If the fetch is cancelled or
                // returns null, the cleaned-up collection stays in place.
                CrewTravelCostEditableCollection.CleanupItems();
            }


            if (NavParameter != null)
            {
                // Releases the previous request's token before a new one is created for this
                // fetch.
                ReleaseCurrentCancelationToken();

                List<CrewTravelCostDetail> travelCostDetails = null;
                this.AddIsBusy();
                try
                {
                    travelCostDetails = await VMService.DataService.CrewingDataserviceAPI.GetCrewTravelCostDetail(base.NavParameter.Identifier, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                // A fresh collection is created for each successful load instead of reusing the
                // old one.
                if(travelCostDetails != null)
                {
                    CrewTravelCostEditableCollection = new TravelCostEditableCollectionViewModel(NavigationContext);
                    CrewTravelCostEditableCollection.InitCollection(travelCostDetails);
                }
                // This runs after the collection is replaced so that the commands re-read the
                // dirty state from the new rows.
                RaiseCommandChanges();

            }

            if (NavigationContext != null)
            {
                // Removing the handler before adding it keeps a single subscription however many
                // times Refresh runs.
                this.NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
                this.NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;
            }
        }

        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // The commands are nulled so that RaiseCommandChanges skips them. A later read of a
            // command property creates a new command.
            this.NavigationContext.IsDirtyChanged -= OnNavigationContextIsDirtyChanged;
            _saveCommand = null;
            _navigateToCopyCommand = null;
            _cancelCommand = null;

            if (CrewTravelCostEditableCollection != null) {
                CrewTravelCostEditableCollection.Cleanup();
                CrewTravelCostEditableCollection = null;
            }
            base.Cleanup();
        }
    }
}
