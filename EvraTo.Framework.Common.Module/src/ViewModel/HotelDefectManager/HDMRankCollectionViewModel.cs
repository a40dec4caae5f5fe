/*
 * Holds the ranks mapped to a work order as an editable list of row view models, keeps a live
 * count of rows and a total of man-hours, and handles adding and deleting staff. Rows come in
 * through a constructor or the AddMappedRank methods, which hook each row's selection and change
 * callbacks back to this collection. That wiring keeps the select-all flag, the delete command's
 * enabled state and the StaffCollectionUpdated callback in step with edits. Deletion is soft: rows
 * are only flagged IsDeleted, so every count, total and selection check filters them out instead
 * of using the size of Items. Adding staff moves to another screen through navigation, passing the
 * undeleted rows and the department and parent ids.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public partial class HdmRankCollectionViewModel : BaseEditableCollection<HDMWorkOrderMappedRanksViewModel>
    {
        /// <summary>
        /// Passed to the add-staff screen as ParentId; only the first constructor assigns it.
        /// </summary>
        private readonly string _parentId;

        private string _departmentId;

        public string DepartmentId { get => _departmentId; set => _departmentId = value; }

        private int _totalRowCount;

        /// <summary>
        /// Number of rows not flagged deleted, recomputed by UpdateRowCounts; the private setter
        /// raises change notification so bound views refresh.
        /// </summary>
        public int TotalRowCount
        {
            get => _totalRowCount;
            private set
            {
                _totalRowCount = value;
                RaisePropertyChanged(() => TotalRowCount);
            }
        }

        private int _totalManHours;

        /// <summary>
        /// Sum of man-hours over undeleted rows, recomputed by UpdateTotalManHours and raised the
        /// same way.
        /// </summary>
        public int TotalManHours
        {
            get => _totalManHours;
            private set
            {
                _totalManHours = value;
                RaisePropertyChanged(() => TotalManHours);
            }
        }

        private bool _isSelectAllStaff;

        /// <summary>
        /// Callback the owner can set to hear about changes to the staff rows; it is invoked
        /// through RaiseStaffCollectionUpdated after edits, deletions and external changes reported
        /// by rows, and it is cleared in Cleanup.
        /// </summary>
        public Action StaffCollectionUpdated;

        /// <summary>
        /// Setting this only stores the flag; RaiseSelectionChanged recomputes it from the rows,
        /// and SelectAllStaffAction applies it to them.
        /// </summary>
        public bool IsSelectAllStaff { get => _isSelectAllStaff; set => _isSelectAllStaff = value; }

        private RelayCommand _deleteStaffCommand;
        /// <summary>
        /// Created on first access; it asks for confirmation before deleting and is enabled only
        /// while some row is selected.
        /// </summary>
        public RelayCommand DeleteStaffCommand => _deleteStaffCommand ?? (
                                                     _deleteStaffCommand =
                                                         new RelayCommand(ConfirmDelete, CanDeleteStaff));

        private RelayCommand _addStaffCommand;
        /// <summary>
        /// Created on first access; it opens the add/edit staff screen.
        /// </summary>
        public RelayCommand AddStaffCommand => _addStaffCommand ?? (
                                                    _addStaffCommand =
                                                        new RelayCommand(AddStaff));
        /// <summary>
        /// Starts with no rows; rows arrive later through AddMappedRank or AddMappedRankList, and
        /// the parent id is kept for the add-staff navigation.
        /// </summary>
        public HdmRankCollectionViewModel(INavigationContext context, string departmentId, string parentId)
            : base(context)
        {
            _departmentId = departmentId;
            _parentId = parentId;
        }

        /// <summary>
        /// Designer-only constructor: in design mode it fills the list with five sample ranks whose
        /// man-hours add up to 16 (6+5+3+1+1).
        /// </summary>
        public HdmRankCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            int engManHrs = 6;
            int engSecManHrs = 5;
            int painterManHrs = 3;
            int renManHrs = 1;

            if (IsInDesignMode)
            {
                Add(new HDMWorkOrderMappedRanksViewModel(new HDMWorkOrderMappedRanks()
                {
                    Rank = "Engineer",
                    ManHours = engManHrs
                }, NavigationContext.DesignContext()));
                Add(new HDMWorkOrderMappedRanksViewModel(new HDMWorkOrderMappedRanks()
                {
                    Rank = "2nd Engineer",
                    ManHours = engSecManHrs

                }, NavigationContext.DesignContext()));
                Add(new HDMWorkOrderMappedRanksViewModel(new HDMWorkOrderMappedRanks()
                {
                    Rank = "Painter",
                    ManHours = painterManHrs
                }, NavigationContext.DesignContext()));
                Add(new HDMWorkOrderMappedRanksViewModel(new HDMWorkOrderMappedRanks()
                {
                    Rank = "Super Intendent",
                    ManHours = renManHrs

                }, NavigationContext.DesignContext()));
                Add(new HDMWorkOrderMappedRanksViewModel(new HDMWorkOrderMappedRanks()
                {
                    Rank = "Telecom Engineer",
                    ManHours = renManHrs

                }, NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// Adds the given rows at once, wiring their callbacks and computing the count and total;
        /// the parent id stays unset here.
        /// </summary>
        public HdmRankCollectionViewModel (List<HDMWorkOrderMappedRanksViewModel> mappedRankList, string departmentId, INavigationContext context)
            : base(context)
        {
            _departmentId = departmentId;
            AddMappedRankList(mappedRankList);
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem()
                {
                    Label = "Delete Staff",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry")
                },
    };
        }

        /// <summary>
        /// Validation is left to each row view model; the old values are not used.
        /// </summary>
        protected override bool ValidateItem(HDMWorkOrderMappedRanksViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        /// <summary>
        /// Returns an already completed task without loading anything, so a refresh leaves the
        /// current rows as they are.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<HDMWorkOrderMappedRanksViewModel>(null);
        }

        /// <summary>
        /// After a row is edited, the owner is notified first, then the man-hour total and row
        /// count are recomputed.
        /// </summary>
        protected override void UpdateItem(HDMWorkOrderMappedRanksViewModel item)
        {
            RaiseStaffCollectionUpdated();
            UpdateTotalManHours();
            UpdateRowCounts();
        }
        /// <summary>
        /// When no undeleted row exists, an empty collection is built, so the target screen
        /// receives an empty StaffList rather than null.
        /// </summary>
        private void AddStaff()
        {
            SpecialisedObservableCollection<HDMWorkOrderMappedRanksViewModel> staffCollection;
            if (Items != null && Items.Any(staff => !staff.IsDeleted))
            {
                staffCollection = new SpecialisedObservableCollection<HDMWorkOrderMappedRanksViewModel>(NavigationContext, Items.Where(staff => !staff.IsDeleted));
            }
            else
            {
                staffCollection = new SpecialisedObservableCollection<HDMWorkOrderMappedRanksViewModel>(NavigationContext);
            }
            // The target screen gets the underlying entities, not the view models, under these
            // keys.
            var navigationEntity = new Dictionary<string, object>()
            {
                {"StaffList", staffCollection.Select(x => x.Entity).ToList()},
                {"DeparementId", _departmentId},
                {"ParentId", _parentId}
            };
            VMService.ModuleNavigationService.Common.NavigateToAddEditStaff(NavigationContext, navigationEntity);
        }

        /// <summary>
        /// Null or empty input adds nothing but still recomputes the count and total. Callbacks are
        /// assigned here with =, replacing any handler a row already had, whereas AddMappedRank
        /// adds to them with +=.
        /// </summary>
        public void AddMappedRankList(List<HDMWorkOrderMappedRanksViewModel> mappedRankList)
        {
            if (mappedRankList != null && mappedRankList.Any())
            {
                mappedRankList.ToList().ForEach(rank =>
                {
                    rank.SelectionChanged = RaiseSelectionChanged;
                    rank.ExternalChanges = RaiseStaffCollectionUpdated;
                });
                this.AddRange(mappedRankList);
            }
            UpdateRowCounts();
            UpdateTotalManHours();
        }

        public void AddMappedRank(HDMWorkOrderMappedRanksViewModel mappedRank)
        {
            mappedRank.SelectionChanged += RaiseSelectionChanged;
            mappedRank.ExternalChanges += RaiseStaffCollectionUpdated;
            Add(mappedRank);
            UpdateRowCounts();
            UpdateTotalManHours();
        }

        public void UpdateRowCounts()
        {
            // Deleted rows stay in Items, so they are left out of the count here.
            TotalRowCount = Items.Count(x => !x.IsDeleted);
        }

        public void UpdateTotalManHours()
        {
            // A row with no man-hours counts as 0; for example, rows of 6, 5 and no value give a
            // total of 11.
            TotalManHours = Convert.ToInt32(Items.Where(staff => !staff.IsDeleted).Select(staff => staff.ManHours.GetValueOrDefault()).Sum());
        }

        /// <summary>
        /// Applies the select-all flag to every undeleted row, then raises the flag and command
        /// changes; deleted rows keep their selection state.
        /// </summary>
        private void SelectAllStaffAction()
        {
            if (IsSelectAllStaff)
            {
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList()
                    .ForEach(staff => staff.IsSelected = true);
                _isSelectAllStaff = true;
            }
            else
            {
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList()
                    .ForEach(staff => staff.IsSelected = false);
            }
            RaisePropertyChanged(() => IsSelectAllStaff);
            RaiseCommandChanges();
        }

        private bool CanDeleteStaff()
        {
            // Enabled while any row is selected, whether deleted or not.
            return Items != null && Items.Any(staff => staff.IsSelected);
        }

        private void ConfirmDelete()
        {
            // The deletion runs only from the dialog's Closed callback, after the user answers.
            var parameters = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected staff(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed
            };
            VMService.DialogService.Confirm(parameters);
        }

        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // Only an explicit true deletes; false or null leaves the rows untouched.
            if (Equals(shouldDelete, true))
            {
                DeleteStaff();
            }
        }

        private void DeleteStaff()
        {
            if (Items == null) return;
            // Each selected row adds its Entity.RnkId, so two selected rows with the same id put
            // that id in the list twice and the loop below handles it twice.
            var staffToDelete = Items.Where(staff => staff.IsSelected).ToList();
            if (staffToDelete != null && staffToDelete.Any())
            {
                var staffIdList = staffToDelete.Select(x => x.Entity.RnkId).ToList();
                if (Items != null && Items.Any()) {
                    // Example: a saved row S (HmrId set) and an unsaved row U, both selected with
                    // RnkId 7, give the list [7, 7]; the first pass flags S, and the second finds
                    // no undeleted saved match and flags U. Flagged rows are also unselected.
                    foreach (var id in staffIdList)
                    {
                        // Selected rows that already have an HmrId are matched first, so when a
                        // selected saved row and a selected unsaved row share the same RnkId, the
                        // saved one is the one marked deleted first for that id.
                        var oldRank = Items.FirstOrDefault(staff => staff.IsSelected && staff.HmrId != null && staff.RnkId == id && !staff.IsDeleted);
                        if (oldRank != null) { 
                        oldRank.IsDeleted = true;
                        oldRank.IsSelected = false;
                        }
                        else
                        {
                            // Only when no undeleted selected saved row has this RnkId does the
                            // selected unsaved row (HmrId null) get marked instead.
                            var newRank = Items.FirstOrDefault(rank => rank.IsSelected && rank.HmrId == null && rank.RnkId == id && !rank.IsDeleted);
                            if (newRank != null) { 
                                newRank.IsDeleted = true;
                                newRank.IsSelected = false;
                            }
                        }
                    }
                }
                // The owner is notified only when something was selected; the count and total
                // below are refreshed whenever Items exists.
                RaiseStaffCollectionUpdated();
            }
            UpdateRowCounts();
            UpdateTotalManHours();
        }

        private void RaiseStaffCommandChanges()
        {
            if (DeleteStaffCommand != null)
            {
                DeleteStaffCommand.RaiseCanExecuteChanged();
            }
        }

        private void RaiseStaffCollectionUpdated()
        {
            if (StaffCollectionUpdated != null)
            {
                StaffCollectionUpdated();
            }
        }
        private void RaiseSelectionChanged()
        {
            // True only when at least one undeleted row exists and every undeleted row is
            // selected, so an empty or all-deleted list gives false. The backing field is set
            // directly and the change is raised by hand.
            _isSelectAllStaff = Items.Any(rank => !rank.IsDeleted) && Items.Where(rank => !rank.IsDeleted).Select(undeletedRank => undeletedRank).All(undeletedRank => undeletedRank.IsSelected);
            RaisePropertyChanged(() => IsSelectAllStaff);
            RaiseStaffCommandChanges();
        }

        /// <summary>
        /// Drops the owner callback and both cached commands before the base cleanup; reading the
        /// command properties again would build new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (StaffCollectionUpdated != null)
            {
                StaffCollectionUpdated = null;
            }
            _deleteStaffCommand = null;
            _addStaffCommand = null;
            base.Cleanup();
        }
    }
}
