/*
 * Holds the editable allowance template detail rows for one allowance header. It loads them from
 * the gross payroll service and tracks deletions so a final save can send both edited and removed
 * rows. RefreshItems resets the collection, then fills it through CreateVm, which wires each row's
 * property, selection and rank-validation events back to the collection. Row selection and
 * IsAllSelected are kept in step in both directions, and row property changes re-raise command
 * state through the optional callback. In all-ranked mode the rows collapse to a single entry
 * whose rank reads ALL, and rank validation is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayAllowanceTemplateDetailCollection : BaseEditableCollection<PayAllowanceTemplateDetailViewModel>
    {
        #region Properties

        /// <summary>
        /// Optional owner callback, called before the base command refresh whenever a row property
        /// changes; cleared in Cleanup.
        /// </summary>
        public Action _raiseCommandChanges;
        private bool _isAllSelected;
        /// <summary>
        /// Fixed at construction; it switches RefreshItems to single-row ALL mode and is copied to
        /// each row's SkipRankValidation.
        /// </summary>
        private bool _isAllRanked;

        public string allowanceHeaderId { get; private set; }
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                // Set reports whether the value actually changed, so only a real change pushes the
                // flag down to the rows.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    OnIsAllSelectedChanged();
                }
            }
        }

        public event EventHandler IsSelectedChanged;
        /// <summary>
        /// Rows removed by ExecuteDelete, kept with Active false so the final save can still send
        /// them; the list is created by CustomReset.
        /// </summary>
        public List<PayAllowanceTemplateDetailViewModel> DeletedRecords { get; set; }

        #endregion

        #region Constructor, Load, Create

        public PayAllowanceTemplateDetailCollection(string alhID, bool isAllRanked, Action raiseCommandChanges, INavigationContext context)
            : base(context)
        {
            _raiseCommandChanges = raiseCommandChanges;
            allowanceHeaderId = alhID;
            _isAllRanked = isAllRanked;
        }

        public async override Task RefreshItems(CancellationToken token)
        {
            // Reset runs first, so old rows and pending deletions are discarded even when the
            // header id is blank and nothing is loaded.
            Reset();
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(allowanceHeaderId))
                {
                    var response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAllowanceTemplateDetailsByAlhId(allowanceHeaderId, token);
                    // Three cases. If rows come back and the mode is not all-ranked, every row is
                    // added. If rows come back in all-ranked mode, only the first is kept,
                    // relabelled ALL with no rank id. If nothing comes back in all-ranked mode,
                    // one new active ALL row is built for this header. If nothing comes back and
                    // the mode is not all-ranked, the collection stays empty.
                    if (response != null && response.Any() && _isAllRanked == false)
                    {
                        AddRange(response.Select(detail => CreateVm(detail)));
                    }
                    else if (response != null && response.Any() && _isAllRanked)
                    {
                        var selectedResponse = response.First();
                        selectedResponse.DefaultRankDecription = "ALL";
                        selectedResponse.DefaultRankId = null;
                        response = new List<PayAllowanceTemplateDetail>();
                        response.Add(selectedResponse);
                        AddRange(response.Select(detail => CreateVm(detail)));
                    }
                    else if ((response == null || !response.Any()) && _isAllRanked)
                    {
                        response = new List<PayAllowanceTemplateDetail>() {
                            new PayAllowanceTemplateDetail() {
                                DefaultRankDecription = "ALL",
                                AllowanceHeaderId = allowanceHeaderId,
                                Active = true
                            }
                        };
                        AddRange(response.Select(detail => CreateVm(detail)));
                    }
                }
            }
            finally
            {
                // The busy count is released even if the service call throws or is cancelled.
                RemoveIsBusy();
            }
        }

        public override object Create()
        {
            return CreateVm();
        }

        private void CustomReset()
        {
            // Current rows only lose their PropertyChanged handler here; deleted rows are also
            // cleaned up and the list emptied.
            this.ToList().ForEach(item => DetachEventsFromItem(item));

            if (DeletedRecords != null)
            {
                DeletedRecords.ForEach(item =>
                {
                    DetachEventsFromItem(item);
                    item.Cleanup();
                });
                DeletedRecords.Clear();
            }
            // This guarantees DeletedRecords exists before ExecuteDelete adds to it, so Reset or
            // RefreshItems must run before any delete.
            if (DeletedRecords == null)
                DeletedRecords = new List<PayAllowanceTemplateDetailViewModel>();
        }

        public override void Reset()
        {
            CustomReset();
            base.Reset();
        }

        #endregion

        #region Delete

        protected override void RaiseCommandChanges()
        {
            // The null check lets the collection work without a callback and after Cleanup has
            // cleared it.
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
            base.RaiseCommandChanges();
        }

        protected override bool CanDelete()
        {
            // Enabled only when at least one active row is selected.
            return this.Any(detail => detail.Active && detail.IsSelected);
        }

        protected override void ExecuteDelete()
        {
            // Each selected row is marked inactive, removed and moved to DeletedRecords.
            // IsAllSelected is then recomputed over the remaining rows, and the active rows are
            // validated again.
            var selectedItems = this.Where(detail => detail.IsSelected).ToList();
            selectedItems.ForEach(item => item.Active = false);
            RemoveRange(selectedItems);
            DeletedRecords.AddRange(selectedItems);
            UpdateIsAllSelectedInternally();
            IsAllDetailsValid();
        }

        #endregion

        #region Validate, Cancel

        protected override bool ValidateItem(PayAllowanceTemplateDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        protected override void Cancel(PayAllowanceTemplateDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Only an item that is no longer in the collection is cleaned up; rows still held stay
            // alive.
            if (item != null && !Contains(item))
            {
                item.Cleanup();
            }
            IsAllDetailsValid();
        }

        #endregion

        #region Events

        private void OnIsAllSelectedChanged()
        {
            // Only active rows follow the select-all toggle.
            this.Where(item => item.Active).ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));
        }

        private PayAllowanceTemplateDetailViewModel CreateVm()
        {
            return CreateVm(null);
        }

        private PayAllowanceTemplateDetailViewModel CreateVm(PayAllowanceTemplateDetail allowanceDetail)
        {
            PayAllowanceTemplateDetailViewModel item = null;
            if (allowanceDetail != null)
            {
                item = new PayAllowanceTemplateDetailViewModel(allowanceDetail, NavigationContext);
            }
            else
            {
                // A blank row is bound to this header and made active, and SetStartMarkDirty is
                // called on it; loaded rows skip this call.
                item = new PayAllowanceTemplateDetailViewModel(NavigationContext, false)
                {
                    AllowanceHeaderId = allowanceHeaderId,
                    Active = true,
                };
                item.SetStartMarkDirty();
            }
            item.SkipRankValidation = _isAllRanked;
            // Every row, loaded or new, gets these three handlers and inherits the all-ranked
            // flag.
            item.PropertyChanged += OnItemPropertyChanged;
            item.IsSelectedChanged += OnItemIsSelectedChanged;
            item.RankIdValidating += OnItemRankIdValidating;
            return item;
        }

        private void OnItemIsSelectedChanged(object sender, EventArgs e)
        {
            UpdateIsAllSelectedInternally();
        }

        private bool OnItemRankIdValidating(PayAllowanceTemplateDetailViewModel selectedItem)
        {
            bool isValidated = true;
            if (selectedItem != null && this.Any(item => item.Active))
            {
                // A rank is rejected when another active row already has the same DefaultRankId.
                // The ids are compared with object.Equals, so two null ids also clash. Example:
                // rows A and B are active with rank R1; validating B finds A and returns false.
                isValidated = !this.Any(item => !object.Equals(item, selectedItem) && item.Active && object.Equals(item.DefaultRankId, selectedItem.DefaultRankId));
            }
            return isValidated;
        }

        private void UpdateIsAllSelectedInternally()
        {

            // Writes the backing field directly, so the IsAllSelected setter does not push the
            // value back down to the rows. With no active rows the flag is false, not the vacuous
            // true that All would give.
            _isAllSelected = (this.Any(item => item.Active) ? this.Where(item => item.Active).All(item => item.IsSelected) : false);
            RaisePropertyChanged(() => IsAllSelected);
        }

        private void DetachEventsFromItem(PayAllowanceTemplateDetailViewModel item)
        {
            item.PropertyChanged -= OnItemPropertyChanged;
        }

        void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Custom Methods

        public List<PayAllowanceTemplateDetail> GetEditedListForFinalSave()
        {
            // Keeps dirty rows that are already saved or still active, so a new row that was
            // deactivated is dropped. It then adds deleted rows that have a detail id, because a
            // deleted row that was never saved has nothing to remove.
            var returnList = this.Where(item => item.IsDirty && (!item.IsNew || item.Active)).Select(item => item.Entity).ToList();
            returnList.AddRange(DeletedRecords.Where(item => !string.IsNullOrWhiteSpace(item.AllowanceDetailId)).Select(item => item.Entity));
            return returnList;
        }

        public bool IsAllDetailsValid()
        {
            bool isValid = true;
            if (isValid)
            {
                foreach (PayAllowanceTemplateDetailViewModel detail in this.Where(item => item.Active))
                {
                    // The &= operator keeps validating every active row after a failure, so each
                    // row gets its own validation state.
                    isValid &=  detail.Validate();
                }
            }
            return isValid;
        }

        #endregion

        public override void Cleanup()
        {
            // Cleared before the base cleanup, so a late row property change cannot call the
            // owner's callback.
            _raiseCommandChanges = null;
            if (DeletedRecords != null)
            {
                DeletedRecords.ForEach(item =>
                {
                    DetachEventsFromItem(item);
                    item.Cleanup();
                });
                DeletedRecords.Clear();
                DeletedRecords = null;
            }
            base.Cleanup();
        }
    }
}
