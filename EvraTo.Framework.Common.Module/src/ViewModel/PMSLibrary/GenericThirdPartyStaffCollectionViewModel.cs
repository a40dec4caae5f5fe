/*
 * Editable list of third-party staff rows for a scheduled task, with multi-select delete and
 * running totals. Rows enter through AddMappedThirdPartyList or AddMappedRank, which wire each
 * row's delete-command and selection callbacks back to this list. RefreshItems loads nothing.
 * TotalRowCount and TotalManHours count only rows not flagged IsDeleted, and both are recomputed
 * after a bulk add and after a delete. The select-all flag and the per-row selections update each
 * other, and deleting selected rows first asks the user for confirmation.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSLibrary
{
    [ExcludeFromCodeCoverage]
    public class GenericThirdPartyStaffCollectionViewModel : BaseEditableCollection<GenericScheduleTaskMappedRankViewModel>
    {
        #region Constructor


        /// <summary>
        /// The third-party staff of a scheduled task, in the view's navigation context.
        /// </summary>
        public GenericThirdPartyStaffCollectionViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Parameterless constructor that uses the design context. Sample rows are added only in
        /// design mode.
        /// </summary>
        public GenericThirdPartyStaffCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    ThirdPartyPosition = "Engineer",
                    ManHours = 6

                }, NavigationContext.DesignContext()));
                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    ThirdPartyPosition = "2nd Engineer",
                    ManHours = 5

                }, NavigationContext.DesignContext()));
                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    ThirdPartyPosition = "Painter",
                    ManHours = 3

                }, NavigationContext.DesignContext()));
                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    ThirdPartyPosition = "Super Intendent",
                    ManHours = 1

                }, NavigationContext.DesignContext()));
                Add(new GenericScheduleTaskMappedRankViewModel(new GenericScheduleTaskMappedRank()
                {
                    ThirdPartyPosition = "Telecom Engineer",
                    ManHours = 1

                }, NavigationContext.DesignContext()));
            }
        }

        #endregion Constructor
        #region Methods

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    // Bound to DeleteThirdPartyCommand, so whether this entry is enabled follows
                    // CanDeleteThirdParty.
                    Label = "Delete Third Party",
                    Command = DeleteThirdPartyCommand,
                    Icon = new ResourceIcon("DeleteGeometry")
                }
            };
        }

        protected override bool ValidateItem(GenericScheduleTaskMappedRankViewModel item, IDictionary<string, object> oldValues)
        {
            // Each row validates itself; the old values are not consulted.
            return item.Validate();
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Completes at once without loading anything. The rows here come from
            // AddMappedThirdPartyList and AddMappedRank.
            return Task.FromResult<GenericScheduleTaskMappedRankViewModel>(null);
        }

        #endregion Methods

        #region Commands

        /// <summary>
        /// Re-evaluates whether the list's buttons are enabled.
        /// </summary>
        public void UpdateButtonEnabilities()
        {
            // Lets outside code re-query the can-execute state of the commands.
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            // Uses the field, so a command that was never accessed is not created just to raise
            // its change.
            if (_deleteThirdPartyCommand != null)
            {
                _deleteThirdPartyCommand.RaiseCanExecuteChanged();

            }

            base.RaiseCommandChanges();
        }
        #endregion Commands

        #region Members and Properties

        

        private int _totalRowCount;
        public int TotalRowCount
        {
            get { return _totalRowCount; }
            set { Set(() => TotalRowCount, ref _totalRowCount, value); }
        }

        private int _totalManHours;
        public int TotalManHours
        {
            get { return _totalManHours; }
            set { Set(() => TotalManHours, ref _totalManHours, value); }
        }

        private bool _isSelectAllThirdParty;
        public bool IsSelectAllThirdParty
        {
            get { return _isSelectAllThirdParty; }
            set
            {
                // Only a real change runs SelectAllThirdPartyAction. RaiseSelectionChanged writes
                // the field directly, so a change to one row's selection never triggers a
                // select-all or clear-all.
                if (Set(() => IsSelectAllThirdParty, ref _isSelectAllThirdParty, value))
                    SelectAllThirdPartyAction();
            }
        }
        #endregion Members and Properties

        #region Delete

        public void AddMappedThirdPartyList(List<GenericScheduleTaskMappedRankViewModel> mappedThirdPartyList)
        {
            if (mappedThirdPartyList != null && mappedThirdPartyList.Any())
            {
                // Handlers are assigned with =, replacing any earlier ones on these rows, whereas
                // AddMappedRank uses +=. The totals below are recomputed even for a null or empty
                // list.
                mappedThirdPartyList.ToList().ForEach((rank) =>
                {
                    rank.DeleteCommandChanges = RaiseThirdPartyCommandChanges;
                    rank.SelectionChanged = RaiseSelectionChanged;
                    
                });
                AddRange(mappedThirdPartyList);
            }

            UpdateRowCounts();
            UpdateTotalManHours();
        }

        public void AddMappedRank(GenericScheduleTaskMappedRankViewModel mappedRank)
        {
            // Unlike AddMappedThirdPartyList, this leaves TotalRowCount and TotalManHours
            // unchanged.
            mappedRank.DeleteCommandChanges += RaiseThirdPartyCommandChanges;
            mappedRank.SelectionChanged += RaiseSelectionChanged;
            
            Add(mappedRank);
        }

        public void UpdateRowCounts()
        {
            TotalRowCount = Items.Count(x => !x.IsDeleted);
        }

        public void UpdateTotalManHours()
        {
            // A null ManHours counts as 0. For example, rows of 6, null and 3, with the 3 deleted,
            // give 6.
            TotalManHours = Items.Where(thirdParty => !thirdParty.IsDeleted).Sum(thirdParty => thirdParty.ManHours.GetValueOrDefault());
        }
        #endregion Delete

        #region Commands

        private void SelectAllThirdPartyAction()
        {
            if (IsSelectAllThirdParty)
            {
                // Deleted rows keep whatever selection state they had.
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList().ForEach(staff => staff.IsSelected = true);
                // Set again after the loop because RaiseSelectionChanged, wired to each row's
                // SelectionChanged, writes this same field.
                _isSelectAllThirdParty = true;
            }
            else
            {
                Items.Where(staff => !staff.IsDeleted).Select(staff => staff).ToList().ForEach(staff => staff.IsSelected = false);
            }
            // Raised explicitly because the field may have been written without a notification.
            RaisePropertyChanged(() => IsSelectAllThirdParty);
            RaiseCommandChanges();
        }

        private bool CanDeleteThirdParty()
        {
            // Any selected row enables delete. With no rows, or none selected, delete stays
            // disabled.
            return Items != null && Items.Any(staff => staff.IsSelected);
        }

        private RelayCommand _deleteThirdPartyCommand;
        public RelayCommand DeleteThirdPartyCommand
        {
            get
            {
                return _deleteThirdPartyCommand ?? (_deleteThirdPartyCommand = new RelayCommand(ConfirmDelete, CanDeleteThirdParty));
            }
        }

        private void ConfirmDelete()
        {
            var shouldDelete = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected staff(s)?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnConfirmDeleteClosed
            };

            // The answer arrives in OnConfirmDeleteClosed, and deletion happens there, not here.
            VMService.DialogService.Confirm(shouldDelete);
        }

        private void OnConfirmDeleteClosed(bool? shouldDelete)
        {
            // Only an explicit true deletes; false and null do nothing.
            if (Equals(shouldDelete, true))
            {
                DeleteThirdParty();
            }
        }

        private void DeleteThirdParty()
        {
            if (Items == null) return;

            // Copied to a list first because Remove below changes Items during the loop.
            var staffToDelete = Items.Where(staff => staff.IsSelected).ToList();
            if (staffToDelete != null && staffToDelete.Any())
            {
                foreach (var thirdParty in staffToDelete)
                {
                    // Rows with a TmrId stay in the list, flagged IsDeleted, so they drop out of
                    // the totals and of select-all. Rows without one are removed outright.
                    if (thirdParty != null && !string.IsNullOrWhiteSpace(thirdParty.TmrId))
                    {
                        thirdParty.IsDeleted = true;
                        thirdParty.IsSelected = false;
                    }
                    else
                    {
                        thirdParty.IsSelected = false;
                        Remove(thirdParty);
                    }
                }
            }
            
            UpdateRowCounts();
            UpdateTotalManHours();
        }

        private void RaiseThirdPartyCommandChanges()
        {
            if (DeleteThirdPartyCommand != null)
                DeleteThirdPartyCommand.RaiseCanExecuteChanged();
        }

        private void RaiseSelectionChanged()
        {
            // Select-all is true only when at least one live row exists and every live row is
            // selected. For example, two live rows with one selected give false. The field is
            // written directly to skip the setter's select-all action.
            _isSelectAllThirdParty = Items.Any(rank => !rank.IsDeleted) && Items.Where(rank => !rank.IsDeleted).Select(undeletedRank => undeletedRank).All(undeletedRank => undeletedRank.IsSelected);
            RaisePropertyChanged(() => IsSelectAllThirdParty);
        }
        #endregion Commands
    }
}
