using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// A editable collection of <see cref="MocTaskDocumentChecklistViewModel"/>
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEditableCollection&lt;EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange.MocTaskDocumentChecklistViewModel&gt;" />
    public partial class CommonMOCCheckListEditableCollection : BaseEditableCollection<MocTaskDocumentChecklistViewModel>
    {
        /// <summary>
        /// Gets or sets the external changes.
        /// </summary>
        /// <value>
        /// The external changes.
        /// </value>
        public Action ExternalChanges;

        private int _totalChecklistCount;
        private RelayCommand _addCheckListCommand;
        private RelayCommand _editCommand;

        /// <summary>
        /// Gets the total checklist count.
        /// </summary>
        /// <value>
        /// The total checklist count.
        /// </value>
        public int TotalChecklistCount
        {
            get { return this._totalChecklistCount; }
        }

        /// <summary>
        /// Gets the add check list command.
        /// </summary>
        /// <value>
        /// The add check list command.
        /// </value>
        public RelayCommand AddCheckListCommand
        {
            get
            {
                return this._addCheckListCommand ?? (this._addCheckListCommand = new RelayCommand(this.AddCheckList, CanAddCheckList));
            }
        }

        /// <summary>
        /// Gets the edit command.
        /// </summary>
        /// <value>
        /// The edit command.
        /// </value>
        public RelayCommand EditCommand
        {
            get { return this._editCommand ?? (this._editCommand = new RelayCommand(this.Edit, CanEdit)); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonMOCCheckListEditableCollection" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public CommonMOCCheckListEditableCollection(INavigationContext navigationContext) : base(navigationContext)
        {
            // The checklist dialog sends its chosen items as a message keyed by this collection's
            // ID, so only this instance receives its own picks.
            Messenger.Default.Register<List<MocTaskDocumentChecklistViewModel>>(this, this.ID, this.OnCheckListAdded);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonMOCCheckListEditableCollection"/> class.
        /// </summary>
        public CommonMOCCheckListEditableCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                INavigationContext context = NavigationContext.DesignContext();

                MocTaskDocumentChecklist item = new MocTaskDocumentChecklist()
                {
                    ChecklistDescription = "Garbage Collection",
                    Description = "Garbage Collection",
                    VesId = "GLAS000412"
                };

                this.Add(new MocTaskDocumentChecklistViewModel(item, context));
            }
        }

        ///<summary>Creates a new item to add to the element.</summary>
        ///<returns>The new item to add.</returns>
        public override object Create()
        {
            // The count is updated before the new row exists, so it shows the earlier number until
            // something else updates it.
            this.UpdateChecklistCount();
            // A new row reports changes to the owner, while rows added through AddItem only
            // refresh commands.
            return new MocTaskDocumentChecklistViewModel(NavigationContext) { ExternalChanges = this.RaiseExternalChanges };
        }

        /// <summary>
        /// Refreshes the items.
        /// </summary>
        /// <param name="token">The token.</param>
        public override async Task RefreshItems(CancellationToken token)
        {
        }

        /// <summary>
        /// Validates the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="oldValues">The old values.</param>
        /// <returns></returns>
        protected override bool ValidateItem(MocTaskDocumentChecklistViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                if (this.Items != null && this.Items.Any())
                {
                    // Another row is a duplicate if it is not deleted, is not the same row, and
                    // has the same type. Rows with no type are never duplicates.
                    item.IsDuplicate = this.Items.Any(check => check.ID != item.ID && !check.IsDeleted && check.SelectedType != null && item.SelectedType != null && check.SelectedType.MoaId == item.SelectedType.MoaId);
                }

                return item.Validate();
            }

            return false;
        }

        /// <summary>
        /// Executes the delete.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (this.SelectedItem != null)
            {
                // A row without an MtcId has not been stored yet, so it is removed outright. A
                // stored row is only marked deleted so the deletion can still be sent on save.
                if (string.IsNullOrWhiteSpace(this.SelectedItem.MtcId))
                {
                    this.Remove(this.SelectedItem);
                }
                else
                {
                    this.SelectedItem.IsDeleted = true;
                }
            }

            // The selection is cleared and the owner, commands and count are refreshed even when
            // nothing was selected.
            this.SelectedItem = null;
            this.RaiseExternalChanges();
            this.RaiseCommandChanges();
            this.UpdateChecklistCount();
        }

        /// <summary>
        /// Adds the item to the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        public void AddItem(MocTaskDocumentChecklistViewModel item)
        {
            if (item != null)
            {
                // Item changes only re-evaluate commands here; they do not raise ExternalChanges.
                item.ExternalChanges = this.RaiseCommandChanges;
                base.Add(item);
            }
        }

        /// <summary>
        /// Raises the external changes.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                this.ExternalChanges();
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
        /// Edits this instance.
        /// </summary>
        private void Edit()
        {
            this.VMService.ModuleNavigationService.ManagementOfChange.NavigateChecklistDialogView(this.NavigationContext, this.GetCheckListParameters());
        }

        #region Private
        /// <summary>
        /// Called when [task document check list added].
        /// </summary>
        /// <param name="items">The items.</param>
        private void OnCheckListAdded(List<MocTaskDocumentChecklistViewModel> items)
        {
            // The dialog returns the whole list, so the current items are replaced rather than
            // merged. An empty or null list leaves the collection empty.
            this.Reset();
            if (items != null && items.Any())
            {
                base.AddRange(items);
            }

            // The collection is marked dirty even when the dialog returned nothing, because the
            // earlier items were cleared.
            base.AddIsDirty();

            this.RaiseExternalChanges();
            this.RaiseCommandChanges();
            this.UpdateChecklistCount();
        }

        /// <summary>
        /// Adds the check list.
        /// </summary>
        private void AddCheckList()
        {
            // Adding and editing open the same dialog with the same parameters. The current
            // entities go along so the dialog can check for duplicates.
            this.VMService.ModuleNavigationService.ManagementOfChange.NavigateChecklistDialogView(this.NavigationContext, this.GetCheckListParameters());
        }

        /// <summary>
        /// Gets the navigiation parameters for the check list , if the list already exists the items are sent for duplicate check
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, object> GetCheckListParameters()
        {
            return new System.Collections.Generic.Dictionary<string, object>()
            {
                { "ParentId", this.ID },
                { "CheckList", this.GetCheckListItems() }
            };
        }

        /// <summary>
        /// Gets the check list items.
        /// </summary>
        /// <returns></returns>
        private List<MocTaskDocumentChecklist> GetCheckListItems()
        {
            if (this.Items != null && this.Items.Any())
            {
                return this.Items.Select(item => item.Entity).ToList();
            }

            // The dialog gets null instead of an empty list when there are no items.
            return null;
        }

        /// <summary>
        /// Updates the checklist count.
        /// </summary>
        /// <returns></returns>
        private void UpdateChecklistCount()
        {
            // Only rows not marked deleted are counted. For example, five rows with two marked
            // deleted give a count of 3.
            this._totalChecklistCount = this.Items == null || !this.Items.Any(x => !x.IsDeleted) ? 0 : this.Items.Count(x => !x.IsDeleted);
            this.RaisePropertyChanged(() => this.TotalChecklistCount);
        }
        #endregion

        /// <summary>
        /// Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The unregister must use the same token and handler as the register call so that this
            // exact registration is removed and the messenger stops calling a cleaned-up instance.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<List<MocTaskDocumentChecklistViewModel>>(this, this.ID, this.OnCheckListAdded);

            this._addCheckListCommand = null;
            this._editCommand = null;

            base.Cleanup();
        }
    }
}
