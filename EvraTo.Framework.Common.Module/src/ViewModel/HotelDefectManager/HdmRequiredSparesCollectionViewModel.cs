/*
 * Holds the spares mapped to a hotel-defect work order as an editable collection, tracking
 * selection, a count of non-deleted spares and soft deletion. Spares come in through the first
 * constructor, AddRequiredSpares or AddSpare, each of which hooks the spare's selection callback
 * to RaiseSelectionChanged, keeping the select-all flag and the delete command's CanExecute in
 * step. Deletion flows DeleteSpareCommand, ConfirmDelete, the dialog, OnConfirmDeleteClosed, then
 * DeleteSpare, which flags saved spares as deleted and removes unsaved ones. Linking navigates to
 * another view with the stored ids and the current part ids. Owners listen through OnSpareDeleted
 * and OnSparesCollectionUpdated.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public class HdmRequiredSparesCollectionViewModel : BaseEditableCollection<HDMWorkOrderMappedSparesViewModel>
    {
        #region Properties

        /// <summary>
        /// These ids are set by the first constructor and read only by NavigateLinkSpare. They stay
        /// null when the collection is built through the other constructors.
        /// </summary>
        private string _parentId;

        private string _vesselId;
        private string _componentId;

        #region TotalSpares

        /// <summary>
        /// Count of non-deleted spares, recomputed by UpdateTotalSpares at the end of each add and
        /// delete path.
        /// </summary>
        private int _totalSpares;

        /// <summary>
        ///     Gets the total spares
        /// </summary>
        public int TotalSpares { get { return _totalSpares; } }

        #endregion

        #region IsSelectAllSpares

        /// <summary>
        /// True only when at least one non-deleted spare exists and every non-deleted spare is
        /// selected. RaiseSelectionChanged recomputes it.
        /// </summary>
        private bool _isSelectAllSpares = false;

        /// <summary>
        ///     Gets the Is Select All Spares
        /// </summary>
        public bool IsSelectAllSpares
        {
            get
            {
                return _isSelectAllSpares;
            }
        }

        #endregion


        #region LinkSparCommand

        private RelayCommand _linkSpareCommand;

        /// <summary>
        ///     Gets the NavigateLinkSpare Command
        /// </summary>
        public RelayCommand LinkSpareCommand
        {
            get
            {
                // Created lazily on first read. After Cleanup nulls the field, a later read builds
                // a new command.
                return _linkSpareCommand ?? (_linkSpareCommand = new RelayCommand(NavigateLinkSpare));
            }
        }

        #endregion


        #region DeleteSpareCommand

        private RelayCommand _deleteSpareCommand;

        /// <summary>
        /// Invoked when a spare added through AddSpare reports ExternalChanges. Cleanup clears it.
        /// </summary>
        public Action OnSparesCollectionUpdated;
        /// <summary>
        /// Invoked after DeleteSpare has handled a non-empty selection, before the total is
        /// recomputed.
        /// </summary>
        public Action OnSpareDeleted;

        /// <summary>
        ///     Gets the DeleteSparesCommand
        /// </summary>
        public RelayCommand DeleteSpareCommand
        {
            get
            {
                // CanDeleteSpare gates the command, so it is enabled only while some spare is
                // selected. RaiseSelectionChanged asks it to re-evaluate.
                return _deleteSpareCommand ?? (_deleteSpareCommand = new RelayCommand(ConfirmDelete, CanDeleteSpare));
            }
        }

        #endregion
        #endregion

        #region Constructors

        public HdmRequiredSparesCollectionViewModel(List<HDMWorkOrderMappedSparesViewModel> requiredSparesList, string componentId, string vesselId, string parentId, INavigationContext context)
            : base(context)
        {
            _componentId = componentId;
            _vesselId = vesselId;
            _parentId = parentId;
            // The ids are stored first. Adding the spares then hooks their selection callbacks and
            // sets TotalSpares.
            AddRequiredSpares(requiredSparesList);
        }

        /// <summary>
        /// An empty list over the given context; the ids stay null.
        /// </summary>
        public HdmRequiredSparesCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Parameterless form for designers, built over a design-time navigation context.
        /// </summary>
        public HdmRequiredSparesCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Base Overrides

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Delete Staff",
                    Command = DeleteSpareCommand,
                    Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("DeleteGeometry")
                }
            };
        }

        /// <summary>
        /// Nothing is reloaded here: a completed task with a null result is returned, so the items
        /// change only through the add and delete methods.
        /// </summary>
        public override System.Threading.Tasks.Task RefreshItems(System.Threading.CancellationToken token)
        {
            return System.Threading.Tasks.Task.FromResult<SearchPartResponseViewModel>(null);
        }

        protected override bool ValidateItem(HDMWorkOrderMappedSparesViewModel item, IDictionary<string, object> oldValues)
        {
            // Each item validates itself, and the old values are not consulted.
            return item.Validate();
        }

        #endregion

        public void AddRequiredSpares(List<HDMWorkOrderMappedSparesViewModel> requiredSparesList)
        {
            // A null or empty list adds nothing, but the total is still recomputed.
            if (requiredSparesList != null && requiredSparesList.Any())
            {
                // Plain assignment replaces any SelectionChanged handler already on the spare.
                // ExternalChanges is not hooked here, unlike in AddSpare.
                requiredSparesList.ToList().ForEach(spare => { spare.SelectionChanged = RaiseSelectionChanged; });
                AddRange(requiredSparesList);
            }
            UpdateTotalSpares();
        }

        public void AddSpare(HDMWorkOrderMappedSparesViewModel mappedSpare)
        {
            mappedSpare.SelectionChanged += RaiseSelectionChanged;
            mappedSpare.ExternalChanges += RaiseOnSparesCollectionUpdated;
            Add(mappedSpare);
            UpdateTotalSpares();
        }

        private void UpdateTotalSpares()
        {
            // Soft-deleted spares stay in Items, so they are excluded here. For example, three
            // items with one marked deleted give 2.
            _totalSpares = Items.Count(x => !x.IsDeleted);
        }

        private void SelectAllSparesAction()
        {
            if (IsSelectAllSpares)
            {
                Items.Where(spare => !spare.IsDeleted).Select(spare => spare).ToList().ForEach(spare => spare.IsSelected = true);
                _isSelectAllSpares = true;
            }
            else
            {
                Items.Where(spare => !spare.IsDeleted).Select(spare => spare).ToList().ForEach(spare => spare.IsSelected = false);
            }
            RaisePropertyChanged<bool>(() => IsSelectAllSpares);
            RaiseCommandChanges();
        }

        private void NavigateLinkSpare()
        {
            // Passes the stored vessel, component and parent ids, the part-id list from
            // GetAddedParts and a fixed true.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddEditHotelDefectMapSparesNavigationView(NavigationContext, _vesselId, _componentId, _parentId, GetAddedParts(), true);
        }

        private List<string> GetAddedParts()
        {
            // Stays null when no non-deleted item exists, so the navigation gets null rather than
            // an empty list. Otherwise it holds the VivId of each non-deleted item, in order.
            List<string> addedPartIds = null;
            if (Items != null && Items.Any(part => !part.IsDeleted))
            {
                addedPartIds = new List<string>();
                Items.Where(part => !part.IsDeleted).ToList().ForEach(part => addedPartIds.Add(part.VivId));
            }
            return addedPartIds;
        }

        private bool CanDeleteSpare()
        {
            // A selected spare enables deletion even if it is flagged deleted. However,
            // DeleteSpare clears IsSelected on each spare it flags.
            return Items != null && Items.Any(spare => spare.IsSelected);
        }

        private void ConfirmDelete()
        {
            var messageParameters = new DialogParameters()
            {
                Content = "Are you sure you want to delete selected spare(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed
            };
            // Deletion is deferred to the dialog's Closed callback.
            VMService.DialogService.Confirm(messageParameters);
        }

        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // Only an explicit true deletes. False, or null as from a dismissed dialog, leaves the
            // items untouched.
            if (shouldDelete == true)
            {
                DeleteSpare();
            }
        }

        private void DeleteSpare()
        {
            if (Items == null) return;
            var items = Items.Where(spare => spare.IsSelected).ToList();
            if (items != null && items.Any())
            {
                // Selected spares are matched by PartId; saved spares are tried before new ones.
                var selectedSparesPartIds = items.Select(x => x.Entity.PartId).ToList();
                if (Items != null && Items.Any())
                {
                    // Each id is matched afresh against the live Items, so duplicate ids resolve
                    // one spare at a time. With ids [A, A] and one saved A plus one new A
                    // selected, the first pass flags the saved A deleted. The second pass no
                    // longer finds an undeleted saved A, so it removes the new A.
                    foreach (var id in selectedSparesPartIds)
                    {
                        HDMWorkOrderMappedSparesViewModel savedSpare = Items.FirstOrDefault(spare => spare.HspId != null && spare.PartId == id && !spare.IsDeleted && spare.IsSelected);
                        if (savedSpare != null)
                        {
                            // Saved spares, those with an HspId, are only flagged and kept in
                            // Items. Clearing IsSelected takes them out of the selection.
                            savedSpare.IsDeleted = true;
                            savedSpare.IsSelected = false;
                        }
                        else
                        {
                            var addedSpare = Items.FirstOrDefault(newSpare => newSpare.HspId == null && newSpare.PartId == id && !newSpare.IsDeleted && newSpare.IsSelected);
                            // Spares without an HspId are dropped from the collection outright.
                            Remove(addedSpare);
                        }
                    }
                }
                RaiseOnSparesDeleted();
            }
            UpdateTotalSpares();
        }

        private void RaiseDeleteCommandChanges()
        {
            if (DeleteSpareCommand != null)
            {
                DeleteSpareCommand.RaiseCanExecuteChanged();
            }
        }

        private void RaiseOnSparesCollectionUpdated()
        {
            if (OnSparesCollectionUpdated != null)
            {
                OnSparesCollectionUpdated();
            }            
        }
        private void RaiseOnSparesDeleted()
        {
            if (OnSpareDeleted != null)
            {
                OnSpareDeleted();
            }
        }

        private void RaiseSelectionChanged()
        {
            // Example: two non-deleted spares, both selected, plus one deleted unselected spare
            // give true. An empty list, or a list holding only deleted spares, gives false.
            _isSelectAllSpares = Items.Any(spare => !spare.IsDeleted) && Items.Where(undeleteSpares => (!undeleteSpares.IsDeleted)).Select(undeleteSpares => undeleteSpares).All(undeletedRank => undeletedRank.IsSelected);
            RaisePropertyChanged<bool>(() => IsSelectAllSpares);
            // Selection changes alter CanDeleteSpare's answer, so the delete command is told to
            // re-query it.
            RaiseDeleteCommandChanges();
        }

        public override void Cleanup()
        {
            // The collection-updated listener is released before the base cleanup runs.
            if (OnSparesCollectionUpdated != null)
            {
                OnSparesCollectionUpdated = null;
            }
            // Nulling the commands makes their getters build fresh ones if read again.
            _linkSpareCommand = null;
            _deleteSpareCommand = null;
            base.Cleanup();
        }

    }
}
