/*
 * Backs the spare parts tab when adding jobs. It loads a task's non-deleted spare part entries
 * into RequiredSpareList, lets the user tick, remove or link further parts, and writes the list
 * back into the task's TaskSparePart entries when SetSave is called. Linked parts arrive as a
 * messenger message registered under this tab's ID, which is the same token handed to the
 * link-spare navigation. IsAllSelected and the remove command's can-execute are refreshed after
 * each list or selection change. Edits mark the tab dirty and invoke the OnPropertiesChanged
 * callback, and Cleanup unregisters the message and releases the list and commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobResourceRequiredSpareTabViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Optional callback that MakeTabDirty invokes after AddIsDirty, so an owner can react to
        /// edits on this tab. It is nulled in Cleanup.
        /// </summary>
        public Action OnPropertiesChanged;
        /// <summary>
        /// Vessel and component IDs are only kept to pass to the link-spare navigation.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        #endregion
        #region Properties
        /// <summary>
        /// Task whose Entity.TaskSparePart entries are read on construction and rewritten by
        /// SetSave.
        /// </summary>
        private ScheduleTaskViewModel _resourceDetails;
        public ScheduleTaskViewModel ResourceDetails
        {
            get
            {
                return _resourceDetails;
            }
            set
            {
                Set(() => ResourceDetails, ref _resourceDetails, value);
            }
        }

        /// <summary>
        /// Holds the spare rows shown in the tab, built from the task, added from link messages,
        /// and shrunk by RemoveSpares.
        /// </summary>
        private SpecialisedObservableCollection<SearchPartResponseViewModel> _requiredSpareList;
        public SpecialisedObservableCollection<SearchPartResponseViewModel> RequiredSpareList
        {
            get
            {
                return _requiredSpareList;
            }
            set
            {
                Set(() => RequiredSpareList, ref _requiredSpareList, value);
            }
        }
        private bool _isAllSelected;
        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }
            set
            {
                // MvvmLight's Set returns true only when the value actually changes, so ticking
                // the header applies select-all or clear-all once. Code that recalculates the flag
                // writes _isAllSelected directly instead, so it never triggers this.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    SelectAllRequiredSpares();
                }
            }
        }

        private RelayCommand _linkSpareCommand;
        public RelayCommand LinkSpareCommand
        {
            get
            {
                // Created lazily on first access and reused until Cleanup drops it.
                return _linkSpareCommand ?? (_linkSpareCommand = new RelayCommand(NavigateLinkSpare));
            }
        }
        private RelayCommand _removeSpareCommand;
        public RelayCommand RemoveSpareCommand
        {
            get
            {
                // Can-execute is CanRemoveSpare, so the button is enabled only while at least one
                // row is selected. RaiseCommandChanges must be called whenever selection or the
                // list changes.
                return _removeSpareCommand ?? (_removeSpareCommand = new RelayCommand(RemoveSpares, CanRemoveSpare));
            }
        }
        #endregion
        public JobResourceRequiredSpareTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string vesselId, string componentId, ScheduleTaskViewModel resourceDetails)
            : base(navigtionContext, "SPARE PARTS", canChangeTabOnDirty, false)
        {
            ResourceDetails = resourceDetails;
            // The token this.ID limits delivery to messages sent for this tab instance.
            // NavigateLinkSpare passes the same ID on, and Cleanup unregisters with it.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, this.ID, AddAddtionalParts);
            // The list must exist before GetRequiredSpareData adds rows to it.
            RequiredSpareList = new SpecialisedObservableCollection<SearchPartResponseViewModel>();
            _vesselId = vesselId;
            _componentId = componentId;
            // Runs after ResourceDetails and the IDs are set, since it reads the task entity.
            GetRequiredSpareData();
        }
        /// <summary>
        /// Parameterless constructor that fills sample rows only in design mode. Outside design
        /// mode RequiredSpareList stays null, which is one reason most methods null-check it.
        /// </summary>
        public JobResourceRequiredSpareTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SPARE PARTS", true)
        {
            if (base.IsInDesignMode)
            {
                INavigationContext navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                RequiredSpareList = new SpecialisedObservableCollection<SearchPartResponseViewModel>()
                {
                    new SearchPartResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.SearchPartResponse
                    {
                        PartName = "Exhaust valve stud",
                        MakerReferenceNumber = "341AB",
                        DrawingPosition = "566664464",
                        QuantityRequired = 5
                    }, navigationContext)
                    {
                        IsSelected = true
                    },
                    new SearchPartResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.SearchPartResponse
                    {
                        PartName = "Spring house",
                        MakerReferenceNumber = "341ACA1",
                        DrawingPosition = "635666456",
                        QuantityRequired = 10
                    }, navigationContext)
                };
            }
        }

        private void RaisePropertiesChanged()
        {
            if (this.OnPropertiesChanged != null)
            {
                OnPropertiesChanged();
            }
        }
        private bool CanRemoveSpare()
        {
            // Enabled when the list exists and contains at least one selected row.
            return (RequiredSpareList != null && RequiredSpareList.Where(x => x.IsSelected).Any());
        }

        private void RemoveSpares()
        {
            // The tab is marked dirty even when nothing is selected and no row is removed.
            MakeTabDirty();
            if (RequiredSpareList != null && RequiredSpareList.Any())
            {
                // The selected rows are copied with ToList before RemoveRange, so the removal does
                // not enumerate the collection it is changing.
                RequiredSpareList.RemoveRange(RequiredSpareList.Where(x => x.IsSelected).ToList());
            }
            // The backing field is written directly so the select-all logic does not run. Because
            // every selected row was just removed, this ends false whether rows remain or the list
            // is now empty.
            if ((_isAllSelected = RequiredSpareList.Any()))
            {
                _isAllSelected = !RequiredSpareList.Where(x => !x.IsSelected).Any();
            }
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }
        private void MakeTabDirty()
        {
            AddIsDirty();
            RaisePropertiesChanged();
        }

        private void RaiseCommandChanges()
        {
            if (RemoveSpareCommand != null)
            {
                RemoveSpareCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Handles the link-spare result. Each incoming row is hooked to selection tracking, starts
        /// unselected, and is appended. Then the header flag and command state are recalculated
        /// once for the whole batch.
        /// </summary>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            MakeTabDirty();
            // A null message, null entity or empty list still marks the tab dirty but adds
            // nothing.
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (var spare in selectedSpares.Entity)
                {
                    spare.SelectionChanged += OnSpareSelectedChanged;
                    spare.IsSelected = false;
                    RequiredSpareList.Add(spare);
                }
                OnSpareSelectedChanged();
            }
        }

        private void NavigateLinkSpare()
        {
            // Gathers the PartIds already in the list and passes them to the link-spare screen
            // along with the vessel, component and this tab's ID token.
            List<string> assginedParts = new List<string>();
            if (RequiredSpareList != null && RequiredSpareList.Any())
            {
                assginedParts.AddRange(RequiredSpareList.Select(x => x.PartId).ToList());
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkSpare(NavigationContext, _vesselId, _componentId, this.ID, assginedParts, false, false);
        }

        private void SelectAllRequiredSpares()
        {
            // With an empty or null list the header change only refreshes the command state.
            if (RequiredSpareList != null && RequiredSpareList.Any())
            {
                if (IsAllSelected)
                {
                    // ToList snapshots the rows before setting IsSelected on each one, so every
                    // row ends in the header's state.
                    RequiredSpareList.ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    RequiredSpareList.ToList().ForEach(x => x.IsSelected = false);
                }
            }
            RaiseCommandChanges();
        }

        private void GetRequiredSpareData()
        {
            // Entries flagged IsDeleted are skipped, so soft-deleted parts from an earlier save do
            // not reappear as rows.
            if (ResourceDetails != null && ResourceDetails.Entity.TaskSparePart != null && ResourceDetails.Entity.TaskSparePart.Any())
            {
                foreach (var spare in ResourceDetails.Entity.TaskSparePart.Where(x => !x.IsDeleted).ToList())
                {
                    SearchPartResponseViewModel searchPartsResponse = new SearchPartResponseViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.SearchPartResponse()
                    {
                        PartId = spare.PartId,
                        PartName = spare.PartName,
                        MakerReferenceNumber = spare.MakerReferenceNo,
                        DrawingPosition = spare.PartNo,
                        QuantityRequired = spare.QuantityNeeded,
                        VesselInventoryId = spare.VivId,
                        MeasurUnit = spare.MeasurUnit,
                        NumberFitted = spare.NumberFitted,
                    }, NavigationContext);
                    // SelectionChanged is assigned with "=", replacing any earlier handler. A
                    // quantity edit marks the tab dirty.
                    searchPartsResponse.SelectionChanged = OnSpareSelectedChanged;
                    searchPartsResponse.QuantityValueChanged += MakeTabDirty;
                    RequiredSpareList.Add(searchPartsResponse);
                }
            }
        }

        /// <summary>
        /// Recomputes the header flag from the rows without going through the IsAllSelected setter.
        /// For example, three rows with two selected give false, three of three give true, and an
        /// empty list gives false.
        /// </summary>
        private void OnSpareSelectedChanged()
        {
            if ((_isAllSelected = RequiredSpareList.Any()))
            {
                _isAllSelected = !RequiredSpareList.Where(x => !x.IsSelected).Any();
            }
            RaisePropertyChanged(() => IsAllSelected);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Merges the rows back into ResourceDetails.Entity.TaskSparePart, matched by PartId. For
        /// example, with rows A and C and entries A, B (PtsId set) and D (no PtsId): A gets
        /// C's-style update of quantity and is undeleted, C is appended, B is flagged deleted, and
        /// D is removed from the list.
        /// </summary>
        public void SetSave()
        {
            if (RequiredSpareList != null && RequiredSpareList.Any())
            {
                foreach (SearchPartResponseViewModel spare in RequiredSpareList)
                {
                    // List items are matched to task entries by PartId. A match gets its quantity
                    // updated and is marked not deleted. Anything unmatched is appended below as a
                    // new, not-deleted entry.
                    Contracts.Custom.PlannedMaintenance.TaskSparePart _task = ResourceDetails.Entity.TaskSparePart != null && ResourceDetails.Entity.TaskSparePart.Any() ? ResourceDetails.Entity.TaskSparePart.Where(x => x.PartId == spare.PartId).FirstOrDefault() : null;
                    if (_task != null)
                    {
                        _task.QuantityNeeded = Convert.ToInt32(spare.QuantityRequired);
                        _task.IsDeleted = false;
                    }
                    else
                    {
                        Contracts.Custom.PlannedMaintenance.TaskSparePart sparePart = new Contracts.Custom.PlannedMaintenance.TaskSparePart();
                        sparePart.IsStore = false;
                        sparePart.MakerReferenceNo = spare.MakerReferenceNumber;
                        sparePart.PartName = spare.PartName;
                        sparePart.PartId = spare.PartId;
                        sparePart.PartNo = spare.DrawingPosition;
                        sparePart.VivId = spare.VesselInventoryId;
                        sparePart.QuantityNeeded = Convert.ToInt32(spare.QuantityRequired);
                        sparePart.MeasurUnit = spare.MeasurUnit;
                        sparePart.NumberFitted = spare.NumberFitted;
                        sparePart.IsDeleted = false;
                        // New entries are created with IsStore false and IsDeleted false, copying
                        // part details and the quantity from the row.
                        ResourceDetails.Entity.TaskSparePart.Add(sparePart);
                    }
                }

                if (ResourceDetails.Entity.TaskSparePart != null && ResourceDetails.Entity.TaskSparePart.Any())
                {
                    // Finds entries whose PartId has no matching row, meaning the user removed
                    // them on this tab.
                    if (ResourceDetails.Entity.TaskSparePart.Any(x => !RequiredSpareList.Select(y => y.PartId).ToList().Contains(x.PartId)))
                    {
                        var extraSpares = ResourceDetails.Entity.TaskSparePart.Where(x => !RequiredSpareList.Select(y => y.PartId).ToList().Contains(x.PartId)).Select(z => z.PartId).ToList();
                        foreach (var partId in extraSpares)
                        {
                            var spare = ResourceDetails.Entity.TaskSparePart.Where(x => x.PartId.Equals(partId)).FirstOrDefault();
                            // Entries with a PtsId are kept and flagged IsDeleted. Those without
                            // one are taken out of the collection entirely.
                            if (spare.PtsId != null)
                            {
                                spare.IsDeleted = true;
                            }
                            else
                            {
                                ResourceDetails.Entity.TaskSparePart.Remove(ResourceDetails.Entity.TaskSparePart.Where(x => x.PartId.Equals(partId)).FirstOrDefault());
                            }
                        }
                    }
                }
            }
            else
            {
                // With no rows at all, every existing entry is flagged IsDeleted, including
                // entries without a PtsId. None are physically removed in this case.
                if (ResourceDetails.Entity.TaskSparePart != null && ResourceDetails.Entity.TaskSparePart.Any())
                {
                    foreach (Contracts.Custom.PlannedMaintenance.TaskSparePart _parts in ResourceDetails.Entity.TaskSparePart)
                    {
                        _parts.IsDeleted = true;
                    }
                }
            }
        }
        public override void Cleanup()
        {
            // The unregistration uses the same type, token and handler as the constructor, so this
            // tab stops receiving link messages.
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, this.ID, AddAddtionalParts);
            if (this.OnPropertiesChanged != null)
            {
                OnPropertiesChanged = null;
            }
            if (RequiredSpareList != null)
            {
                // Row cleanup runs before Clear, while the collection still references the rows.
                // The list is then set to null, so later calls rely on the null checks.
                RequiredSpareList.CleanupItems();
                RequiredSpareList.Clear();
                RequiredSpareList.Cleanup();
                RequiredSpareList = null;
            }
            if (this._linkSpareCommand != null)
            {
                _linkSpareCommand = null;
            }
            if (this._removeSpareCommand != null)
            {
                _removeSpareCommand = null;
            }
            base.Cleanup();
        }
    }
}
