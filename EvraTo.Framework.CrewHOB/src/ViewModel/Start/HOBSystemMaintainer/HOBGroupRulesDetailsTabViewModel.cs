/*
 * Backs the rules tab of a HOB group screen: on selection it builds one view model per vessel of
 * the group, each seeded with the group's report rules for that vessel, and it opens a mapping
 * dialog for either the selected vessel or all vessels. The dialog answers through a save callback
 * that copies the edited rule collections onto the matching vessels, adds or removes entries in
 * the group entity's rule list, and marks the tab dirty. A static list of active master rules is
 * shared by every instance of the tab. It is loaded only while null, handed to the dialog, and
 * reloaded when a string message arrives on the save token. GetHobGroupDetailsForSave gathers
 * every vessel's mapped and unmapped rule entities for persisting.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewHOB;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    public class HOBGroupRulesDetailsTabViewModel : TabItemViewModel<CrewPoolSummaryViewModel>
    {
        /// <summary>
        /// The group whose Entity supplies CrewPoolVessels and HobGroupReportRules; both the vessel
        /// list and every rule edit read or write this entity.
        /// </summary>
        private CrewPoolDetailViewModel _hobGroupDetails;
        /// <summary>
        /// Static, so every tab instance shares it; null means not loaded, which is the only state
        /// in which InitialiseStaticActiveMasterRulesListAsync fetches it.
        /// </summary>
        private static System.Collections.Generic.List<HobReportMasterRuleDetails> _allActiveMasterRules;

        private SpecialisedObservableCollection<CrewVesselDetailViewModel> _selectedVesselList;
        private CrewVesselDetailViewModel _selectedVessel;
        private RelayCommand _mapVesselRulesCommand;
        private RelayCommand _mapAllVesselRulesCommand;

        public SpecialisedObservableCollection<CrewVesselDetailViewModel> SelectedVesselList
        {
            get { return _selectedVesselList; }
            set { Set(() => SelectedVesselList, ref _selectedVesselList, value); }
        }

        public CrewVesselDetailViewModel SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }

        }

        public RelayCommand MapVesselRulesCommand
        {
            get
            {
                // Created on first access; its can-execute result is re-queried in
                // RaiseCommandChange when the tab is selected.
                return _mapVesselRulesCommand ?? (_mapVesselRulesCommand = new RelayCommand(MapRulesToVessel,
                    CanMapRulesToVessel));
            }
        }

        public RelayCommand MapAllVesselRulesCommand
        {
            get
            {
                return _mapAllVesselRulesCommand ?? (_mapAllVesselRulesCommand = new RelayCommand(MapRulesToAllVessel,
                    CanMapRulesToAllVessel));
            }
        }

        public HOBGroupRulesDetailsTabViewModel(INavigationContext navigationContext,
            CrewPoolDetailViewModel hobGroupDetails) : base(navigationContext, "RULES", true, false)
        {
            _hobGroupDetails = hobGroupDetails;
            // A string sent with this token makes every registered tab reload the shared master
            // rules; Cleanup unregisters with the same token and handler.
            Messenger.Default.Register<string>(this, "HOBRulesSaveDetailsToken", ResetActiveMasterRulesList);
        }

        /// <summary>
        /// Returns one flat list with each vessel's mapped entities followed by its unmapped ones,
        /// e.g. vessel A with 2 mapped and 1 unmapped plus vessel B with 1 mapped gives 4 entities
        /// in that order; with no vessels the list is empty, not null.
        /// </summary>
        public System.Collections.Generic.List<HobGroupReportRuleDetails> GetHobGroupDetailsForSave()
        {
            var details = new System.Collections.Generic.List<HobGroupReportRuleDetails>();
            if (SelectedVesselList != null && SelectedVesselList.Any())
            {
                foreach (var vessel in SelectedVesselList)
                {
                    //save Mapped vessel rules 
                    if (vessel.VesselReportRules != null && vessel.VesselReportRules.Any())
                    {
                        details.AddRange(vessel.VesselReportRules.Select(x => x.Entity).ToList());
                    }
                    //unmap vessel rules 
                    if (vessel.UnMappedVesselRules != null && vessel.UnMappedVesselRules.Any())
                    {
                        details.AddRange(vessel.UnMappedVesselRules.Select(x => x.Entity).ToList());
                    }
                }
            }
            return details;
        }

        //map rules
        private bool CanMapRulesToVessel()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// IsForMultipleVessel false tells the save callback to cast what it gets back to a single
        /// CrewVesselDetailViewModel; the dialog receives the shared master rule list itself.
        /// </summary>
        private void MapRulesToVessel()
        {
           //Open popup for mapping rules to vessel
            var navigationParam = new HOBGroupNavigationParameter
            {
                SharedObjectSelectedVessels = SelectedVessel,
                HobGroupId = _hobGroupDetails?.CrewPoolId,
                IsForMultipleVessel = false,
                SharedObjectMasterRulesRules = _allActiveMasterRules,
                OnSavePerformed = OnSaveHobGroupVesselRulesDetails
            };
            VMService.ModuleNavigationService.CrewHOBNavigation.NavigateMapHOBGroupVesselRulesDialogView(NavigationContext, navigationParam);
        }

        /// <summary>
        /// Called by the dialog; vesselDetails is a list or a single vessel depending on
        /// isForMultipleVessel, and nothing changes when it is null or no vessels are loaded.
        /// </summary>
        private void OnSaveHobGroupVesselRulesDetails(object vesselDetails, bool isForMultipleVessel)
        {
            if (vesselDetails != null && SelectedVesselList != null && SelectedVesselList.Any())
            {
                if (_hobGroupDetails?.Entity != null)
                {
                    // Creates the group's rule list before any Add below, so a group that had no
                    // rules can receive its first ones.
                    if (_hobGroupDetails.Entity.HobGroupReportRules == null)
                    {
                        _hobGroupDetails.Entity.HobGroupReportRules =
                            new System.Collections.Generic.List<HobGroupReportRuleDetails>();
                    }          
                }

                if (isForMultipleVessel)
                {
                    // Vessels returned by the dialog that have no VesselId match in
                    // SelectedVesselList are skipped.
                    var vesselList = vesselDetails as System.Collections.Generic.List<CrewVesselDetailViewModel>;
                    foreach (var vessel in vesselList)
                    {
                        var selectedVessel =
                            SelectedVesselList.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                        if (selectedVessel != null)
                        {
                            // Replaces the tab vessel's collection with the dialog's edited one so
                            // the tab shows the new mapping.
                            selectedVessel.VesselReportRules = vessel.VesselReportRules;
                            // A rule entity is appended only when no group entry has the same
                            // VesselId and ReportRuleMasterId, e.g. group (V1, M5) and dialog
                            // rules (V1, M5) and (V1, M7) add only the M7 entity.
                            foreach (var rules in vessel.VesselReportRules)
                            {
                                //added new rule
                                var existingRules = _hobGroupDetails.Entity.HobGroupReportRules.FirstOrDefault(x =>
                                    x.VesselId == rules.VesselId && x.ReportRuleMasterId == rules.ReportRuleMasterId);
                                if (existingRules == null)
                                {
                                    _hobGroupDetails.Entity.HobGroupReportRules.Add(rules.Entity);
                                }
                            }

                            //unmap deleted rules
                            if (vessel.UnMappedVesselRules != null && vessel.UnMappedVesselRules.Any())
                            {
                                // Each unmapped rule is taken out of the group list only if a
                                // group entry with the same vessel and master rule pair is found.
                                foreach (var unmappedRules in vessel.UnMappedVesselRules)
                                {
                                    var existingRules = _hobGroupDetails.Entity.HobGroupReportRules.FirstOrDefault(x =>
                                        x.VesselId == unmappedRules.VesselId &&
                                        x.ReportRuleMasterId == unmappedRules.ReportRuleMasterId);
                                    if (existingRules != null)
                                    {
                                        _hobGroupDetails.Entity.HobGroupReportRules.Remove(unmappedRules.Entity);
                                    }
                                }

                            }
                        }
                    }
                    // After a multi-vessel save the selection moves back to the first vessel.
                    SelectedVessel = SelectedVesselList.FirstOrDefault();
                }
                else
                {
                    // Single-vessel path: same add and unmap steps, then the selection stays on
                    // the edited vessel.
                    var updatedVesselDetails = vesselDetails as CrewVesselDetailViewModel;
                    var selectedVessel =
                        SelectedVesselList.FirstOrDefault(x => x.VesselId == updatedVesselDetails.VesselId);
                    if (selectedVessel != null)
                    {
                        selectedVessel.VesselReportRules = updatedVesselDetails.VesselReportRules;
                        foreach (var rules in updatedVesselDetails.VesselReportRules)
                        {
                            //added new rule
                            var existingRules = _hobGroupDetails.Entity.HobGroupReportRules.FirstOrDefault(x =>
                                x.VesselId == rules.VesselId && x.ReportRuleMasterId == rules.ReportRuleMasterId);
                            if (existingRules == null)
                            {
                                _hobGroupDetails.Entity.HobGroupReportRules.Add(rules.Entity);
                            }
                        }

                        //unmap deleted rules
                        if (updatedVesselDetails.UnMappedVesselRules != null &&
                            updatedVesselDetails.UnMappedVesselRules.Any())
                        {
                            foreach (var unmappedRules in updatedVesselDetails.UnMappedVesselRules)
                            {
                                var existingRules = _hobGroupDetails.Entity.HobGroupReportRules.FirstOrDefault(x =>
                                    x.VesselId == unmappedRules.VesselId &&
                                    x.ReportRuleMasterId == unmappedRules.ReportRuleMasterId);
                                if (existingRules != null)
                                {
                                    _hobGroupDetails.Entity.HobGroupReportRules.Remove(unmappedRules.Entity);
                                }
                            }

                        }

                        SelectedVessel = selectedVessel;
                    }
                }
                // Flags unsaved changes only when the outer guard passed and the callback did its
                // work.
                AddIsDirty();
            }
        }

        //map rules to all vessel
        private bool CanMapRulesToAllVessel()
        {
            // Mapping to all vessels needs at least one vessel loaded by OnSelected.
            return SelectedVesselList != null && SelectedVesselList.Any();
        }

        private void MapRulesToAllVessel()
        {
            //Open popup for mapping rules to vessel
            var navigationParam = new HOBGroupNavigationParameter
            {
                SharedObjectSelectedVessels = SelectedVesselList.ToList(),
                HobGroupId = _hobGroupDetails?.CrewPoolId,
                IsForMultipleVessel = true,
                SharedObjectMasterRulesRules = _allActiveMasterRules,
                OnSavePerformed = OnSaveHobGroupVesselRulesDetails
            };
            VMService.ModuleNavigationService.CrewHOBNavigation.NavigateMapHOBGroupVesselRulesDialogView(NavigationContext, navigationParam);

        }

        /// <summary>
        /// Wired to the list's selected-item event in OnSelected; a null selection is ignored, so
        /// SelectedVessel keeps the last vessel.
        /// </summary>
        private void OnSelectedVesselChanges(CrewVesselDetailViewModel vesselDetail)
        {
            if (vesselDetail != null)
            {
                SelectedVessel = vesselDetail;
            }
        }

        /// <summary>
        /// Gives each vessel only the group rules with its VesselId, e.g. group rules for V1, V1,
        /// V2 give vessel V1 two rule view models; a vessel with none gets an empty collection,
        /// never null.
        /// </summary>
        private CrewVesselDetailViewModel CreatVesselViewModel(CrewVesselDetail vesselDetail,
            System.Collections.Generic.List<HobGroupReportRuleDetails> hobGroupReportRules)
        {
            var vesselVm = new CrewVesselDetailViewModel(vesselDetail, NavigationContext);
            //initial vessel rules
            if (hobGroupReportRules != null && hobGroupReportRules.Any(x => x.VesselId == vesselDetail.VesselId))
            {
                vesselVm.VesselReportRules = new SpecialisedObservableCollection<HobGroupReportRuleDetailsViewModel>(
                    NavigationContext, hobGroupReportRules.Where(x => x.VesselId == vesselDetail.VesselId).Select(x =>
                        new HobGroupReportRuleDetailsViewModel(x, NavigationContext)).ToList());

            }
            else
            {
                vesselVm.VesselReportRules = new SpecialisedObservableCollection<HobGroupReportRuleDetailsViewModel>(NavigationContext);

            }
            // Called after VesselReportRules is assigned, since it works on that collection.
            vesselVm.InitialsedVesselReportList();
            // Lets rule removals made inside the vessel view model also reach the group entity's
            // rule list.
            vesselVm.OnSelectedVesselRulesUnmapped += OnReportRulesUnmappedFromSelectedVessel;
            return vesselVm;
        }

        /// <summary>
        /// Removes each unmapped rule from the group's list when its vessel and master rule pair is
        /// present; does nothing without a selected vessel, an empty input, or an empty group rule
        /// list.
        /// </summary>
        private void OnReportRulesUnmappedFromSelectedVessel(
            System.Collections.Generic.List<HobGroupReportRuleDetailsViewModel> unmappedReportRules)
        {
            if (SelectedVesselList != null && SelectedVesselList.SelectedItem != null && unmappedReportRules != null 
                && unmappedReportRules.Any() && _hobGroupDetails.Entity.HobGroupReportRules != null && _hobGroupDetails.Entity.HobGroupReportRules.Any())
            {
                foreach (var unmappedRules in unmappedReportRules)
                {
                    var existingRules = _hobGroupDetails.Entity.HobGroupReportRules.FirstOrDefault(x =>
                        x.VesselId == unmappedRules.VesselId &&
                        x.ReportRuleMasterId == unmappedRules.ReportRuleMasterId);
                    if (existingRules != null)
                    {
                        _hobGroupDetails.Entity.HobGroupReportRules.Remove(unmappedRules.Entity);
                    }

                }
            }
        }

        private void RaiseCommandChange()
        {
            // The getters create the commands on demand, so both exist here and both re-query
            // their can-execute state.
            if (MapAllVesselRulesCommand != null)
            {
                MapAllVesselRulesCommand.RaiseCanExecuteChanged();
            }

            if (MapVesselRulesCommand != null)
            {
                MapVesselRulesCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Returns immediately if another instance or an earlier call already filled the shared
        /// list.
        /// </summary>
        public async Task InitialiseStaticActiveMasterRulesListAsync()
        {
            //initialise master ruleslist only when value not found
            if (_allActiveMasterRules == null)
            {
                // Releases the previous token before creating a new one for this fetch.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // The true argument is passed straight to the data service; its meaning is
                    // defined there.
                    _allActiveMasterRules =
                        await VMService.DataService.CrewingDataserviceAPI.GetHobReportMasterRuleDetailsList(
                            true,
                            token);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled fetch leaves the list null so the next call tries again; other
                    // exceptions propagate to the caller.
                    _allActiveMasterRules = null;
                }
                finally
                {
                    // Pairs with AddIsBusy so the busy indicator is released on success,
                    // cancellation or error.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// async void because it is the messenger handler; the message string is not used, and any
        /// message on the token forces a reload.
        /// </summary>
        private async void ResetActiveMasterRulesList(string masterRuleId)
        {
            if (_allActiveMasterRules != null)
            {
                // Clear empties the shared list object itself, so any holder of the same reference
                // sees it empty, before nulling the field lets the loader fetch a new one.
                _allActiveMasterRules.Clear();
                _allActiveMasterRules = null;
            }
            await InitialiseStaticActiveMasterRulesListAsync();
        }

        public override async void Refresh(CrewPoolSummaryViewModel parameter)
        {
            // Master rules are loaded before the base refresh runs.
            await InitialiseStaticActiveMasterRulesListAsync();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Rebuilds the vessel view models from the entity each time the tab is selected, reusing
        /// the existing collection object.
        /// </summary>
        protected override void OnSelected()
        {
            if (_hobGroupDetails?.Entity != null &&
                _hobGroupDetails.Entity.CrewPoolVessels != null &&
                _hobGroupDetails.Entity.CrewPoolVessels.Any())
            {

                //initial Selected vessel list
                if (SelectedVesselList == null)
                {
                    SelectedVesselList =
                        new SpecialisedObservableCollection<CrewVesselDetailViewModel>(NavigationContext);
                }
                SelectedVesselList.Clear();
                SelectedVesselList.AddRange(_hobGroupDetails.Entity.CrewPoolVessels.Select(x => CreatVesselViewModel(x,_hobGroupDetails.Entity.HobGroupReportRules)).ToList());
                SelectedVesselList.OnSelectedItemChanged += OnSelectedVesselChanges;
                if (SelectedVesselList != null && SelectedVesselList.Any())
                {
                    // Selecting the first vessel raises OnSelectedItemChanged, which sets
                    // SelectedVessel and so enables MapVesselRulesCommand.
                    SelectedVesselList.SelectedItem = SelectedVesselList.FirstOrDefault();
                }

            }
            RaiseCommandChange();
            base.OnSelected();
        }

        /// <summary>
        /// Clears the shared list for all instances so the next load fetches it again; instance
        /// Cleanup leaves it untouched.
        /// </summary>
        public static void CleanupStaticData()
        {
            _allActiveMasterRules = null;
        }

        public override void Cleanup()
        {
            // Unregistering first stops a save message from starting a reload while the tab is
            // being torn down.
            Messenger.Default.Unregister<string>(this, "HOBRulesSaveDetailsToken", ResetActiveMasterRulesList);
            if (_hobGroupDetails != null)
            {
                _hobGroupDetails.Cleanup();
                _hobGroupDetails = null;
            }
            if (SelectedVesselList != null)
            {
                SelectedVesselList.Cleanup();
                SelectedVesselList = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel.Cleanup();
                SelectedVessel = null;
            }
            _mapVesselRulesCommand = null;
            base.Cleanup();
        }
    }
}
