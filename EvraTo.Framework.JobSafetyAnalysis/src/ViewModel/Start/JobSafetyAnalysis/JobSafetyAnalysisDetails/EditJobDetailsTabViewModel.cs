/*
 * Backs the "JOB DETAILS" tab used to edit a job safety analysis record. It wraps the job's entity
 * in SharedObject, then loads lookups and builds the tab's lists from the saved entity: crew,
 * system area, components, office approvals (permits) and safety precautions. The constructor
 * seeds the crew lookup, starts the asynchronous loaders without waiting for them, and builds the
 * component lists at once. Edits made afterwards mark the tab dirty and call the
 * RaiseCommandChanges callback so the owner can re-check its commands. Components picked elsewhere
 * arrive through the "ComponentMapped" messenger token and are merged into the lists. Cleanup
 * unregisters that handler and tears every list down.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Resources.ViewUIObject;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    public class EditJobDetailsTabViewModel : TabItemViewModel<JSAJobDetailViewModel>
    {
        /// <summary>
        /// Callback supplied by the owning view model and called after any user edit. Most call
        /// sites invoke it without a null check, so it must be set whenever an edit can happen.
        /// CleanupDetails sets it to null.
        /// </summary>
        public Action RaiseCommandChanges;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// View model over the job entity being edited. Most loaders read the saved data from
        /// SharedObject.Entity and also write the restored values back into it.
        /// </summary>
        private JSAJobDetailViewModel _sharedObject;
        private SpecialisedObservableCollection<Lookup> _systemAreaList;
        private SpecialisedObservableCollection<JSAComponentDetailViewModel> _components;
        private CrewLookupControlViewModel _crewLookup;
        private ComponentCollectionViewModel _componentCollectionList;
        private ComponentDetailsScrollCollectionViewModel _componentList;
        private int _precautionCount;
        private SpecialisedObservableCollection<LookupEntityWrapper> _precautionList;
        private List<LookupViewModel> _permitTypeList;
        private string _otherSafetyPrecaution;
        private OfficeApprovalCollectionViewModel _officeApprovalCollection;
        private SearchJobMapComponentResponseViewModel _selectedComponent;
        private JSAAttributeDetailViewModel _selectedOfficeApproval;
        /// <summary>
        /// True while the initial load runs, so values restored from the saved record do not count
        /// as user edits. It is cleared only at the end of GetAttributeList, which runs only when
        /// the job has a vessel id.
        /// </summary>
        private bool _isInitialLoad = true;
        private string _jobNumber;

        /// <summary>
        /// Both commands are created lazily by their getters. RaiseCommandChange checks these
        /// fields so that notifying does not create a command.
        /// </summary>
        private RelayCommand _removeComponentCommand;
        private RelayCommand _removeOffApprovalCommand;

        public JSAJobDetailViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public SpecialisedObservableCollection<Lookup> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }

            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        public SpecialisedObservableCollection<JSAComponentDetailViewModel> Components
        {
            get
            {
                return _components;
            }

            set
            {
                Set(() => Components, ref _components, value);
            }
        }

        public CrewLookupControlViewModel CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }

        public ComponentCollectionViewModel ComponentCollectionList
        {
            get
            {
                return _componentCollectionList;
            }

            set
            {
                Set(() => ComponentCollectionList, ref _componentCollectionList, value);
            }
        }

        public ComponentDetailsScrollCollectionViewModel ComponentList
        {
            get
            {
                return _componentList;
            }

            set
            {
                Set(() => ComponentList, ref _componentList, value);
            }
        }

        public int PrecautionCount
        {
            get
            {
                return _precautionCount;
            }
            set
            {
                Set(() => PrecautionCount, ref _precautionCount, value);
            }
        }

        public SpecialisedObservableCollection<LookupEntityWrapper> PrecautionList
        {
            get
            {
                return _precautionList;
            }

            set
            {
                Set(() => PrecautionList, ref _precautionList, value);
            }
        }

        public List<LookupViewModel> PermitTypeList
        {
            get
            {
                return _permitTypeList;
            }

            set
            {
                Set(() => PermitTypeList, ref _permitTypeList, value);
            }
        }

        public string OtherSafetyPrecaution
        {
            get
            {
                return _otherSafetyPrecaution;
            }
            set
            {
                // Set returns true only when the value actually changed. Assigning the same text,
                // or assigning during the initial load, therefore neither marks the tab dirty nor
                // notifies the owner.
                if (Set(() => OtherSafetyPrecaution, ref _otherSafetyPrecaution, value) && !_isInitialLoad)
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public OfficeApprovalCollectionViewModel OfficeApprovalCollection
        {
            get
            {
                return _officeApprovalCollection;
            }

            set
            {
                Set(() => OfficeApprovalCollection, ref _officeApprovalCollection, value);
            }
        }

        public SearchJobMapComponentResponseViewModel SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }

            set
            {
                // RaiseCommandChange runs even when Set reports no change, so the remove buttons
                // are re-evaluated on every assignment.
                Set(() => SelectedComponent, ref _selectedComponent, value);
                RaiseCommandChange();
            }
        }

        public JSAAttributeDetailViewModel SelectedOfficeApproval
        {
            get
            {
                return _selectedOfficeApproval;
            }

            set
            {
                // Selecting a permit row enables or disables RemoveOffApprovalCommand through
                // CanRemoveOffApproval.
                Set(() => SelectedOfficeApproval, ref _selectedOfficeApproval, value);
                RaiseCommandChange();
            }
        }

        public string JobNumber
        {
            get
            {
                return _jobNumber;
            }

            set
            {
                Set(() => JobNumber, ref _jobNumber, value);
            }
        }

        public RelayCommand RemoveComponentCommand
        {
            get
            {
                return _removeComponentCommand ?? (_removeComponentCommand = new RelayCommand(RemoveComponent, CanRemoveComponent));
            }
        }

        public RelayCommand RemoveOffApprovalCommand
        {
            get
            {
                return _removeOffApprovalCommand ?? (_removeOffApprovalCommand = new RelayCommand(RemoveOffApproval, CanRemoveOffApproval));
            }
        }

        /// <summary>
        /// Wraps the given entity in a new SharedObject and builds empty component and approval
        /// collections. Loading starts only when the selected vessel has a non-blank id.
        /// RaiseCommandChanges is assigned after loading starts; the loaders use it only after
        /// their awaits.
        /// </summary>
        public EditJobDetailsTabViewModel(INavigationContext context, JsaJobDetailResponseViewModel jobDetails, JSAJobDetailViewModel sharedObject, Action raiseCommandChanges) : base(context, "JOB DETAILS", true, true)
        {
            // The handler is keyed by the "ComponentMapped" token, and Cleanup unregisters the
            // same token and handler. Without that, the messenger would keep calling into a
            // torn-down instance.
            Messenger.Default.Register<ComponentDetailsScrollCollectionViewModel>(this, "ComponentMapped", ComponentAdded);
            SharedObject = new JSAJobDetailViewModel(sharedObject.Entity, NavigationContext, false);
            _vesselId = jobDetails.SelectedVessel.Identifier;
            _vesselName = jobDetails.SelectedVessel.DisplayText;
            JobNumber = jobDetails.JobNumber;
            ComponentCollectionList = new ComponentCollectionViewModel(NavigationContext, _vesselId, _vesselName);
            ComponentList = new ComponentDetailsScrollCollectionViewModel(NavigationContext, "");
            OfficeApprovalCollection = new OfficeApprovalCollectionViewModel(NavigationContext);
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                ReleaseCurrentCancelationToken();
                // One token is shared by all three loaders that GetJobDetails starts, so
                // cancelling it stops the whole initial load together.
                CancellationToken CancelToken = GetCurrentCancellationToken();
                CrewLookup = new CrewLookupControlViewModel(NavigationContext, SelectedCrew);
                CrewLookup.VesselId = _vesselId;
                GetJobDetails(CancelToken);
            }
            RaiseCommandChanges = raiseCommandChanges;
           
            if (SharedObject != null)
            {
                SharedObject.SetStartMarkDirty();
                // Any property change on the job, including the date and time fields, copies the
                // proposed start and end into the approval collection and lets the owner re-check
                // its commands.
                SharedObject.PropertyChanged += SharedObject_PropertyChanged;
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer. It uses a design-time navigation context and
        /// fills in sample lists only when IsInDesignMode is true.
        /// </summary>
        public EditJobDetailsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "JOB DETAILS", true, true)
        {
            if (IsInDesignMode)
            {
                GetDummyData();
            }
        }

        /// <summary>
        /// Only delegates to the base class. The tab keeps the state it built in the constructor.
        /// </summary>
        public override void Refresh(JSAJobDetailViewModel parameter)
        {
            base.Refresh(parameter);

        }

        private void SharedObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            setOffApprovalDetails();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Builds the approval start instant by adding the start time's time of day to the start
        /// date. For example, a date at midnight plus a time of 14:30 gives that day at 14:30. If
        /// the date already carries a time part, the two are summed. Each value is copied only when
        /// its inputs are non-null, so the collection keeps its previous value otherwise.
        /// </summary>
        private void setOffApprovalDetails()
        {
            if (OfficeApprovalCollection != null)
            {
                if(SharedObject?.ProposedStartDate != null && SharedObject?.ProposedStartTime != null)
                OfficeApprovalCollection.ProposedStartDate = SharedObject.ProposedStartDate + SharedObject.ProposedStartTime.Value.TimeOfDay;
                if (SharedObject?.EstimatedEndDate != null)
                OfficeApprovalCollection.EstimatedEndDate = SharedObject.EstimatedEndDate;
            }
        }


        private bool CanRemoveComponent()
        {
            return SelectedComponent != null;
        }

        /// <summary>
        /// The removal runs inside the confirmation callback. A null answer (dialog dismissed) or
        /// false does nothing.
        /// </summary>
        private void RemoveComponent()
        {
            VMService.DialogService.Confirm("Are you sure to remove the selected component ?", obj =>
            {
                if (obj.HasValue && obj.Value)
                {
                    JSAComponentDetailViewModel jSAComponentDetailViewModel = new JSAComponentDetailViewModel(NavigationContext);
                    // Looks up the tracking entry whose PtrId equals the selected row's
                    // ComponentId. Both lists are keyed this way, so removing from each keeps them
                    // in step.
                    jSAComponentDetailViewModel = ComponentCollectionList.Where(x => x.PtrId == SelectedComponent.ComponentId).FirstOrDefault();
                    ComponentCollectionList.Remove(jSAComponentDetailViewModel);
                    ComponentList.Remove(SelectedComponent);
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            });
        }

        private bool CanRemoveOffApproval()
        {
            return SelectedOfficeApproval != null;
        }
        private void RemoveOffApproval()
        {
            // The confirmation result is a nullable bool, and only an explicit true removes the
            // selected permit and marks the tab dirty.
            VMService.DialogService.Confirm("Are you sure to remove the selected permit ?", obj =>
            {
                if (obj.HasValue && obj.Value)
                {
                    OfficeApprovalCollection.Remove(SelectedOfficeApproval);
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            });
        }



        /// <summary>
        /// Seeds the crew lookup and starts the lookup loaders. It then rebuilds the component
        /// lists from the saved entity on the calling thread. The loaders run on their own, so the
        /// component lists can be filled before the lookups arrive.
        /// </summary>
        private void GetJobDetails(CancellationToken token)
        {
            if(_vesselId != null)
            {
                // Builds a crew search result from the crew names and id stored on the job. The
                // lookup therefore shows the saved crew member without running a search.
                CrewLookup.SelectedItem = new BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(new CrewSearchResult()
                {
                    LastName = SharedObject.CrewLastName,
                    FirstName = SharedObject.CrewForeName,
                    CrewId = SharedObject.CrewId
                },NavigationContext));
                // Task.WhenAll is not awaited, so the three loaders run concurrently and this
                // method returns while they are still pending. Each loader handles its own
                // cancellation and busy state.
                Task.WhenAll(new Task[] { GetSystemAreaDetails(token,_vesselId), GetSystemAreaPath(token), GetAttributeList(token) });
            }
            if (SharedObject.Entity.ComponentList != null && SharedObject.Entity.ComponentList.Any())
            {
                // Soft-deleted components are skipped. Each remaining component becomes a full
                // detail view model in Components, which CanSave and ClearItemIsDirty inspect.
                Components = new SpecialisedObservableCollection<JSAComponentDetailViewModel>(SharedObject.Entity.ComponentList.Where(x=>x.IsDeleted == false).Select(x => new JSAComponentDetailViewModel(x, NavigationContext)));
                if (Components != null)
                {
                    foreach (JSAComponentDetailViewModel component in Components)
                    {
                        // For every saved component, two entries are made. One is a display row in
                        // ComponentList keyed by ComponentId. The other is a tracking entry in
                        // ComponentCollectionList holding only PtrId. RemoveComponent and
                        // ComponentAdded rely on the two ids matching.
                        SearchJobMapComponentResponseViewModel components = new SearchJobMapComponentResponseViewModel(NavigationContext, false);
                        components.ComponentId = component.PtrId;
                        components.ComponentName = component.ComponentName;
                        components.ComponentType = component.Model;
                        components.ClassId = component.ClassCode;
                        components.Position = component.Position;
                        components.Maker = component.Maker;
                        ComponentList.Add(components);
                        JSAComponentDetailViewModel componentEntity = new JSAComponentDetailViewModel(NavigationContext, false);
                        componentEntity.PtrId = component.PtrId;
                        ComponentCollectionList.Add(componentEntity);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the attribute lookup and splits it into safety precautions and office approval
        /// permit types. It builds the permit collection and precaution list, then restores the
        /// saved selections from SharedObject.Entity.AttributeList. It ends by recomputing
        /// PrecautionCount and clearing _isInitialLoad.
        /// </summary>
        private async Task GetAttributeList(CancellationToken cancelToken)
        {
            if (PrecautionList == null)
            {
                PrecautionList = new SpecialisedObservableCollection<LookupEntityWrapper>();
            }
            this.PrecautionList.Cleanup();
            // The busy counter is raised before the call and always lowered in finally, so a
            // failed or cancelled call does not leave the tab busy.
            this.AddIsBusy();
            List<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeLookup> result = new List<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeLookup>();
            try
            {
                // On cancellation the result stays an empty list. Nothing is populated, but
                // PrecautionCount is still recomputed and the initial-load flag is still cleared
                // below.
                result = await this.VMService.DataService.VesselJSAService.GetJSAAttributeLookup(cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Both lists come from one lookup result. Each lookup row is kept according to
                // whether its JslLookupCode equals the description text of the SafetyPrecaution or
                // OfficeApproval enum member.
                SpecialisedObservableCollection<JSAAttributeLookupViewModel> SafetyPrecautions = new SpecialisedObservableCollection<JSAAttributeLookupViewModel>(result.Select(x => new JSAAttributeLookupViewModel(x, NavigationContext, false)).Where(x => x.JslLookupCode == (EvraTo.DataServices.Shared.Enumerations.@Vessel.JSAAttributeLookupType.SafetyPrecaution).GetDescription()));
                SpecialisedObservableCollection<JSAAttributeLookupViewModel> OfficeApprovals = new SpecialisedObservableCollection<JSAAttributeLookupViewModel>(result.Select(x => new JSAAttributeLookupViewModel(x, NavigationContext, false)).Where(x => x.JslLookupCode == (EvraTo.DataServices.Shared.Enumerations.@Vessel.JSAAttributeLookupType.OfficeApproval).GetDescription()));
                PermitTypeList = new List<LookupViewModel>();
                if (OfficeApprovals != null && OfficeApprovals.Any())
                {
                    foreach (JSAAttributeLookupViewModel approval in OfficeApprovals)
                    {
                        Lookup approvalData = new Lookup();
                        approvalData.Identifier = approval.JslId;
                        approvalData.Description = approval.JslName;
                        PermitTypeList.Add(new LookupViewModel(approvalData, this.NavigationContext));
                    }
                    // An "Other" permit type keyed by Constant.OtherID is appended after the real
                    // permit types. It is added only when at least one office approval lookup
                    // exists.
                    Lookup otherData = new Lookup();
                    otherData.Identifier = Constant.OtherID;
                    otherData.Description = "Other";
                    PermitTypeList.Add(new LookupViewModel(otherData, this.NavigationContext));
                }
                // Replaces the empty collection made in the constructor with one that knows the
                // permit types and reports edits through RaiseCommandChanges.
                // setOffApprovalDetails fills its dates only on the next SharedObject change.
                OfficeApprovalCollection = new OfficeApprovalCollectionViewModel(NavigationContext, null, PermitTypeList, false, RaiseCommandChanges);

                {
                    if (SafetyPrecautions != null && SafetyPrecautions.Any())
                    {
                        foreach (JSAAttributeLookupViewModel precaution in SafetyPrecautions)
                        {
                            Lookup precautionData = new Lookup();
                            precautionData.Identifier = precaution.JslId;
                            precautionData.Description = precaution.JslName;
                            // Each precaution wrapper calls OnPrecautionSelectionChanged when its
                            // selection changes, which keeps PrecautionCount and the dirty state
                            // current.
                            PrecautionList.Add(new LookupEntityWrapper(precautionData, this.NavigationContext, OnPrecautionSelectionChanged)
                            {
                                IsInitialLoad = false,
                            });
                        }
                    }
                    if (SharedObject.Entity.AttributeList != null && SharedObject.Entity.AttributeList.Any())
                    {
                        // The check counts soft-deleted office approval rows as well, but the loop
                        // below adds only the non-deleted ones. SetEntity is called after each
                        // add.
                        if (SharedObject.Entity.AttributeList.Where(x => x.AttributeType == (EvraTo.DataServices.Shared.Enumerations.@Vessel.JSAAttributeLookupType.OfficeApproval).GetDescription() && x.AttributeType != null).Any())
                        {
                            foreach (var approval in SharedObject.Entity.AttributeList.Where(x => x.AttributeType == (EvraTo.DataServices.Shared.Enumerations.@Vessel.JSAAttributeLookupType.OfficeApproval).GetDescription() && x.AttributeType != null && x.IsDeleted == false))
                            {
                                OfficeApprovalCollection.Add(new JSAAttributeDetailViewModel(approval, NavigationContext));
                                OfficeApprovalCollection.SetEntity();
                            }

                            // Only the first non-deleted attribute that has a permit number but no
                            // JslId is converted into an "Other" permit. All three queries below
                            // find that same row, because the filter looks only at PermitNumber,
                            // JslId and IsDeleted, and JslId is set last. Further such rows are
                            // left unchanged.
                            if (SharedObject.Entity.AttributeList.Where(x => x.PermitNumber != null && x.JslId == null && x.IsDeleted == false).Any())
                            {
                                SharedObject.Entity.AttributeList.Where(x => x.PermitNumber != null && x.JslId == null && x.IsDeleted == false).FirstOrDefault().AttributeName = Constant.OtherID;
                                SharedObject.Entity.AttributeList.Where(x => x.PermitNumber != null && x.JslId == null && x.IsDeleted == false).FirstOrDefault().AttributeType = (EvraTo.DataServices.Shared.Enumerations.@Vessel.JSAAttributeLookupType.OfficeApproval).GetDescription();
                                var attribute = SharedObject.Entity.AttributeList.Where(x => x.PermitNumber != null && x.JslId == null && x.IsDeleted == false).FirstOrDefault();
                                attribute.JslId = Constant.OtherID;
                                OfficeApprovalCollection.Add(new JSAAttributeDetailViewModel(attribute, NavigationContext));
                            }
                            // Subscribed only after all saved permits are added, so the restored
                            // rows are already in place before duplicate handling is set up.
                            OfficeApprovalCollection.SubscribeIsDuplicateAction();
                        }

                        if (SharedObject.Entity.AttributeList.Where(x => x.AttributeType == (EvraTo.DataServices.Shared.Enumerations.@Vessel.JSAAttributeLookupType.SafetyPrecaution).GetDescription() && x.AttributeType != null).Any())
                        {
                            // Saved precautions are matched to the lookup by display text: a
                            // wrapper is selected when its Description equals a saved, non-deleted
                            // attribute's AttributeName. A lookup row whose name differs from the
                            // saved text stays unselected.
                            var Precautions = SharedObject.Entity.AttributeList.Where(x => x.IsDeleted == false && x.AttributeType == (EvraTo.DataServices.Shared.Enumerations.@Vessel.JSAAttributeLookupType.SafetyPrecaution).GetDescription()
                            && x.JslId != null).ToList();
                            if (PrecautionList != null)
                            {
                                foreach (var Precaution in PrecautionList)
                                {
                                    if (Precautions.Any(x => x.AttributeName == Precaution.Description))
                                    {
                                        // IsInitialLoad is set to true before the selection flag
                                        // is set on each matched wrapper.
                                        Precaution.IsInitialLoad = true;
                                        Precaution.IsPrecautionSelected = true;
                                    }
                                }
                            }
                            
                        }
                        // The free-text precaution detail is reset and the job's dirty state is
                        // cleared. Changes made to the entity during restoration then do not count
                        // as user edits.
                        SharedObject.OtherSafetyPrecaution = new EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail();
                        SharedObject.ClearIsDirty();
                        // A saved attribute with neither a permit number nor a JslId holds the
                        // free-text precaution. The ?. covers the case where only deleted rows of
                        // that kind exist, which yields null. Assigning the setter here does not
                        // mark dirty, because _isInitialLoad is still true.
                        if (SharedObject.Entity.AttributeList.Where(x => x.PermitNumber == null && x.JslId == null).Any())
                        {
                            OtherSafetyPrecaution = SharedObject.Entity.AttributeList.Where(x => x.PermitNumber == null && x.JslId == null && x.IsDeleted == false).FirstOrDefault()?.Other;
                        }


                    }
                }
            }
            // Recomputed from the entity after all selection flags are set, so any counting done
            // while the flags were restored is replaced. For example, three precaution rows with a
            // JslId, one of them deleted, give a count of 2. With no attribute list the count is
            // 0.
            PrecautionCount = SharedObject.Entity.AttributeList?.Where(x => x.AttributeType == (EvraTo.DataServices.Shared.Enumerations.@Vessel.JSAAttributeLookupType.SafetyPrecaution).GetDescription() && x.JslId != null && x.IsDeleted == false).Count() ?? 0;
            _isInitialLoad = false;
        }

        /// <summary>
        /// Keeps PrecautionCount in step with user toggles: a count of 2 becomes 3 when one more
        /// precaution is ticked, and 1 when one is cleared. The tab is marked dirty only when the
        /// wrapper itself reports a change.
        /// </summary>
        private void OnPrecautionSelectionChanged(LookupEntityWrapper selectedItem)
        {
            if (selectedItem.IsPrecautionSelected)
            {
                this.PrecautionCount++;
            }
            else
            {
                this.PrecautionCount--;
            }

            if (selectedItem.IsDirty)
            {
                AddIsDirty();
                RaiseCommandChanges();
            }
        }

        private async Task GetSystemAreaDetails(CancellationToken token, string vesselId)
        {
            this.AddIsBusy();
            try
            {
                // The whole list is replaced on success. If the call is cancelled, the previous
                // list, possibly null, is kept.
                this.SystemAreaList = new SpecialisedObservableCollection<Lookup>(await this.VMService.DataService.VesselServiceCoreAPI.GetSystemAreaDetail(vesselId, token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Builds the readable system area path for the job's saved area, and does nothing when the
        /// job has no area id.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(SharedObject.SystemAreaId))
            {
                this.AddIsBusy();

                List<EvraTo.Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse> areaPathList = new List<EvraTo.Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse>();
                try
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(SharedObject.SystemAreaId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
                if (areaPathList != null && areaPathList.Any())
                {
                    // Entries are ordered by Index from highest to lowest and joined with " > ".
                    // For example, A at index 0, B at 1 and C at 2 give "C > B > A".
                    SharedObject.SystemAreaPath = string.Join(" > ", areaPathList.OrderByDescending(x => x.Index).Select(x => x.SystemArea));
                }
            }
        }
        private void GetDummyData()
        {
            ComponentList = new ComponentDetailsScrollCollectionViewModel(NavigationContext, "");
        }
        /// <summary>
        /// Writes the current user's display name into CreatedBy, and only when one is available. A
        /// cancelled or blank result leaves CreatedBy as it was.
        /// </summary>
        async Task GetLoggedInUser(CancellationToken token)
        {
            User reportedBy = null;
            this.AddIsBusy();
            try
            {
                reportedBy = await this.VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                SharedObject.CreatedBy = reportedBy.UserDisplayName;
            }
        }
        /// <summary>
        /// Callback passed to the crew lookup. A selection copies the crew id, rank, names and full
        /// name (as Responsibility) into the job. A null selection clears only CrewId, and the
        /// other crew fields keep their previous values.
        /// </summary>
        private void SelectedCrew(BaseScrollItem<CrewSearchResultViewModel> selectedCrew)
        {
            if (SharedObject != null && selectedCrew != null && selectedCrew.Entity != null)
            {
                SharedObject.CrewId = selectedCrew.Entity.CrewId;
                SharedObject.RankId = selectedCrew.Entity.Rank;
                SharedObject.CrewForeName = selectedCrew.Entity.FirstName;
                SharedObject.CrewLastName = selectedCrew.Entity.LastName;
                SharedObject.Responsibility = selectedCrew.Entity.FullName;
            }
            else
            {
                SharedObject.CrewId = null;
            }
        }

        /// <summary>
        /// Re-evaluates only the commands that already exist. A command not yet created reads its
        /// CanExecute state when it is first bound.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_removeComponentCommand != null)
                RemoveComponentCommand.RaiseCanExecuteChanged();
            if (_removeOffApprovalCommand != null)
                RemoveOffApprovalCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Messenger handler for the "ComponentMapped" token. It merges the received components
        /// into the display list without duplicating ComponentId values and adds a tracking entry
        /// per new id. It then selects the first row and marks the tab dirty, even when every
        /// received component was already present.
        /// </summary>
        private void ComponentAdded(ComponentDetailsScrollCollectionViewModel componentList)
        {
            if (ComponentList == null)
            {
                ComponentList = new ComponentDetailsScrollCollectionViewModel(NavigationContext, "");
            }
            if (componentList != null)
            {
                foreach (SearchJobMapComponentResponseViewModel component in componentList)
                {
                    if (!ComponentList.Any(x => x.ComponentId == component.ComponentId))
                    {
                        ComponentList.Add(component);
                    }
                    // A tracking entry is added only when no entry with that PtrId exists yet.
                    if (!ComponentCollectionList.Any(x => x.PtrId == component.ComponentId))
                    {
                        JSAComponentDetailViewModel jSAComponentDetails = new JSAComponentDetailViewModel(NavigationContext);
                        jSAComponentDetails.PtrId = component.ComponentId;
                        ComponentCollectionList.Add(jSAComponentDetails);
                    }
                }
            }
            SelectedComponent = ComponentList.FirstOrDefault();
            AddIsDirty();
            RaiseCommandChanges();
        }
        /// <summary>
        /// The tab counts as changed when the job, the component details, the permit collection,
        /// the precaution list or the tab itself is dirty.
        /// </summary>
        public bool CanSave()
        {
            return SharedObject.IsDirty
                || (Components != null && Components.IsDirty)
                || OfficeApprovalCollection.IsDirty
                || PrecautionList.IsDirty
                || IsDirty;
        }
        /// <summary>
        /// Resets the dirty state of every child object and collection and then the tab's own flag.
        /// PermitTypeList is also emptied rather than just reset, so the permit types are gone
        /// afterwards.
        /// </summary>
        public void ClearItemIsDirty()
        {
            if(CrewLookup != null)
            CrewLookup.ClearIsDirty();
            if(SystemAreaList != null)
            SystemAreaList.ClearIsDirty();
            if(ComponentCollectionList != null)
                ComponentCollectionList.ClearIsDirty();
            if(SelectedComponent != null)
            SelectedComponent.ClearIsDirty();
            if(ComponentList != null)
            {
                ComponentList.ToList().ForEach(x => x.ClearIsDirty());
                ComponentList.ClearIsDirty();
            }
            if(OfficeApprovalCollection != null)
            {
                OfficeApprovalCollection.ToList().ForEach(x => x.ClearIsDirty());
                OfficeApprovalCollection.ClearIsDirty();
            }
            if(SelectedOfficeApproval !=null)
            SelectedOfficeApproval.ClearIsDirty();
            if (PermitTypeList != null)
            {
                PermitTypeList.ToList().ForEach(x => x.ClearIsDirty());
                PermitTypeList.Clear();
            }
            if (PrecautionList != null)
            {
                PrecautionList.ToList().ForEach(x => x.ClearIsDirty());
                PrecautionList.ClearIsDirty();
            }
            if(SharedObject !=null)
            SharedObject.ClearIsDirty();
            if (Components != null)
            {
                Components.ToList().ForEach(x => x.ClearIsDirty());
                Components.ClearIsDirty();
            }
            ClearIsDirty();
        }
        /// <summary>
        /// Unregisters with the same token and handler used in the constructor, then drops the
        /// cached commands. CleanupDetails tears down the children before the base class cleans up.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<ComponentDetailsScrollCollectionViewModel>(this, "ComponentMapped", ComponentAdded);
            if (_removeComponentCommand != null)
            {
                _removeComponentCommand = null;
            }
            if (_removeOffApprovalCommand != null)
            {
                _removeOffApprovalCommand = null;
            }
            CleanupDetails();
            base.Cleanup();
        }

        /// <summary>
        /// Each child is cleaned up and its property set to null. SharedObject's PropertyChanged
        /// handler is detached first, so tearing the job down does not call back into
        /// setOffApprovalDetails or the owner's callback.
        /// </summary>
        private void CleanupDetails()
        {
            if (CrewLookup != null)
            {
                CrewLookup.CleanupItems();
                CrewLookup.Cleanup();
            }
            if (SharedObject != null)
            {
                SharedObject.PropertyChanged -= SharedObject_PropertyChanged;
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (RaiseCommandChanges != null)
            {
                RaiseCommandChanges = null;
            }
            if (SystemAreaList != null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList = null;
            }
            if (ComponentCollectionList != null)
            {
                ComponentCollectionList.CleanupItems();
                ComponentCollectionList.Cleanup();
                ComponentCollectionList = null;
            }
            if (SelectedComponent != null)
            {
                SelectedComponent.Cleanup();
                SelectedComponent = null;
            }
            if (ComponentList != null)
            {
                ComponentList.CleanupItems();
                ComponentList.Cleanup();
                ComponentList = null;
            }
            if (OfficeApprovalCollection != null)
            {
                OfficeApprovalCollection.CleanupItems();
                OfficeApprovalCollection.Cleanup();
                OfficeApprovalCollection = null;
            }
            if (SelectedOfficeApproval != null)
            {
                SelectedOfficeApproval.Cleanup();
                SelectedOfficeApproval = null;
            }
            if (PermitTypeList != null)
            {
                PermitTypeList = null;
            }
            if (PrecautionList != null)
            {
                PrecautionList.CleanupItems();
                PrecautionList.Cleanup();
                PrecautionList = null;
            }
            if(Components != null)
            {
                Components.Cleanup();
                Components = null;
            }
        }
    }
}
