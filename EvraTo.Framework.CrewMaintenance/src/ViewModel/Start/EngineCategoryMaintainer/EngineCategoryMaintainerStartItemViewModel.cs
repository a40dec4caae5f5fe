/*
 * Shows and saves the main engine rows of one vessel part design, as the detail pane of the engine
 * category maintainer. Each refresh resets the editable collection and loads the engine category
 * lookups. When a navigation parameter is present, it then loads that design's rows and reselects
 * any model id the parameter carried. Save sends only dirty rows to the crewing data service, and
 * Cancel reloads through Refresh. Loads and saves share one current cancellation token that is
 * released and recreated before each run, and command states are re-evaluated after loads and
 * whenever the navigation context's dirty state changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.EngineCategoryMaintainer
{
    public class EngineCategoryMaintainerStartItemViewModel : DetailViewModel<VesselPartDesignDetailViewModel>
    {
        /// <summary>
        /// Created in Initialise and replaced by nothing afterwards; every load, save and command
        /// check works on this one instance, and Cleanup nulls it.
        /// </summary>
        private EngineCategoryEditableCollectionViewModel _crewEngineCategoryEditableCollection;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        public EngineCategoryEditableCollectionViewModel CrewEngineCategoryEditableCollection
        {
            get { return _crewEngineCategoryEditableCollection; }
            set { Set(() => CrewEngineCategoryEditableCollection, ref _crewEngineCategoryEditableCollection, value); }
        }
        public RelayCommand SaveCommand
        {
            // Built on first read, so Cleanup can null it and a later read builds a fresh command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        public EngineCategoryMaintainerStartItemViewModel(INavigationContext context) : base(context)
        {
        }
        /// <summary>
        /// Design-time constructor: fills the collection with a single sample row so the view has
        /// data to show without a data service.
        /// </summary>
        public EngineCategoryMaintainerStartItemViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            var model = new EngineCategoryEditableCollectionViewModel(NavigationContext);
            model.Add(new CrewMainEngineDetailViewModel()
            {
                MainEngineId = "ABC",
                VeselPartDesignTypeDescription = "XYZ",
                ParticularTypeDescription = "PQR",
                EngineCategoryDescription = "Category1"
            });
            CrewEngineCategoryEditableCollection = model;
        }

        private void RefreshGrid()
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// Collects the entities of the dirty rows only, so unchanged rows are never sent; with no
        /// dirty rows the list is empty and the save path reports an error without calling the
        /// service.
        /// </summary>
        private async void Save()
        {
            // Releases and recreates the shared token, the same sequence Refresh uses, so a save
            // and a refresh never hold separate current tokens.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            await SaveMainEngineDetailsAsync(CrewEngineCategoryEditableCollection.Where(x=>x.IsDirty).Select(x => x.Entity).ToList(), token);
        }
        /// <summary>
        /// Result starts false and stays false on an empty list or a cancelled call, so both cases
        /// end in the error alert below rather than the success one.
        /// </summary>
        private async Task SaveMainEngineDetailsAsync(List<CrewMainEngineDetail> crewMainEngineDetails, CancellationToken token)
        {
            bool result = false;
            if (crewMainEngineDetails != null && crewMainEngineDetails.Any())
            {
                // The busy counter is raised only inside this branch and lowered in finally,
                // keeping the calls paired even when the service throws.
                AddIsBusy();
                try
                {
                    if (crewMainEngineDetails != null)
                    {
                        result = await VMService.DataService.CrewingDataserviceAPI.SaveMainEngineDetails(crewMainEngineDetails, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    //Do nothing because _currentCancellationToken has been cancelled.
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
             
            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Main Engine Details saved successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Main Engine Details cannot be saved.");
            }

            // Dirty flags are cleared only when the save succeeded, so failed edits still count as
            // unsaved and the Save button stays enabled.
            if (result && CrewEngineCategoryEditableCollection.Any(x=>x.IsDirty))
            {
                // Copied with ToList before clearing, because clearing flags while the Where query
                // is being enumerated would change its source.
                CrewEngineCategoryEditableCollection.Where(x=>x.IsDirty).ToList().ForEach(x => x.ClearIsDirty());
            }
        }

        /// <summary>
        /// Enabled when the collection exists, at least one row or the collection itself is dirty,
        /// and the module security key grants permission; for example, one dirty row without
        /// permission leaves Save disabled.
        /// </summary>
        private bool CanSave()
        {
            return (CrewEngineCategoryEditableCollection != null && CrewEngineCategoryEditableCollection.Any(x => x.IsDirty )|| (CrewEngineCategoryEditableCollection != null && CrewEngineCategoryEditableCollection.IsDirty)) && VMService.ModuleService.GetSecurityKey("CrewMaintenance", "5969899C-42A3-46BB-B288-0C6DEA833CA7").Permission;
        }

        /// <summary>
        /// Discards edits by reloading from the service with the current parameter rather than
        /// undoing rows one by one.
        /// </summary>
        private void Cancel()
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// Uses the same dirty test as CanSave but without the permission check, so a user who
        /// cannot save can still discard edits.
        /// </summary>
        private bool CanCancel()
        {
            return CrewEngineCategoryEditableCollection != null && (CrewEngineCategoryEditableCollection.Any(x => x.IsDirty) || CrewEngineCategoryEditableCollection.IsDirty);
        }

        /// <summary>
        /// Only commands already created are notified; fields are read directly so this does not
        /// force their creation.
        /// </summary>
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

        /// <summary>
        /// A blank design id skips the load and the command refresh entirely; on cancellation the
        /// list stays null and the collection keeps the empty state that Refresh reset it to.
        /// </summary>
        private async Task SetMainEngineDetailsAsync(string vesselPartDesignId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(vesselPartDesignId))
            {
                List<CrewMainEngineDetail> mainEngineDetail = null;

                AddIsBusy();
                try
                {
                    mainEngineDetail = await VMService.DataService.CrewingDataserviceAPI.GetMainEngineDetails(vesselPartDesignId, token);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing because _currentCancellationToken has been cancelled.
                }
                finally
                {
                    RemoveIsBusy();
                }
                if(mainEngineDetail != null)
                {
                    CrewEngineCategoryEditableCollection.InitCollection(mainEngineDetail);
                }
                
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// On cancellation the lookup list stays null and the collection's existing category list
        /// is left unchanged.
        /// </summary>
        private async Task SetEngineCategoryDetailsAsync(CancellationToken token)
        {
            List<Lookup> engineCategoryDetail = null;

            AddIsBusy();
            try
            {
                engineCategoryDetail = await VMService.DataService.CrewingDataserviceAPI.GetEngineCategoryDetails(token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing because _currentCancellationToken has been cancelled.
            }
            finally
            {
                RemoveIsBusy();
            }
            if(engineCategoryDetail != null)
            CrewEngineCategoryEditableCollection.EngineCategoryDetails = engineCategoryDetail;
            RaiseCommandChanges();
        }
        /// <summary>
        /// Empty ids and a missing collection are ignored, so a refresh without a carried model id
        /// leaves selection to the collection.
        /// </summary>
        public void UpdateSelectedItemByModelId(string modelId)
        {
            if (!string.IsNullOrEmpty(modelId))
            {
                if (CrewEngineCategoryEditableCollection != null)
                {
                    CrewEngineCategoryEditableCollection.SetSelectedItemByModelId(modelId);
                }
            }
        }

        /// <summary>
        /// Creates the collection before any Refresh can run, and subscribes to dirty changes so
        /// Save and Cancel follow edits made anywhere in the navigation context.
        /// </summary>
        public override void Initialise()
        {
            CrewEngineCategoryEditableCollection = new EngineCategoryEditableCollectionViewModel(NavigationContext);
            NavigationContext.IsDirtyChanged += OnNavigationContextIsDirtyChanged;

        }

        private void OnNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The base refresh runs first; everything after it reads NavParameter.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            base.Refresh(parameter);
            string modelId = null;
            // The model id is read once and cleared on the parameter, so a later refresh with the
            // same parameter, such as from Cancel, gets null and does not reapply the selection.
            if (NavParameter != null)
            {
                modelId = NavParameter.ModelId;
                NavParameter.ModelId = null;
            }
            
            // Resetting before loading means a cancelled or failed load leaves an empty collection
            // rather than stale rows from the previous design.
            if (CrewEngineCategoryEditableCollection != null)
            {
                CrewEngineCategoryEditableCollection.Reset();
            }

            if (NavParameter != null)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The category lookups are awaited and assigned before the rows are loaded, and
                // both use the same token, so one cancellation stops both.
                await SetEngineCategoryDetailsAsync(token);

                await SetMainEngineDetailsAsync(NavParameter.Entity.VesselPartDesignTypeId, token);

                // Runs after the rows are in place, since selection by model id searches the
                // loaded rows.
                UpdateSelectedItemByModelId(modelId);

            }
           
        }

        /// <summary>
        /// Commands and the collection are released before the base cleanup; the command getters
        /// would rebuild the commands if read again.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _cancelCommand = null;
            if (_crewEngineCategoryEditableCollection != null)
            {
                _crewEngineCategoryEditableCollection.Cleanup();
                _crewEngineCategoryEditableCollection = null;
            }
            base.Cleanup();
        }
    }
}
