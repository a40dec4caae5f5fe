/*
 * Keeps an editable list of permit rows for an office approval in step with a shared proposed
 * start date and estimated end date, pushing any change of either date onto every row and
 * rebuilding that row's validations. Rows come in through AddEntities, which wraps stored
 * JSAAttributeDetail records, or through Create, which makes new rows, and both routes wire each
 * row's duplicate check back to CheckIsDuplicateType. Collection changes, deletes and dirty
 * cancels call the RaiseExternalCommandChanges and OnChanged callbacks so an owner can refresh its
 * commands; property edits on rows built by CreateEntity call only the first. IsValidAll,
 * GetEntitiesForSave and ClearAllIsDirty give an owner the full validation, the records to persist
 * and the reset of dirty flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Vessel;
using Lookup = EvraTo.DataServices.Shared.Contracts.Common.Lookup;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class OfficeApprovalCollectionViewModel : BaseEditableCollection<JSAAttributeDetailViewModel>
    {
        /// <summary>
        /// Callback the owner supplies; called after collection changes, deletes, dirty cancels and
        /// property edits on rows built by CreateEntity, and fully detached in Cleanup.
        /// </summary>
        public Action RaiseExternalCommandChanges;
        /// <summary>
        /// Called after collection changes, deletes and dirty cancels, but not on individual row
        /// property edits.
        /// </summary>
        public Action OnChanged;
        private bool _isAdded;
        private List<Lookup> PermitTypeList;
        private DateTime? _proposedStartDate;

        public DateTime? ProposedStartDate
        {
            get => _proposedStartDate;
            set
            {
                // Set returns true only when the value actually changed, so re-assigning the same
                // date does not touch the rows or their validations.
                if (Set(() => ProposedStartDate, ref _proposedStartDate, value))
                {
                    RaiseCommandChanges();
                    // Copies the new date onto every existing row, so a row never keeps a
                    // different date from the collection.
                    SetEntity();
                }
            }
        }

        private DateTime? _estimatedEndDate;

        public DateTime? EstimatedEndDate
        {
            get => _estimatedEndDate;
            set
            {
                if (Set(() => EstimatedEndDate, ref _estimatedEndDate, value))
                {
                    RaiseCommandChanges();
                    SetEntity();
                }
            }
        }

        /// <summary>
        /// Mirrors whether the collection holds any rows and is recomputed on every collection
        /// change.
        /// </summary>
        public bool IsAdded
        {
            get => _isAdded;
            set => Set(() => IsAdded, ref _isAdded, value);
        }


        private List<LookupViewModel> _permitList;

        public List<LookupViewModel> PermitList
        {
            get => _permitList;
            set => Set(() => PermitList, ref _permitList, value);
        }


        public OfficeApprovalCollectionViewModel(INavigationContext context, JSAAttributeDetailViewModel entity) : base(
            context)
        {
        }

        public OfficeApprovalCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// The list passed here is the same instance later given to each new row by Create and
        /// emptied by Cleanup.
        /// </summary>
        public OfficeApprovalCollectionViewModel(INavigationContext context, JSAAttributeDetailViewModel entity,
            List<LookupViewModel> PermitTypeList, bool starMark, Action raiseExternalCommand) : base(context)
        {
            this.PermitList = PermitTypeList;
            this.RaiseExternalCommandChanges = raiseExternalCommand;

            // A true starMark marks the collection dirty as soon as it is built, before any row is
            // edited.
            if (starMark)
            {
                AddIsDirty();
            }
        }

        /// <summary>
        /// Returns an already completed task; rows arrive only through AddEntities and Create,
        /// never by a refresh.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // IsAdded is updated before the callbacks run, so an owner re-checking its commands
            // sees the current empty or non-empty state.
            if (Items.Any())
            {
                IsAdded = true;
            }
            else
            {
                IsAdded = false;
            }

            RaiseExternalCommandChanges?.Invoke();
            this.OnChanged?.Invoke();
            base.OnCollectionChanged(e);
        }

        protected override void ExecuteDelete()
        {
            // A saved row is flagged as deleted so it is still sent on save; an unsaved row is
            // dropped from the list outright.
            if (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.JadId))
            {
                SelectedItem.IsDeleted = true;
            }
            else
            {
                Remove(SelectedItem);
            }
            // The collection is marked dirty on both branches, so a soft-deleted saved row still
            // reaches GetEntitiesForSave.
            AddIsDirty();
            RaiseExternalCommandChanges?.Invoke();
            this.OnChanged?.Invoke();
            VMService.DialogService.AlertOnUI(MessageType.Information, "Permit deleted successfully.");
        }

        /// <summary>
        /// Each row's validations are removed and created again after its dates are assigned, so
        /// CreateValidations runs with the current dates rather than the ones the row had before.
        /// </summary>
        public void SetEntity()
        {
            if (Items != null && Items.Any())
            {
                foreach (JSAAttributeDetailViewModel entity in Items)
                {
                    entity.EstimatedEndDate = EstimatedEndDate;
                    entity.ProposedStartDate = ProposedStartDate;
                    entity.RemoveValidations();
                    entity.CreateValidations();
                }
            }
        }


        /// <summary>
        /// A new row gets the shared permit list and the current dates before its validations are
        /// built. Its duplicate check is wired here, and the collection is flagged dirty.
        /// </summary>
        public override object Create()
        {
            JSAAttributeDetailViewModel r = new JSAAttributeDetailViewModel(NavigationContext)
            {
                PermitTypeList = PermitList,
                EstimatedEndDate = EstimatedEndDate,
                ProposedStartDate = ProposedStartDate
            };
            r.CreateValidations();
            r.IsDuplicateTypeExist += CheckIsDuplicateType;
            AddIsDirty();
            return r;
        }

        protected override bool ValidateItem(JSAAttributeDetailViewModel item,
            IDictionary<string, object> oldValues)
        {
            // A null item counts as invalid rather than throwing.
            if (item != null)
            {
                return item.Validate();
            }

            return false;
        }

        protected override void Cancel(JSAAttributeDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Only a dirty collection is reset and reported, so cancelling an untouched edit
            // raises no callbacks.
            if (IsDirty)
            {
                RemoveIsDirty();
                RaiseExternalCommandChanges?.Invoke();
                this.OnChanged?.Invoke();
            }

            base.Cancel(item, oldValues);
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Builds one entry, "Remove Permit", bound to DeleteCommand, so choosing it runs
        /// ExecuteDelete on the selected row.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> output = new List<MenuItem>
            {
                new MenuItem
                {
                    Label = "Remove Permit",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("RemoveGeometry"),
                    IsEnabled = true
                }
            };
            return output;
        }

        /// <summary>
        /// True when another row that is not soft-deleted has the same non-blank JslId and
        /// PermitNumber as the given item. For example, rows A and B both with JslId "x" and
        /// PermitNumber "7": checking B finds A and returns true. If A is soft-deleted, or A's
        /// PermitNumber is blank, it returns false.
        /// </summary>
        private bool CheckIsDuplicateType(JSAAttributeDetailViewModel item)
        {
            return this.Any(x =>
                !x.Equals(item) && !string.IsNullOrWhiteSpace(x.JslId) && !string.IsNullOrWhiteSpace(x.PermitNumber) &&
                !x.IsDeleted && Equals(x.PermitNumber, item.PermitNumber) && Equals(x.JslId, item.JslId));
        }

        public void SubscribeIsDuplicateAction()
        {
            if (Items != null && Items.Any())
            {
                foreach (JSAAttributeDetailViewModel item in Items)
                {
                    // The handler is attached only where none is present, so calling this
                    // repeatedly never subscribes a row twice.
                    if (item.IsDuplicateTypeExist == null)
                    {
                        item.IsDuplicateTypeExist += CheckIsDuplicateType;
                    }
                }
            }
        }

        public void AddEntities(List<JSAAttributeDetail> entities)
        {
            // A null or empty list adds nothing; otherwise every record is wrapped by CreateEntity
            // and added in one AddRange call.
            if (entities != null && entities.Any())
                AddRange(entities.Select(entity => CreateEntity(entity)).ToList());
        }


        public void UpdateValidationForClosedJob()
        {
            // The rows are copied with ToList before the loop, so the reset runs over a snapshot
            // of the collection.
            if (this.Any())
                this.ToList()
                    .ForEach(entity => entity.ResetValidationsForCloseJob());
        }

        private JSAAttributeDetailViewModel CreateEntity(JSAAttributeDetail entity)
        {
            JSAAttributeDetailViewModel r;
            // A null record still yields an empty row rather than an exception.
            r = entity != null
                ? new JSAAttributeDetailViewModel(entity, NavigationContext)
                : new JSAAttributeDetailViewModel(NavigationContext);
            r.EstimatedEndDate = EstimatedEndDate;
            r.ProposedStartDate = ProposedStartDate;
            // Any property edit on the row raises RaiseExternalCommandChanges; Cleanup removes
            // this handler.
            r.PropertyChanged += OnEntityPropertyChanged;
            r.IsDuplicateTypeExist += CheckIsDuplicateType;
            return r;
        }

        private void OnEntityPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseExternalCommandChanges?.Invoke();
        }


        /// <summary>
        /// Keeps only dirty rows, and among those drops rows that are deleted but have no JadId.
        /// For example, a new row added and then deleted is skipped, while a stored row with a
        /// JadId that was deleted is kept so its removal is saved. The result holds each row's
        /// underlying Entity.
        /// </summary>
        public List<JSAAttributeDetail> GetEntitiesForSave()
        {
            return this.ToList<JSAAttributeDetailViewModel>()
                .Where(entity => entity.IsDirty && (!string.IsNullOrWhiteSpace(entity.JadId) || !entity.IsDeleted))
                .Select(n => n.Entity)?.ToList<JSAAttributeDetail>();
        }

        public bool IsValidAll()
        {
            bool isValid = true;
            // Validate is the left operand, so it runs on every row even after an earlier row has
            // failed. For rows returning false then true, the result is false and both rows have
            // been validated.
            this.ToList().ForEach(entity => isValid = entity.Validate() & isValid);
            return isValid;
        }

        public void ClearAllIsDirty()
        {
            // Clears each row's dirty flag before the collection's own.
            this.ToList().ForEach(entity => entity.ClearIsDirty());
            ClearIsDirty();
        }

        public override void Cleanup()
        {
            if (PermitList != null)
            {
                // This empties the same list instance the constructor received, which is also the
                // list held by rows made through Create.
                PermitList.Clear();
                PermitList = null;
            }

            if (RaiseExternalCommandChanges != null)
            {
                // Removes each subscriber separately before nulling the field, so no callback
                // stays attached.
                foreach (Action action in RaiseExternalCommandChanges.GetInvocationList())
                {
                    RaiseExternalCommandChanges -= action;
                }

                RaiseExternalCommandChanges = null;
            }

            if (OnChanged != null) OnChanged = null;


            // Detaches the handler CreateEntity added to each row before the base cleanup runs.
            this.ToList()
                .ForEach(entity =>
                    entity.PropertyChanged -= OnEntityPropertyChanged);

            base.Cleanup();
        }
    }
}
