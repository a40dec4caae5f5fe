/*
 * Holds a wizard step where the user builds the list of spare parts a scheduled job needs, then
 * writes that list into the shared task entity. Parts picked on the link-spare screen come back as
 * a messenger message tagged with this step's ID. They are added to RequiredSpareList, where each
 * row has its own selection and quantity, and selected rows can be removed together. CanGoNext
 * casts SharedData into _sharedData and clears the list when the job id changes, so it has to run
 * before GoNext, which dereferences _sharedData. Callbacks wired onto each row keep IsAllSelected
 * and command availability in step with the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MapJob
{
    public class MapJobSparesViewModel : WizardStepViewModel
    {
        /// <summary>
        /// Assigned only through SetUpData and passed on when opening the link-spare screen.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Last PjbId seen by CanGoNext; a different id means a new job, so the list and the
        /// entity's spares are reset.
        /// </summary>
        private string _previousJobId;
        private string _componentId;
        private SpecialisedObservableCollection<SearchPartResponseViewModel> _requiredSpareList;
        private bool _isAllSelected;

        /// <summary>
        /// Cached cast of SharedData, refreshed on each CanGoNext call and read by GoNext.
        /// </summary>
        private ComponentScheduleTaskViewModel _sharedData;

        public Action OnPropertiesChanged;

        public SpecialisedObservableCollection<SearchPartResponseViewModel> RequiredSpareList
        {
            get { return _requiredSpareList; }
            set { Set(() => RequiredSpareList, ref _requiredSpareList, value); }
        }

        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            // A change here pushes the new value to every row, so code that only recalculates the
            // flag writes the backing field and raises the notification itself instead of using
            // this setter.
            set
            {
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    SelectAllRequiredSpares();
                }
            }
        }

        private SearchPartResponseViewModel _selectedSpare;
        public SearchPartResponseViewModel SelectedSpare
        {
            get { return _selectedSpare; }
            set
            {
                // A change of the current row recalculates the all-selected flag and command
                // state.
                if (Set(() => SelectedSpare, ref _selectedSpare, value))
                {
                    OnSpareSelectedChanged();
                }
            }
        }

        private RelayCommand _linkSpareCommand;
        public RelayCommand LinkSpareCommand
        {
            get
            {
                // Created on first access and reused afterwards.
                return _linkSpareCommand ?? (_linkSpareCommand = new RelayCommand(NavigateLinkSpare));
            }
        }

        private RelayCommand _removeSpareCommand;

        public RelayCommand RemoveSpareCommand
        {
            get
            {
                // Enabled only while at least one row is selected; RaiseSpareCommandChanges asks
                // the view to re-query this.
                return _removeSpareCommand ?? (_removeSpareCommand = new RelayCommand(RemoveSpares, CanRemoveSpare));
            }
        }

        public MapJobSparesViewModel(INavigationContext context, Action valuesChanged, ComponentScheduleTaskViewModel sharedData) : base(context, "Link Spares", valuesChanged, sharedData)
        {
            // Registered with this step's ID as the token, so only messages sent for that ID reach
            // AddAddtionalParts; NavigateLinkSpare passes the same ID.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID,
                AddAddtionalParts);
            RequiredSpareList = new SpecialisedObservableCollection<SearchPartResponseViewModel>(NavigationContext);
        }

        /// <summary>
        /// Parameterless constructor for the designer, filling one sample row only in design mode.
        /// </summary>
        public MapJobSparesViewModel()
            : base(NavigationContext.DesignContext(), "Select Job", null, null)
        {
            if (IsInDesignMode)
            {
                RequiredSpareList = new SpecialisedObservableCollection<SearchPartResponseViewModel>(NavigationContext.DesignContext())
                {
                    new SearchPartResponseViewModel(new SearchPartResponse()
                    {
                        PartName = "O ring",
                        MakerReferenceNumber = "Maker",
                        DrawingPosition = "Pos11",
                        NumberFitted = 3,
                    },NavigationContext.DesignContext())
                };
            }
        }

        public void SetUpData(string vesselId)
        {
            _vesselId = vesselId;
        }

        private void RaisePropertiesChanged()
        {
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged();
            }
        }

        #region Spares section
        private bool CanRemoveSpare()
        {
            return RequiredSpareList != null && RequiredSpareList.Where(x => x.IsSelected).Any();
        }
        private void RemoveSpares()
        {
            // Removes every selected row in one call, using a list copy so the collection is not
            // changed while it is enumerated.
            if (RequiredSpareList!=null && RequiredSpareList.Any())
                RequiredSpareList.RemoveRange(RequiredSpareList.Where(x => x.IsSelected).ToList());
            // Recomputes the all-selected flag: false when the list is empty, otherwise true only
            // if no unselected row remains. Example: three rows with two selected and removed
            // leaves one unselected row, so the flag becomes false.
            _isAllSelected = RequiredSpareList.Any();
            if (_isAllSelected)
            {
                _isAllSelected = !(RequiredSpareList.Where(x => x.IsSelected == false).Any());
            }
            // Raised directly rather than through the setter, so the remaining rows keep their own
            // selection.
            RaisePropertyChanged(() => IsAllSelected);
            RaiseSpareCommandChanges();
            ValuesChanged();
        }

        /// <summary>
        /// Refreshes the remove command and the wizard's own commands after quantities or list
        /// contents change.
        /// </summary>
        private void ValuesChanged()
        {
            RaiseSpareCommandChanges();
            RaiseCommandChanges();
        }

        private void RaiseSpareCommandChanges()
        {
            if (RemoveSpareCommand != null)
                RemoveSpareCommand.RaiseCanExecuteChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Handles the link-spare screen's reply. Each incoming row gets this step's callbacks and
        /// starts unselected, then is appended.
        /// </summary>
        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> selectedSpares)
        {
            if (selectedSpares != null && selectedSpares.Entity != null && selectedSpares.Entity.Any())
            {
                foreach (var item in selectedSpares.Entity)
                {
                    // Assigned rather than added, so any earlier quantity handler on the incoming
                    // row is replaced.
                    item.QuantityValueChanged = RaiseCommandChanges;
                    item.SelectionChanged = OnSpareSelectedChanged;
                    item.IsSelected = false;
                    RequiredSpareList.Add(item);
                }
            }
            // Runs even for a null or empty message, so command state is refreshed either way.
            ValuesChanged();
        }

        private void NavigateLinkSpare()
        {
            List<string> requiredSpareIds = new List<string>();
            if (RequiredSpareList != null && RequiredSpareList.Any())
            {
                // Sends the PartIds already in the list to the link-spare screen.
                requiredSpareIds.AddRange(RequiredSpareList.Select(x => x.PartId).ToList());
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkSpare(NavigationContext, _vesselId, _componentId, ID, requiredSpareIds, false, false);
        }

        private void SelectAllRequiredSpares()
        {
            if (RequiredSpareList != null && RequiredSpareList.Any())
            {
                if (IsAllSelected)
                {
                    // Iterates a copy; each row's IsSelected change may fire its SelectionChanged
                    // callback.
                    RequiredSpareList.ToList().ForEach(x => x.IsSelected = true);
                }
                else
                {
                    RequiredSpareList.ToList().ForEach(x => x.IsSelected = false);
                }
            }

            RaiseSpareCommandChanges();
        }


        /// <summary>
        /// Builds one row per non-deleted TaskSparePart of the shared entity, mapping entity fields
        /// onto the search-result model, and appends them to the list.
        /// </summary>
        private void GetRequiredSpareData()
        {
            if (_sharedData != null && _sharedData.Entity.TaskSparePart != null && _sharedData.Entity.TaskSparePart.Any())
            {
                // Entries flagged IsDeleted are soft-deleted by GoNext and are left out of the
                // list.
                var taskSpares = _sharedData.Entity.TaskSparePart.Where(x => x.IsDeleted == false).ToList();
                foreach (var spareItem in taskSpares)
                {

                    var spareItemPart = new SearchPartResponseViewModel(new SearchPartResponse()
                    {
                        PartId = spareItem.PartId,
                        PartName = spareItem.PartName,
                        MakerReferenceNumber =
                            spareItem.MakerReferenceNo,
                        DrawingPosition = spareItem.PartNo,
                        QuantityRequired = spareItem.QuantityNeeded,
                        VesselInventoryId = spareItem.VivId,
                        MeasurUnit = spareItem.MeasurUnit,
                        NumberFitted = spareItem.NumberFitted
                    },
                        NavigationContext)
                    {
                        SelectionChanged = OnSpareSelectedChanged
                    };
                    // Quantity edits re-evaluate the wizard commands, which re-runs the quantity
                    // check in CanGoNext.
                    spareItemPart.QuantityValueChanged += ValuesChanged;
                    RequiredSpareList.Add(spareItemPart);
                }
            }
        }
        
        /// <summary>
        /// Row callback that recalculates the all-selected flag with the same rule as RemoveSpares,
        /// without touching the other rows.
        /// </summary>
        private void OnSpareSelectedChanged()
        {
            _isAllSelected = RequiredSpareList.Any();
            if (_isAllSelected)
            {
                _isAllSelected = !(RequiredSpareList.Where(x => x.IsSelected == false).Any());
            }
            RaisePropertyChanged(() => IsAllSelected);
            RaiseSpareCommandChanges();
        }
        #endregion

        #region WizardImplement
        /// <summary>
        /// Besides answering whether the step can advance, this refreshes _sharedData and resets
        /// state for a new job, so it has side effects. It returns false when there is no shared
        /// data.
        /// </summary>
        public override bool CanGoNext()
        {
            bool result = true;
            _sharedData = (ComponentScheduleTaskViewModel)SharedData;
            if (_sharedData != null)
            {
                // When another job has been chosen, the list and the entity's spare collection are
                // both replaced with empty ones before validation.
                if (_sharedData.PjbId != _previousJobId)
                {
                    RequiredSpareList = new SpecialisedObservableCollection<SearchPartResponseViewModel>(NavigationContext);
                    _sharedData.Entity.TaskSparePart = new List<TaskSparePart>();
                    _previousJobId = _sharedData.PjbId;
                }
                if (RequiredSpareList != null && RequiredSpareList.Any())
                {
                    // Every row needs a positive quantity. Example: quantities 2, 0 and 5 give
                    // false because of the 0 row. An empty list passes.
                    result = !RequiredSpareList.Any(x => x.QuantityRequired == null || x.QuantityRequired <= 0);
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        public override void GoNext()
        {
            // With an empty list nothing is written, so the entity's spare list is left as it was.
            if (RequiredSpareList != null && RequiredSpareList.Any())
                {
                    if (_sharedData.Entity.TaskSparePart == null)
                    {
                        _sharedData.Entity.TaskSparePart = new List<TaskSparePart>();
                    }
                    foreach (var spare in RequiredSpareList)
                    {
                        // Matches rows to entity entries by PartId. An existing entry only has its
                        // quantity updated, and any other row becomes a new non-store entry.
                        TaskSparePart existingSpare = _sharedData.Entity.TaskSparePart != null && _sharedData.Entity.TaskSparePart.Any() ? _sharedData.Entity.TaskSparePart.FirstOrDefault(x => x.PartId == spare.PartId) : null;
                        if (existingSpare != null)
                        {
                            existingSpare.QuantityNeeded = Convert.ToInt32(spare.QuantityRequired);
                        }
                        else
                        {
                            TaskSparePart spareToAdd = new TaskSparePart()
                            {

                                IsStore = false,
                                MakerReferenceNo = spare.MakerReferenceNumber,
                                PartName = spare.PartName,
                                PartId = spare.PartId,
                                PartNo = spare.DrawingPosition,
                                VivId = spare.VesselInventoryId,
                                QuantityNeeded = Convert.ToInt32(spare.QuantityRequired),
                                MeasurUnit = spare.MeasurUnit,
                                NumberFitted = spare.NumberFitted
                            };
                            _sharedData.Entity.TaskSparePart.Add(spareToAdd);
                        }
                    }
                    if (_sharedData.Entity.TaskSparePart != null && _sharedData.Entity.TaskSparePart.Any())
                    {
                        // Any entity entry whose PartId no longer appears in the list was removed
                        // by the user.
                        if (_sharedData.Entity.TaskSparePart.Any(x => !RequiredSpareList.Select(y => y.PartId).ToList().Contains(x.PartId)))
                        {
                            List<string> removedSpares = _sharedData.Entity.TaskSparePart.Where(x => !RequiredSpareList.Select(y => y.PartId).ToList().Contains(x.PartId)).Select(z => z.PartId).ToList();
                            foreach (string partId in removedSpares)
                            {
                                TaskSparePart removedSpare = _sharedData.Entity.TaskSparePart.Where(x => x.PartId.Equals(partId)).FirstOrDefault();
                                // An entry with a PtsId is kept and flagged IsDeleted. One without
                                // it is dropped from the collection.
                                if (removedSpare.PtsId != null)
                                {
                                    removedSpare.IsDeleted = true;
                                }
                                else
                                {
                                    _sharedData.Entity.TaskSparePart.Remove(_sharedData.Entity.TaskSparePart.Where(x => x.PartId.Equals(partId)).FirstOrDefault());
                                }
                            }
                        }

                    }
                }

            
        }
        #endregion
    }
}
