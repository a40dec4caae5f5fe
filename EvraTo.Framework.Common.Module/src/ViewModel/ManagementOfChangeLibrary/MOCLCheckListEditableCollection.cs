/*
 * Keeps a task document's checklist rows as an editable collection of row view-models. The Add and
 * Edit commands both open the same checklist dialog, passing the parent ID and the current row
 * entities. A list message sent on the Messenger with this collection's ID as token replaces every
 * row, marks the collection dirty and fires the change callbacks. Deleting drops rows that have no
 * MtcId and only flags the others IsDeleted, so the count, CanEdit and duplicate checks skip
 * flagged rows. Cleanup undoes the registration made in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Threading;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Marine.MOCLibrary;
using EvraTo.Framework.Common.Model.Marine;
using Telerik.Windows.Controls;
using SD.LLBLGen.Pro.QuerySpec;

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChangeLibrary
{
    public partial class MOCLCheckListEditableCollection : BaseEditableCollection<MOCLibraryTaskDocumentChecklistResponseViewModel>
    {
        #region Action

        /// <summary>
        /// Invoked through RaiseExternalChanges after a delete or a message-driven replace, and
        /// handed to each row made by Create as that row's ExternalChanges; it may stay null.
        /// </summary>
        public Action OnChecklistAddedOrChanged;

        #endregion

        #region Members

        /// <summary>
        /// Counts rows not flagged IsDeleted; only UpdateChecklistCount recomputes it, so it stays
        /// 0 until that first runs.
        /// </summary>
        private int _totalChecklistCount= 0;
        public int TotalChecklistCount {
            get {
                return _totalChecklistCount;
            }
        }

        private RelayCommand _addCheckListCommand;
        /// <summary>
        /// Created on first read; Cleanup nulls the field, so a later read builds a fresh command.
        /// </summary>
        public RelayCommand AddCheckListCommand { 
            get {
                return _addCheckListCommand
                    ?? (_addCheckListCommand = new RelayCommand(AddCheckList,CanAddCheckList));
            } 
        }

        private RelayCommand _editCommand;
        public RelayCommand EditCommand {
            get {
                return _editCommand
                        ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }
        #endregion
        #region Constructors

        public MOCLCheckListEditableCollection(INavigationContext navigationContext) : base(navigationContext)
        {
            // The ID token means only messages sent with the same token reach OnCheckListAdded; ID
            // is read once, here.
            Messenger.Default.Register<List<MOCLibraryTaskDocumentChecklistResponseViewModel>>(
               this,
               ID,
               OnCheckListAdded);
        }

        #endregion
        #region Base Class Member Implementations

        /// <summary>
        /// The count is recomputed before the new row joins Items, so it does not include that row.
        /// </summary>
        public override object Create() {
            UpdateChecklistCount();
            return new MOCLibraryTaskDocumentChecklistResponseViewModel(NavigationContext)
            {
                ExternalChanges = RaiseExternalChanges
            };
        }

        /// <summary>
        /// Does nothing; rows arrive only through the message handler or AddItem.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {

        }

        protected override bool ValidateItem(MOCLibraryTaskDocumentChecklistResponseViewModel item, IDictionary<string, object> oldValues) {

            if (item != null) {
                if (Items != null && Items.Any()) {
                    // For example, if rows A and B are both live and share a MoaId, validating A
                    // sets A.IsDuplicate to true; B's flag changes only when B itself is
                    // validated. When Items is empty the flag is left as it was.
                    item.IsDuplicate = Items.Any(check =>  check.ID != item.ID && !check.IsDeleted && check.SelectedType != null 
                                                    && item.SelectedType != null && check.SelectedType.MoaId == item.SelectedType.MoaId);
                }

                return item.Validate();
            }

            return false;
        }

        protected override void ExecuteDelete() {
            if (SelectedItem != null) {
               
                // Rows without an MtcId leave Items. Flagged rows stay in Items and are still sent
                // to the dialog by GetCheckListItems.
                if (string.IsNullOrWhiteSpace(SelectedItem.MtcId)) {
                    Remove(SelectedItem);
                }
                else {
                    SelectedItem.IsDeleted = true;
                }
            }
            
            // These steps run even when nothing was selected.
            SelectedItem = null;
            RaiseExternalChanges();
            RaiseCommandChanges();
            UpdateChecklistCount();
        }
        public void AddItem(MOCLibraryTaskDocumentChecklistResponseViewModel item)
        {
            if (item != null)
            {
                // Rows added here notify command state, whereas rows from Create notify the outer
                // callback.
                item.ExternalChanges = RaiseCommandChanges;
                Add(item);
            }
        }
        #endregion

        #region Method

        void RaiseExternalChanges() {
            if(OnChecklistAddedOrChanged != null) {
                OnChecklistAddedOrChanged();
            }
        }

        void Edit() {
            VMService.ModuleNavigationService.MarineMaintenance.NavigateMOCLChecklistDialogView(NavigationContext, GetCheckListParameters());
        }

        /// <summary>
        /// Reset comes first, so the message replaces the whole list rather than merging into it. A
        /// null or empty list leaves the collection empty but still marks it dirty. Rows from the
        /// message keep whatever ExternalChanges they already had.
        /// </summary>
        void OnCheckListAdded(List<MOCLibraryTaskDocumentChecklistResponseViewModel> items) {
            Reset();
            if (items != null && items.Any()) {
                AddRange(items);
            }

            AddIsDirty();
            RaiseExternalChanges();
            RaiseCommandChanges();
            UpdateChecklistCount();
        }

        bool CanAddCheckList() {
            return !IsBusy && !IsInEditMode;
        }

        /// <summary>
        /// Editing opens the checklist dialog over the items there are, so it needs one that is not deleted.
        /// </summary>
        bool CanEdit() {
            return !IsBusy && !IsInEditMode && Items != null && Items.Any(item => !item.IsDeleted);
        }

        void AddCheckList() {
            // Same navigation and parameters as Edit; only the CanExecute guard differs.
            VMService.ModuleNavigationService.MarineMaintenance.NavigateMOCLChecklistDialogView(NavigationContext, GetCheckListParameters());
        }
        Dictionary<string, object> GetCheckListParameters()
        {
            // The dialog receives ParentId as this collection's ID and CheckList as the entity
            // list, which may be null.
            return new Dictionary<string, object>
            {
                {"ParentId", ID},
                { "CheckList", GetCheckListItems()}
            };
        }


        List<MOCLibraryTaskDocumentChecklistResponse> GetCheckListItems(){
            if (Items != null && Items.Any()){
                // Deleted-flagged rows are included; with no rows the result is null, not an empty
                // list.
                return Items.Select(item=>item.Entity).ToList();
            }
            return null;
        }


         void UpdateChecklistCount(){
            // For example, three rows with one flagged IsDeleted give 2; no rows or all flagged
            // give 0.
            _totalChecklistCount = (Items!=null && Items.Any(x=>!x.IsDeleted)) ?  Items.Count(x=>!x.IsDeleted) : 0;
            RaisePropertyChanged(()=>TotalChecklistCount);
        }

        #endregion

        #region Dispose

        public override void Cleanup()
        {
            // Uses the same token and handler as the registration, so only this subscription is
            // removed.
            Messenger.Default.Unregister<List<MOCLibraryTaskDocumentChecklistResponseViewModel>>(
                   this,
                   ID,
                   OnCheckListAdded);
            _addCheckListCommand = null;
            _editCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
