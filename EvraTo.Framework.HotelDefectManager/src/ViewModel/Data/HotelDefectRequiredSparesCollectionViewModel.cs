using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    /// <summary>
    /// This class represents the required spares collection
    /// </summary>
    public class HotelDefectRequiredSparesCollectionViewModel : BaseEditableCollection<SearchPartResponseViewModel>
    {
        #region Constructor

        /// <summary>
        /// Initialises a new instance of the HotelDefectRequiredSparesCollectionViewModel class to be used in UI with already existing spares list
        /// </summary>
        /// <param name="requiredSparesList">List of required spares</param>
        /// /// <param name="navigationContext">Navigation context</param>
        public HotelDefectRequiredSparesCollectionViewModel(List<SearchPartResponseViewModel> requiredSparesList, INavigationContext navigationContext) : base(navigationContext)
        {
            // Handlers are wired and TotalSpares is computed for the existing list.
            AddRequiredSpares(requiredSparesList);
        }

        /// <summary>
        /// Initialises a new instance of the HotelDefectRequiredSparesCollectionViewModel class to be used in new hdm component job.
        /// </summary>
        /// <param name="context">Navigation context</param>
        public HotelDefectRequiredSparesCollectionViewModel(INavigationContext context) : base(context) { }

        #endregion Constructor

        #region Event

        /// <summary>
        /// OnSparesCollectionUpdated
        /// </summary>
        public Action OnSparesCollectionUpdated;

        /// <summary>
        /// OnSparesDeleted
        /// </summary>
        public Action OnSpareDeleted;

        #endregion Event

        #region Method

        /// <summary>
        /// Added Required Spares
        /// </summary>
        /// <param name="requiredSparesList">Required Spares List</param>
        public void AddRequiredSpares(List<SearchPartResponseViewModel> requiredSparesList)
        {
            // A null or empty list adds nothing, but TotalSpares is still recalculated.
            if (requiredSparesList != null && requiredSparesList.Any())
            {
                requiredSparesList.ToList().ForEach(
                    spare =>
                    {
                        // Plain assignment replaces any handler already on the spare, whereas
                        // AddSpare appends with +=.
                        spare.DeleteCommandChanges = RaiseDeleteCommandChanges;
                        spare.SelectionChanged = RaiseSelectionChanged;
                    });
                AddRange(requiredSparesList);
            }
            UpdateTotalSpares();
        }

        /// <summary>
        /// Updates the total spares.
        /// </summary>
        private void UpdateTotalSpares()
        {
            // Soft-deleted spares stay in Items but are not counted.
            TotalSpares = Items.Count(x => !x.IsDeleted);
        }

        /// <summary>
        /// Select all spares action
        /// </summary>
        private void SelectAllSparesAction()
        {
            if (IsSelectAllSpares)
            {
                // Deleted spares are never selected, so they cannot be deleted again.
                Items.Where(spare => !spare.IsDeleted).Select(spare => spare).ToList().ForEach(spare => spare.IsSelected = true);
                _isSelectAllSpares = true;
            }
            else
            {
                Items.Where(spare => !spare.IsDeleted).Select(spare => spare).ToList().ForEach(spare => spare.IsSelected = false);
            }
            // Raised so the UI reflects the state, including when called after the setter already
            // changed it.
            RaisePropertyChanged(() => IsSelectAllSpares);

            // Update Command
            RaiseCommandChanges();
        }

        /// <summary>
        /// Can Delete Spare
        /// </summary>
        /// <returns>Indicattive status</returns>
        private bool CanDeleteSpare()
        {
            return Items != null && Items.Any(spare => spare.IsSelected);
        }

        /// <summary>
        /// Confirm Delete
        /// </summary>
        private void ConfirmDelete()
        {
            var dialogParams = new DialogParameters
            {
                Content = "Are you sure you want to delete selected spare(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed
            };
            VMService.DialogService.Confirm(dialogParams);
        }

        /// <summary>
        /// Handle Operation On Confirm Delete Closed
        /// </summary>
        /// <param name="shouldDelete">Should Delete</param>
        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // A null result from a dismissed dialog counts as No.
            if (Equals(shouldDelete, true))
            {
                DeleteSpare();
            }
        }

        /// <summary>
        /// Delete Spare
        /// </summary>
        private void DeleteSpare()
        {
            if (Items == null) return;

            // Selected items are captured before marking begins, because marking clears
            // IsSelected.
            var selectedPartIdList = Items.Where(spare => spare.IsSelected).ToList();
            if (selectedPartIdList != null && selectedPartIdList.Any())
            {
                var partIds = selectedPartIdList.Select(x => x.Entity.PartId).ToList();

                if (Items != null && Items.Any())
                {
                    foreach (var id in partIds)
                    {
                        {
                            // For each selected PartId, a mapped spare (MlaId set) is deleted
                            // before an unmapped one. Only one item is marked per id occurrence.
                            // Example: with PartId P held by one mapped and one unmapped item,
                            // both selected, P appears twice. The first pass marks the mapped item
                            // and the second marks the unmapped one.
                            var spare = Items.FirstOrDefault(staff => staff.MlaId != null && staff.PartId == id && !staff.IsDeleted && staff.IsSelected);

                            if (spare != null)
                            {
                                // Soft delete: the item stays in Items, and IsDeleted hides it
                                // from counts and selection.
                                spare.IsDeleted = true;
                                spare.IsSelected = false;
                            }
                            else
                            {
                                var newRankDeleted = Items.FirstOrDefault(newRank => newRank.MlaId == null && newRank.PartId == id && !newRank.IsDeleted && newRank.IsSelected);

                                if (newRankDeleted != null)
                                {
                                    newRankDeleted.IsDeleted = true;
                                    newRankDeleted.IsSelected = false;
                                }
                            }
                        }
                    }
                }

                // Raised only when something was selected. TotalSpares is refreshed in either
                // case.
                RaiseOnSparesDeleted();
            }
            UpdateTotalSpares();
        }

        /// <summary>
        /// Raise Delete Command Changes
        /// </summary>
        private void RaiseDeleteCommandChanges()
        {
            if (DeleteSpareCommand != null)
            {
                DeleteSpareCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Raise Spare Collection Updated
        /// </summary>
        private void RaiseOnSparesCollectionUpdated()
        {
            if (OnSparesCollectionUpdated != null)
            {
                OnSparesCollectionUpdated();
            }
        }

        /// <summary>
        /// Raise Spare Deleted
        /// </summary>
        private void RaiseOnSparesDeleted()
        {
            if (OnSpareDeleted != null)
            {
                OnSpareDeleted();
            }
        }

        /// <summary>
        /// Handle Selection Change
        /// </summary>
        private void RaiseSelectionChanged()
        {
            // Select-all is true only when at least one undeleted spare exists and all of them are
            // selected, so an empty list gives false. The field is set directly so the setter's
            // select/deselect action does not run.
            _isSelectAllSpares = Items.Any(spare => !spare.IsDeleted) && Items.Where(undeleteSpares => !undeleteSpares.IsDeleted).Select(undeleteSpares => undeleteSpares).All(undeletedRank => undeletedRank.IsSelected);
            RaisePropertyChanged(() => IsSelectAllSpares);
        }

        /// <summary>
        /// Add Spare
        /// </summary>
        /// <param name="mappedSpare">Mapped Spare</param>
        public void AddSpare(SearchPartResponseViewModel mappedSpare)
        {
            mappedSpare.DeleteCommandChanges += RaiseDeleteCommandChanges;
            mappedSpare.SelectionChanged += RaiseSelectionChanged;
            // Unlike AddRequiredSpares, the new spare is not checked for null here.
            Add(mappedSpare);
            UpdateTotalSpares();
        }

        #endregion Method

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSparesCollectionUpdated != null)
            {
                OnSparesCollectionUpdated = null;
            }
            // The command is dropped here. The getter builds a new one if it is accessed again.
            _deleteSpareCommand = null;
            base.Cleanup();
        }

        #region Property

        private int _totalSpares;

        /// <summary>
        /// Gets or sets the total spares.
        /// </summary>
        /// <value>
        /// The total spares.
        /// </value>
        public int TotalSpares
        {
            get { return _totalSpares; }
            set
            {
                Set(() => TotalSpares, ref _totalSpares, value);
            }
        }

        private bool _isSelectAllSpares;
        /// <summary>
        /// Gets or sets the is select all spares.
        /// </summary>
        /// <value>
        /// The is select all spares.
        /// </value>
        public bool IsSelectAllSpares
        {
            get { return _isSelectAllSpares; }
            set
            {
                // SelectAllSparesAction runs only when the value actually changes, so setting the
                // same value does not re-select or clear items.
                if (Set(() => IsSelectAllSpares, ref _isSelectAllSpares, value))
                {
                    SelectAllSparesAction();
                }
            }
        }

        private RelayCommand _deleteSpareCommand;

        /// <summary>
        /// Gets the delete spare command.
        /// </summary>
        /// <value>
        /// The delete spare command.
        /// </value>
        public RelayCommand DeleteSpareCommand
        {
            get
            {
                return _deleteSpareCommand
                    ?? (_deleteSpareCommand = new RelayCommand(ConfirmDelete, CanDeleteSpare));
            }
        }

        #endregion Property
    }
}
