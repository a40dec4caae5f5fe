/*
 * Holds the checklist rows of an office management-of-change task document and keeps a count of
 * the rows that are not flagged deleted. Adding and editing both navigate to a checklist dialog,
 * passing this collection's ID and the current entities. The dialog's rows come back as a
 * Messenger message carrying the ID token, and they replace the collection's contents. Deleting
 * removes rows that have a blank MtcId and only flags the other rows as deleted. Validation marks
 * a row as a duplicate when another live row has the same SelectedType.MoaId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CommonOfficeMOCCheckListEditableCollection : BaseEditableCollection<OfficeMocTaskDocumentChecklistViewModel>
    {
        #region Fields


        /// <summary>
        /// Called through RaiseExternalChanges after deletes, after dialog results and by rows
        /// built in Create; while it is null, nobody is notified.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Cached count of rows that are not IsDeleted; UpdateChecklistCount recomputes it and
        /// raises TotalChecklistCount.
        /// </summary>
        private int _totalChecklistCount;
        private RelayCommand _addCheckListCommand;
        private RelayCommand _editCommand;
        #endregion

        #region Properties
        public int TotalChecklistCount => _totalChecklistCount;
        public RelayCommand AddCheckListCommand =>
            _addCheckListCommand ?? (_addCheckListCommand = new RelayCommand(AddCheckList, CanAddCheckList));

        public RelayCommand EditCommand =>
            _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));
        #endregion

        #region Constructor
        public CommonOfficeMOCCheckListEditableCollection(INavigationContext navigationContext) : base(navigationContext)
        {
            // Registered with the token ID, so only lists sent with this collection's ID reach
            // OnCheckListAdded.
            Messenger.Default.Register<List<OfficeMocTaskDocumentChecklistViewModel>>(this, ID, OnCheckListAdded);
        }

        /// <summary>
        /// Designer constructor; it adds a sample row only when IsInDesignMode is true.
        /// </summary>
        public CommonOfficeMOCCheckListEditableCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var context = Services.Default.NavigationContext.DesignContext();
                Add(new OfficeMocTaskDocumentChecklistViewModel(new OfficeMocTaskDocumentChecklist()
                    {ChecklistDescription = "Garbage Collection",Description = "Garbage Collection", VesId = "GLAS000412" },context));
            }
        }

        #endregion

        #region Overrides
        public override object Create()
        {
            // The count is taken from Items as they stand, so the returned item is not counted
            // until it is added.
            UpdateChecklistCount();
            var item = new OfficeMocTaskDocumentChecklistViewModel(NavigationContext)
            {
                ExternalChanges = RaiseExternalChanges
            };

            return item;
        }

        public override async Task RefreshItems(CancellationToken token)
        {
             
        }

        protected override bool ValidateItem(OfficeMocTaskDocumentChecklistViewModel item,
            IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                if (Items != null && Items.Any())
                {
                    // Example: rows A and B both have MoaId 5; if B is IsDeleted, A is not a
                    // duplicate, and a row without a SelectedType is never one. When Items is
                    // empty, IsDuplicate keeps its old value. The flag is set before Validate is
                    // called.
                    item.IsDuplicate = Items.Any(check =>
                        check.ID != item.ID && !check.IsDeleted && check.SelectedType != null && item.SelectedType != null 
                        && check.SelectedType.MoaId == item.SelectedType.MoaId);
                }


                return item.Validate();
            }

            // A null item counts as invalid.
            return false;
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // A row with a blank MtcId is removed from the list; otherwise it stays in Items
                // flagged IsDeleted, which drops it from the count and the duplicate check but
                // still sends it in GetCheckListItems.
                if (string.IsNullOrWhiteSpace(SelectedItem.MtcId))
                {
                    Remove(SelectedItem);
                }
                else
                {
                    SelectedItem.IsDeleted = true;
                }
            }

            // Selection is cleared even when nothing was selected, then listeners, command states
            // and the count are refreshed.
            SelectedItem = null;
            RaiseExternalChanges();
            RaiseCommandChanges();
            UpdateChecklistCount();
        }
        #endregion

        #region Additional methods
        /// <summary>
        /// A null item is ignored; added rows report changes to RaiseCommandChanges rather than to
        /// RaiseExternalChanges.
        /// </summary>
        public void AddItem(OfficeMocTaskDocumentChecklistViewModel item)
        {
            if (item != null)
            {
                item.ExternalChanges = RaiseCommandChanges;
                Add(item);
            }
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Adding and editing open the same dialog: it adds while the list is empty and edits
        /// once it holds rows.
        /// </summary>
        private bool CanAddCheckList()
        {
            return !this.Any();
        }

        private bool CanEdit()
        {
            return this.Any();
        }

        /// <summary>
        /// Same navigation as AddCheckList, so the dialog receives the current entities either way.
        /// </summary>
        private void Edit()
        { 
            VMService.ModuleNavigationService.OfficeManagementOfChange.NavigateOfficeChecklistDialogView(NavigationContext,GetCheckListParameters());
        }

        private void OnCheckListAdded(List<OfficeMocTaskDocumentChecklistViewModel> items)
        {
            // Reset runs before the received rows are added; a null or empty list adds nothing but
            // still marks the collection dirty.
            Reset();
            if (items != null && items.Any())
                AddRange(items);

            AddIsDirty();
            RaiseExternalChanges();
            RaiseCommandChanges();
            UpdateChecklistCount();
        }

        private void AddCheckList()
        {
            VMService.ModuleNavigationService.OfficeManagementOfChange.NavigateOfficeChecklistDialogView(NavigationContext,GetCheckListParameters());
        }

        private Dictionary<string, object> GetCheckListParameters()
        {
            // CheckList is null when the collection has no rows.
            return new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"CheckList", GetCheckListItems()},
            };
        }
        private List<OfficeMocTaskDocumentChecklist> GetCheckListItems()
        {
            if (Items != null && Items.Any())
            {
               // Includes rows flagged IsDeleted.
               return Items.Select(item => item.Entity).ToList();
            }
            return null;
        }

        private void UpdateChecklistCount()
        {
             // Null Items gives 0; for example three rows with one deleted gives 2.
             _totalChecklistCount = Items?.Count(x=>!x.IsDeleted) ?? 0;
             RaisePropertyChanged(() => TotalChecklistCount);
        }

        public override void Cleanup()
        {
            // Uses the same token and handler as the registration in the constructor.
            Messenger.Default.Unregister<List<OfficeMocTaskDocumentChecklistViewModel>>(this, ID,OnCheckListAdded);
            _addCheckListCommand = null;
            _editCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
