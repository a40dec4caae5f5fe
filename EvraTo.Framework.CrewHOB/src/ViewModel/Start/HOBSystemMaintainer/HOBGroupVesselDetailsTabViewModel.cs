/*
 * Keeps two vessel collections for one HOB group's vessel tab: the vessels still available to add
 * (VesselList) and the vessels already in the group (HOBGroupVessels). Refresh loads a static list
 * of all vessels once through the data service and fills the available list from GetClone copies
 * of it. It then rebuilds the group list from a clone of the group detail entity, drops group
 * vessels from the available list and links each collection's VesselsToRemoveList to the other.
 * Search and Clear rebuild the available list from the same static list. Before a save,
 * ValidateHobGropuVesselDetails checks date ranges and GetHobGroupDetailsForSave builds the list
 * to persist, marking removed vessels as cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewHOB.ViewModel.Data;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Tab view model titled "VESSEL" whose Refresh receives a CrewPoolSummaryViewModel; the group
    /// being edited comes from the CrewPoolDetailViewModel passed to the constructor.
    /// </summary>
    public class HOBGroupVesselDetailsTabViewModel : TabItemViewModel<CrewPoolSummaryViewModel>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HOBGroupVesselDetailsTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">
        /// The navigation Context.
        /// </param>
        /// <param name="hobGroupDetails">
        /// The hobGroupDetails.
        /// </param>
        public HOBGroupVesselDetailsTabViewModel(INavigationContext navigationContext, CrewPoolDetailViewModel hobGroupDetails) : base(
            navigationContext, "VESSEL", true, false)
        {
            // Refresh does nothing of its own while this is null, and Cleanup cleans it up and
            // nulls it.
            _hobGroupDetails = hobGroupDetails;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method to validate hob Group vessels data
        /// </summary>
        /// <returns>
        /// True if valid
        /// </returns>
        public bool ValidateHobGropuVesselDetails()
        {
            // Stays true, so the result is true when HOBGroupVessels is null or empty or when
            // every vessel passes both checks.
            bool isValid = true;

            if (HOBGroupVessels != null && HOBGroupVessels.Any())
            {
                foreach (var vessel in HOBGroupVessels)
                {
                    // An end date without a start date is rejected, for example start null and end
                    // 5 March; a start without an end is accepted.
                    if (!vessel.VesselStartDate.HasValue && vessel.VesselEndDate.HasValue)
                    {
                        // The alert is shown once and the method returns at the first bad vessel,
                        // so later vessels are not checked.
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Cannot save these changes! Invalid Hob Group Vessel details.");
                        return false;
                    }
                    else if (vessel.VesselStartDate.HasValue && vessel.VesselEndDate.HasValue)
                    {
                        // Only the Date parts are compared, so start 10 March 14:00 with end 10
                        // March 09:00 gives equal dates and passes.
                        if (vessel.VesselEndDate.Value.Date < vessel.VesselStartDate.Value.Date)
                        {
                            VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Cannot save these changes! Invalid Hob Group Vessel details.");
                            return false;
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Method to get the details of crew hob group for save
        /// </summary>
        /// <returns>
        /// HOB group vessles list
        /// </returns>
        public List<CrewVesselDetail> GetHobGroupDetailsForSave()
        {
            //// Cancel of the vessel delete from hob group.
            List<CrewVesselDetail> hobGropVessels = new List<CrewVesselDetail>();

            if (HOBGroupVessels != null)
            {
                // The current group vessels' entities go into the result first; removed vessels
                // are appended after them.
                hobGropVessels.AddRange(HOBGroupVessels.Select(x => x.Entity).ToList());

                // Only removed vessels whose entity has a non-blank CrewPoolVesselId are
                // considered; removed vessels without one are left out of the result.
                if (VesselList != null && VesselList.VesselListDeletedFromHobGroup != null && VesselList.VesselListDeletedFromHobGroup.Any(x => x.Entity != null && !string.IsNullOrWhiteSpace(x.Entity.CrewPoolVesselId)))
                {
                    var deletedVessels = VesselList.VesselListDeletedFromHobGroup.Where(x => x.Entity != null && !string.IsNullOrWhiteSpace(x.Entity.CrewPoolVesselId)).Select(x => x.Entity).ToList();
                    // The join below matches removed vessels to current group vessels by VesselId,
                    // which finds a vessel that was removed and then added back. Each match yields
                    // the removed entry's CrewPoolVesselId with the current entry's dates and
                    // IsCancelled false.
                    if (deletedVessels != null && deletedVessels.Any())
                    {
                        // Code to save cancel vessel IsCancelled false in hob
                        var commonData = deletedVessels.Join(
                            hobGropVessels,
                            deletedVessel => deletedVessel.VesselId,
                            addedVessel => addedVessel.VesselId,
                             (deletedVessel, addedVessel) => new
                             {
                                 CrewPoolVesselId = deletedVessel.CrewPoolVesselId,
                                 VesselId = addedVessel.VesselId,
                                 IsCancelled = false,
                                 VesselStartDate = addedVessel.VesselStartDate,
                                 VesselEndDate = addedVessel.VesselEndDate
                             }).ToList();

                        if (commonData != null && commonData.Any())
                        {
                            // Matched vessels leave deletedVessels so they are not marked
                            // cancelled below. Example: removed A and B, group now holds A; the
                            // result is the group entities, a new A detail with the old
                            // CrewPoolVesselId, then B with IsCancelled true.
                            deletedVessels.RemoveAll(x => commonData.Select(y => y.VesselId).Contains(x.VesselId));

                            // save hob not cancel vessel giving cancel false
                            hobGropVessels.AddRange(commonData
                                .Select(i => new CrewVesselDetail
                                { CrewPoolVesselId = i.CrewPoolVesselId, VesselId = i.VesselId, IsCancelled = i.IsCancelled, VesselStartDate = i.VesselStartDate, VesselEndDate = i.VesselEndDate })
                                .ToList());

                            // Remove all the vessels save with false in IsCancelled
                            deletedVessels.RemoveAll(x => commonData.Select(y => y.VesselId).Contains(x.VesselId));
                        }

                        // save deleted vessel as IsCancel true
                        if (deletedVessels.Any())
                        {
                            // Every removed vessel that was not added back is flagged IsCancelled
                            // before being appended.
                            deletedVessels.ToList().ForEach(x => x.IsCancelled = true);

                            hobGropVessels.AddRange(deletedVessels);
                        }
                    }
                }
            }

            // An empty list is returned when HOBGroupVessels is null.
            return hobGropVessels;
        }

        /// <summary>
        /// Method to Set all crew pool vessels
        /// </summary>
        /// <returns>
        /// The async Task
        /// </returns>
        public async Task SetAllVessel()
        {
            // The busy flag is removed in finally, so it is cleared even when loading throws;
            // cancellation is swallowed and any other exception propagates afterwards.
            AddIsBusy();

            try
            {
                await InitialiseStaticAllVesselListAsync();
            }
            catch (OperationCanceledException)
            {
                // do nothing. This should be called only when resetting the token.
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method to Initialise Crew Pool VesselList
        /// </summary>
        /// <returns>
        /// The async Task
        /// </returns>
        public async Task InitialiseStaticAllVesselListAsync()
        {
            // _allVesselList is static, so only the first call across all instances fetches; later
            // calls reuse it until CleanupStaticData or a cancelled fetch sets it back to null.
            if (_allVesselList == null)
            {
                // Cancels the previous request token
                ReleaseCurrentCancelationToken();

                // Generates a new token as the previous was canceled. Do not reuse expired token.
                CancellationToken token = CreateCurrentCancelationToken();

                // Requests every vessel with IsHOBGroups set, using the fresh token so a newer
                // request can cancel this one.
                CrewVesselRequest filter = new CrewVesselRequest { IsAllVessels = true, IsHOBGroups = true };
                try
                {
                    _allVesselList = await VMService.DataService.CrewingDataserviceAPI.GetCrewVesselDetails(filter, token);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled fetch leaves the cache null, so the next call fetches again.
                    _allVesselList = null;
                }
            }
        }

        /// <summary>
        /// Method to set available vessels list
        /// </summary>
        /// <param name="allVesselList">
        /// The allVesselList
        /// </param>
        public void SetAvailableVesselslist(List<CrewVesselDetail> allVesselList)
        {
            // Null or empty input clears the available list instead of rebuilding it, so a search
            // with no match shows nothing.
            if (allVesselList != null && allVesselList.Any())
            {
                if (VesselList == null)
                {
                    // Created here the first time; a new collection is not linked to
                    // HOBGroupVessels until Refresh sets VesselsToRemoveList.
                    VesselList = new CrewPoolVesselCollectionsViewModel(NavigationContext, false);
                }

                if (VesselList != null && VesselList.Any())
                {
                    VesselList.Clear();
                }

                // Available items are built with false as the fourth argument, whereas group items
                // in Refresh use true, and they can be dropped but are not planning cells.
                VesselList.AddRange(allVesselList.Select(x => new CrewPoolVesselViewModel(x, NavigationContext, _vesselList.SelectionChangeAction, false, null) { CanDropVessel = true, IsPlanningCell = false }));

                if (HOBGroupVessels != null && HOBGroupVessels.Any())
                {
                    // Vessels already in the group are removed by VesselId, so a vessel appears in
                    // only one of the two lists.
                    VesselList.RemoveRange(VesselList.Where(x => HOBGroupVessels.Select(y => y.VesselId).ToList().Contains(x.VesselId)).ToList());
                }
            }
            else
            {
                if (VesselList != null)
                {
                    VesselList.Clear();
                }
            }
        }
        /// <summary>
        /// HOBGroupVessels_CollectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HOBGroupVessels_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Runs on any change to the group collection; while HOBGroupVessels does not report
            // IsDirty, each item is marked dirty and the detail entity's CrewPoolVessels is
            // replaced with the group entities, or null when the group is empty.
            if(HOBGroupVessels != null && !HOBGroupVessels.IsDirty)
            {
                HOBGroupVessels.ToList().ForEach(x => { x.AddIsDirty(); });
                if(_hobGroupDetails != null && _hobGroupDetails.Entity != null)
                {
                    _hobGroupDetails.Entity.CrewPoolVessels = HOBGroupVessels != null && HOBGroupVessels.Any() ? HOBGroupVessels.Select(x => x.Entity).ToList() : null;
                }
            }
            // Marks the available items dirty in the same way, skipped when VesselList already
            // reports IsDirty.
            if(VesselList != null && !VesselList.IsDirty)
            {
                VesselList.ToList().ForEach(x => x.AddIsDirty());
            }
        }
        /// <summary>
        /// Method to Search Vessel
        /// </summary>
        private void SearchVessel()
        {
            // Case-insensitive substring match on VesselName over the static list; a blank search
            // name leaves the current list as it is.
            if (_allVesselList != null && !string.IsNullOrWhiteSpace(SearchVesselName))
            {
                SetAvailableVesselslist(_allVesselList.GetClone().Where(x => x.VesselName.ToLower().Contains(SearchVesselName.ToLower())).ToList());
            }
        }

        /// <summary>
        /// Method to clear search
        /// </summary>
        private void Clear()
        {
            // Restores the full available list but leaves SearchVesselName as typed.
            if (_allVesselList != null)
            {
                SetAvailableVesselslist(_allVesselList.GetClone());
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets vesselList
        /// </summary>
        public CrewPoolVesselCollectionsViewModel VesselList
        {
            get
            {
                return _vesselList;
            }

            set
            {
                // Set stores the value and notifies bound views, as do the other setters below.
                Set(() => VesselList, ref _vesselList, value);
            }
        }

        /// <summary>
        /// Gets or sethobGroupVessels
        /// </summary>
        public CrewPoolVesselCollectionsViewModel HOBGroupVessels
        {
            get
            {
                return _hobGroupVessels;
            }

            set
            {
                Set(() => HOBGroupVessels, ref _hobGroupVessels, value);
            }
        }

        /// <summary>
        /// Gets or sets SearchVesselName
        /// </summary>
        public string SearchVesselName
        {
            get
            {
                return _searchVesselName;
            }
            set
            {
                Set(() => SearchVesselName, ref _searchVesselName, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether CanEditHobGroupDetails
        /// </summary>
        public bool CanEditHobGroupDetails
        {
            get
            {
                return _canEditHobGroupDetails;
            }

            set
            {
                Set(() => CanEditHobGroupDetails, ref _canEditHobGroupDetails, value);
            }
        }

        /// <summary>
        /// Gets ClearCommand
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                // Created lazily on first access and reused after that; SearchCommand below works
                // the same way.
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        /// <summary>
        /// Gets SearchCommand
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchVessel));
            }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Group detail view model from the constructor; its Entity is the source Refresh clones
        /// and the target the CollectionChanged handler writes back to.
        /// </summary>
        private CrewPoolDetailViewModel _hobGroupDetails;

        /// <summary>
        /// All vessel list (Static List)
        /// </summary>
        private static List<CrewVesselDetail> _allVesselList;

        /// <summary>
        /// VesselList
        /// </summary>
        private CrewPoolVesselCollectionsViewModel _vesselList;

        /// <summary>
        /// HOBGroupVessels
        /// </summary>
        private CrewPoolVesselCollectionsViewModel _hobGroupVessels;

        /// <summary>
        /// VesselName for search
        /// </summary>
        private string _searchVesselName;

        /// <summary>
        /// CanEditHobGroupDetails
        /// </summary>
        private bool _canEditHobGroupDetails;

        /// <summary>
        /// ClearCommand for resetting search criteria
        /// </summary>
        private RelayCommand _clearCommand;

        /// <summary>
        /// Search command to search vessel
        /// </summary>
        private RelayCommand _searchCommand;

        #endregion

        #region Reset

        /// <summary>
        /// Refresh all page based on parameters
        /// </summary>
        /// <param name="parameter">
        /// The parameters.
        /// </param>
        public override async void Refresh(CrewPoolSummaryViewModel parameter)
        {
            // Steps run in order: clear the search, await the all-vessel load, fill the available
            // list, rebuild the group list, then clear dirty flags; being async void, callers are
            // not awaited.
            if(_hobGroupDetails != null)
            {
                // Clearing the search first means the list rebuilt below is the full list,
                // matching an empty search box.
                SearchVesselName = null;
                await SetAllVessel();
                if(_allVesselList != null)
                {
                    // This filter uses the old HOBGroupVessels, or none, which is why the new
                    // group's vessels are removed again further down.
                    SetAvailableVesselslist(_allVesselList.GetClone());
                }
                
                if(_hobGroupDetails.Entity != null && _hobGroupDetails.Entity.CrewPoolVessels != null)
                { 
                    if(HOBGroupVessels != null)
                    {
                        // The old collection is unhooked and cleaned up first so it no longer
                        // writes into the detail entity.
                        HOBGroupVessels.CollectionChanged -= HOBGroupVessels_CollectionChanged;
                        HOBGroupVessels.Cleanup();
                        HOBGroupVessels = null;
                    }
                    HOBGroupVessels = new CrewPoolVesselCollectionsViewModel(NavigationContext, false);
                    // Working on a clone keeps _hobGroupDetails.Entity unchanged until the
                    // CollectionChanged handler writes the group back.
                    CrewPoolDetail data =  _hobGroupDetails.Entity.GetClone();

                    HOBGroupVessels.AddRange(data.CrewPoolVessels
                                        .Select(x => new CrewPoolVesselViewModel(x, NavigationContext, HOBGroupVessels.SelectionChangeAction, true, null) { CanDropVessel = true}));
                    // Hooked after AddRange, so the initial fill neither marks items dirty nor
                    // writes back to the entity.
                    HOBGroupVessels.CollectionChanged += HOBGroupVessels_CollectionChanged;
                    if(VesselList != null && VesselList.Any())
                    {
                        // Removes the new group's vessels from the available list by VesselId, so
                        // a vessel appears in only one list.
                        var vesselToRemove = data.CrewPoolVessels.Select(y => y.VesselId).ToList();

                        VesselList.RemoveRange(VesselList.Where(x => vesselToRemove.Contains(x.VesselId)).ToList());
                    }
                    if (VesselList != null)
                    {
                        // Each list's VesselsToRemoveList points at the other list.
                        VesselList.VesselsToRemoveList = HOBGroupVessels;
                    }
                    HOBGroupVessels.VesselsToRemoveList = VesselList;
                    if (HOBGroupVessels != null && HOBGroupVessels.Any())
                    {
                        // The first group vessel is selected.
                        HOBGroupVessels.SelectedItem = HOBGroupVessels.FirstOrDefault();
                    }
                }
                // When the navigation context is dirty after the reload, the dirty flags on both
                // lists' items and on the context are cleared.
                if(NavigationContext != null && NavigationContext.IsDirty)
                {
                    if (HOBGroupVessels != null)
                    {
                        HOBGroupVessels.ToList().ForEach(x => x.ClearIsDirty());
                    }
                    if (VesselList != null)
                    {
                        VesselList.ToList().ForEach(x => x.ClearIsDirty());
                    }
                    NavigationContext.ClearIsDirty();
                }    
            }
            // Called whether or not group details were set.
            base.Refresh(parameter);
        }

        /// <summary>
        /// To reset static method data references
        /// </summary>
        public static void CleanupStaticData()
        {
            // The next InitialiseStaticAllVesselListAsync call in any instance fetches the list
            // again.
            _allVesselList = null;
        }
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up the available list and the group details and nulls them before the base
            // cleanup; the static vessel list is left for CleanupStaticData.
            if (VesselList != null)
            {
                _vesselList.Cleanup();
                _vesselList = null;
            }
            if (_hobGroupDetails != null)
            {
                _hobGroupDetails.Cleanup();
                _hobGroupDetails = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
