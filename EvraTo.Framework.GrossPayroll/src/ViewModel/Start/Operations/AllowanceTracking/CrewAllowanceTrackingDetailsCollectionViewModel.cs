/*
 * Loads crew allowance tracking rows for one tracker tab, builds the dynamic grid columns for that
 * tab, and wraps each row in an item view model. RefreshItems fetches the column definitions and
 * the rows at the same time, then CreateVM gives each row its own copies of the shared column
 * templates, with values taken from that row's dynamic columns and payscale days. A grid control
 * provider, replaced after every refresh, hooks the grid's internal view so that _visibleItemsList
 * follows what the grid currently shows; the save getters read only that list. Select-all state
 * flows both ways: setting IsAllSelected pushes the value to every item, and each item's selection
 * change recomputes it.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.ZENNOZA;
using EvraTo.DataServices.Shared.Enumerations;
using System.ComponentModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations.AllowanceTracking
{
    /// <summary>
    /// Represents Collection class for "CrewAllowanceTrackingDetails" View Model
    /// </summary>

    public class CrewAllowanceTrackingDetailsCollectionViewModel : BaseEditableCollection<CrewAllowanceTrackingDetailsViewModel>
    {
        #region Private Properties

        /// <summary>
        /// Callback from the owner, invoked after a refresh, on every change of the grid's internal
        /// view and on every command refresh, so the parent can re-evaluate its own commands.
        /// </summary>
        private Action RaiseParentCommandChanges;

        /// <summary>
        /// Copied onto every row as HasCrewListAccess when the row is created.
        /// </summary>
        private bool _hasCrewListAccess;
        /// <summary>
        /// Raw rows from the last fetch; null after a cancelled request or when the tab value
        /// matches no case in GetTrackingDetailsAsync.
        /// </summary>
        private List<CrewAllowanceTrackingDetails> _crewAllowanceTrackings;

        /// <summary>
        /// Held so the CollectionChanged handler can be detached when the grid is captured again or
        /// cleaned up.
        /// </summary>
        private ICollectionView _internalView;
        /// <summary>
        /// Snapshot of the rows in the grid's internal view, rebuilt on each view change; while it
        /// is null the save getters return empty lists.
        /// </summary>
        private List<CrewAllowanceTrackingDetailsViewModel> _visibleItemsList;

        /// <summary>
        /// Column templates shared by all rows; CreateVM copies them per row with the row as owner.
        /// </summary>
        private SpecialisedObservableCollection<AllowanceGenericColumn> _additionalColumns;

        /// <summary>
        /// Fixed at construction; decides which service calls load columns and rows and how
        /// CreateVM reads cell values.
        /// </summary>
        private AllowanceTrackerType _allowanceTrackerType;
        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// GetAdditionalColumnsAsync clears and refills this collection in place instead of
        /// assigning a new one.
        /// </summary>
        public SpecialisedObservableCollection<AllowanceGenericColumn> AdditionalColumns
        {
            get
            {
                return this._additionalColumns;
            }
            set
            {
                Set(() => this.AdditionalColumns, ref _additionalColumns, value);
            }
        }

        private bool _isColumnLoaded;
        /// <summary>
        /// RefreshItems resets this to false before any data is loaded.
        /// </summary>
        public bool IsColumnLoaded
        {
            get
            {
                return this._isColumnLoaded;
            }
            set
            {
                Set(() => this.IsColumnLoaded, ref _isColumnLoaded, value);
            }
        }
        public bool IsEarning;
        public bool IsAllowance;

        public bool IsApproved;
        private CrewAllowanceTrackerSearchRequest _searchRequest;

        /// <summary>
        /// Passed unchanged to every service call; CleanupProperties sets it to null, so it has to
        /// be assigned again before the next refresh.
        /// </summary>
        public CrewAllowanceTrackerSearchRequest SearchRequest
        {
            get
            {
                return this._searchRequest;
            }
            set
            {
                Set(() => this.SearchRequest, ref _searchRequest, value);
            }
        }

        private bool _isAllSelected;

        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }

            set
            {
                // Set returns true only when the value really changes, so assigning the same value
                // does not push it to the items again.
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    OnIsAllSelectedChanged();
                }
            }
        }

        private IControlInstanceProvider _gridViewData;
        /// <summary>
        /// Its capture callback OnGridViewDataCaptured attaches to the grid's internal view once
        /// the grid control is available.
        /// </summary>
        public IControlInstanceProvider GridViewData
        {
            get
            {
                return _gridViewData;
            }
            set
            {
                Set(() => GridViewData, ref _gridViewData, value);
            }
        }
        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewAllowanceTrackingDetailsCollectionViewModel"/> class.
        /// </summary>
        public CrewAllowanceTrackingDetailsCollectionViewModel(INavigationContext navigationContext, AllowanceTrackerType tab, Action raiseCommandChanges, bool hasCrewListAccess) : base(navigationContext)
        {
            this.RaiseParentCommandChanges = raiseCommandChanges;
            this._allowanceTrackerType = tab;
            // Starts with an empty collection so CreateVM and GetAdditionalColumnsAsync can read
            // it before any columns have been loaded.
            this.AdditionalColumns = new SpecialisedObservableCollection<AllowanceGenericColumn>();
            this._hasCrewListAccess = hasCrewListAccess;

            GridViewData = EvraTo.Framework.Common.Module.Helper.Data.ControlInstanceProvider.GetNewProvider(OnGridViewDataCaptured);
        }
        #endregion Constructor

        #region Public Methods and Functions

        /// <summary>
        /// Refreshes the items async.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        public override async Task RefreshItems(CancellationToken token)
        {
            this.IsColumnLoaded = false;

            // Both loads must finish before rows are built, because CreateVM copies its cells from
            // AdditionalColumns.
            await Task.WhenAll(GetAdditionalColumnsAsync(token), GetTrackingDetailsAsync(token));

            // A cancelled fetch or a null result leaves _crewAllowanceTrackings null, and nothing
            // is added.
            if (this._crewAllowanceTrackings != null && this._crewAllowanceTrackings.Any())
            {
                AddRange(_crewAllowanceTrackings.Select(x => this.CreateVM(x)).ToList());
            }

            // A fresh provider makes the grid capture again, so OnGridViewDataCaptured
            // re-subscribes to whatever internal view the grid now has.
            GridViewData = EvraTo.Framework.Common.Module.Helper.Data.ControlInstanceProvider.GetNewProvider(OnGridViewDataCaptured);
            RaiseParentCommandChanges?.Invoke();
        }

        #endregion Public Methods and Functions

        #region Private Methods and Functions

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The parent is notified before the base class refreshes this collection's own
            // commands.
            RaiseParentCommandChanges?.Invoke();
            base.RaiseCommandChanges();
        }

        protected override bool ValidateItem(CrewAllowanceTrackingDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // Validation is left to the row itself; the old values are not consulted.
            return item.Validate();
        }
        private void OnGridViewDataCaptured()
        {
            if (this._internalView != null)
            {
                // Detaching from the previous view first keeps the handler attached to only one
                // view at a time.
                this._internalView.CollectionChanged -= this.OnInternalViewCollectionChanged;
            }
            // If this returns null, no handler is attached and _visibleItemsList keeps its
            // previous contents.
            _internalView = GridViewData.AsGridView().GetGridViewInternalView();
            if (_internalView != null)
            {
                this._internalView.CollectionChanged += this.OnInternalViewCollectionChanged;
            }
        }


        private void OnInternalViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Keeps only the row view models, in the view's current order and filtering; becomes
            // null if the view has been released.
            this._visibleItemsList = this._internalView?.OfType<CrewAllowanceTrackingDetailsViewModel>().ToList();
            this.RaiseParentCommandChanges?.Invoke();
        }

        private async Task GetTrackingDetailsAsync(CancellationToken token)
        {
            // Reset first so that a tab value with no matching case leaves null instead of the
            // previous rows.
            this._crewAllowanceTrackings = null;
            switch (this._allowanceTrackerType)
            {
                case AllowanceTrackerType.Allowance:
                    this._crewAllowanceTrackings = await this.GetAllowanceTrackingDetailsAsync(token);
                    break;
                case AllowanceTrackerType.EarningsAndDeductions:
                    this._crewAllowanceTrackings = await this.GetCrewAllowanceTrackerEarningsDeductionsAsync(token);
                    break;

                case AllowanceTrackerType.SummaryOfTrackers: this._crewAllowanceTrackings = await this.GetSummaryTrackingDetails(token); break;
            }
        }


        /// <summary>
        /// Marks the collection busy for the duration of the call; a cancellation is swallowed and
        /// yields null, while any other exception propagates after the finally block clears the
        /// busy flag.
        /// </summary>
        private async Task<List<CrewAllowanceTrackingDetails>> GetSummaryTrackingDetails(CancellationToken token)
        {
            List<CrewAllowanceTrackingDetails> crewAllowanceTrackings = null;

            // Flag as busy.
            this.AddIsBusy();

            try
            {
                crewAllowanceTrackings = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllowanceSummaryTrackingDetails(this.SearchRequest, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Flag as not busy.
                this.RemoveIsBusy();
            }
            return crewAllowanceTrackings;
        }

        /// <summary>
        /// Same busy and cancellation handling as GetSummaryTrackingDetails, for the earnings and
        /// deductions service call.
        /// </summary>
        private async Task<List<CrewAllowanceTrackingDetails>> GetCrewAllowanceTrackerEarningsDeductionsAsync(CancellationToken token)
        {
            List<CrewAllowanceTrackingDetails> crewAllowanceTrackings = null;

            // Flag as busy.
            this.AddIsBusy();

            try
            {
                crewAllowanceTrackings = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllowanceTrackerEarningsDeductionDetails(this.SearchRequest, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Flag as not busy.
                this.RemoveIsBusy();
            }
            return crewAllowanceTrackings;
        }

        /// <summary>
        /// Same busy and cancellation handling as GetSummaryTrackingDetails, for the allowance
        /// service call.
        /// </summary>
        private async Task<List<CrewAllowanceTrackingDetails>> GetAllowanceTrackingDetailsAsync(CancellationToken token)
        {
            List<CrewAllowanceTrackingDetails> crewAllowanceTrackings = null;

            // Flag as busy.
            this.AddIsBusy();

            try
            {
                crewAllowanceTrackings = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllowanceTrackingDetails(this.SearchRequest, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Flag as not busy.
                this.RemoveIsBusy();
            }
            return crewAllowanceTrackings;
        }

        /// <summary>
        /// Only the Allowance and EarningsAndDeductions tabs request columns; for SummaryOfTrackers
        /// additionalColumns stays null, so AdditionalColumns is left as it was.
        /// </summary>
        private async Task GetAdditionalColumnsAsync(CancellationToken token)
        {
            List<CrewAllowanceTrackerPayscaleColumns> additionalColumns = null;

            // Flag as busy.
            this.AddIsBusy();

            try
            {
                if (this._allowanceTrackerType == AllowanceTrackerType.Allowance)
                {
                    additionalColumns = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllowanceTrackerPayscaleColumns(this.SearchRequest, token);

                }
                if (AllowanceTrackerType.EarningsAndDeductions == this._allowanceTrackerType)
                {
                    additionalColumns = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllowanceTrackerEarningsDeductionsPayscaleColumns(this.SearchRequest, token);

                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Flag as not busy.
                this.RemoveIsBusy();
            }
            // The existing columns are cleared only inside this branch, so an empty or cancelled
            // result keeps the previous column set.
            if (additionalColumns != null && additionalColumns.Any())
            {
                var finalAdditionalColumns = new SpecialisedObservableCollection<AllowanceGenericColumn>();
                // Each service entry produces up to three grid columns: a days column (Allowance
                // tab with a Day_PSN_ID only), the value column, and a read-only total after the
                // last entry of its TotalHeaderId group. For example, entries A and B sharing
                // total T on the Allowance tab, both with day ids, give Day A, A, Day B, B, Total
                // T.
                additionalColumns.ForEach(x =>
                {
                    if (this._allowanceTrackerType == AllowanceTrackerType.Allowance && x.Day_PSN_ID != null)
                    {
                        finalAdditionalColumns.Add(new AllowanceGenericColumn(this.NavigationContext, null)
                        {
                            IsDayColumn = true,
                            ContentEditTemplate = "AllowanceDynamicDaysCellEditTemplate",
                            ContentTemplate = "AllowanceDynamicDaysCellTemplate",
                            Header = x.Day_PSNName,
                            Identifier = x.Day_PSN_ID,
                            IdentifierPSNCode = x.Day_PSNCode,
                            HeaderGroupName = x.PSN_Name,
                            HeaderGroupText = x.PSN_Name,
                            IsReadOnlyBinding = "IsAdditionalColumnsEditable",
                            CellStyle = "CustomGridCell"
                        });
                    }

                    finalAdditionalColumns.Add(new AllowanceGenericColumn(this.NavigationContext, null)
                    {
                        IsDayColumn = false,
                        ContentEditTemplate = "AllowanceCellEditTemplate",
                        ContentTemplate = "AllowanceCellTemplate",
                        Header = x.PerDayCost_Header,
                        HeaderGroupName = x.PSN_Name,
                        HeaderGroupText = x.PSN_Name,
                        Identifier = x.PSN_ID,
                        DayIdentifier = x.Day_PSN_ID,
                        TotalId = x.TotalHeaderId,
                        IsReadOnlyBinding = "IsAdditionalColumnsEditable",
                        CellStyle = "CustomGridCell",
                        IdentifierPSNCode = x.PSNCode
                    });

                    // True only for the last entry with this TotalHeaderId, so each group gets a
                    // single total column placed after its members.
                    if (additionalColumns.Where(y => x.TotalHeaderId == y.TotalHeaderId).LastOrDefault() == x)
                    {
                        // The total column uses TotalHeaderId as its Identifier, which is the key
                        // CreateVM matches against each row's TotalHeaderId.
                        finalAdditionalColumns.Add(new AllowanceGenericColumn(this.NavigationContext, null)
                        {
                            IsDayColumn = false,
                            ContentTemplate = "AllowanceCellTemplate",
                            IsReadOnly = true,
                            Header = x.PCP_Value_Header,
                            HeaderGroupName = x.PSN_Name,
                            HeaderGroupText = x.PSN_Name,
                            Identifier = x.TotalHeaderId,
                            DayIdentifier = x.Day_PSN_ID,
                            CellStyle = "CustomReadOnlyGridCell"
                        });
                    }
                });
                // Guards against CleanupProperties having set the collection to null.
                if (this.AdditionalColumns == null)
                {
                    this.AdditionalColumns = new SpecialisedObservableCollection<AllowanceGenericColumn>();
                }
                // Emptied and refilled in place, so anything bound to this same collection
                // instance sees the new set.
                this.AdditionalColumns.Cleanup();
                if (finalAdditionalColumns != null && finalAdditionalColumns.Any())
                {
                    this.AdditionalColumns.AddRange(finalAdditionalColumns);
                }
            }
        }

        private void OnIsAllSelectedChanged()
        {
            // The items are copied to a list before each one receives the new value; commands are
            // then refreshed once for the whole change.
            this.Items.ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Creates the VM.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns></returns>
        private CrewAllowanceTrackingDetailsViewModel CreateVM(CrewAllowanceTrackingDetails entity)
        {
            // AllowanceDaysNew takes PCD_Days from the first payscale day whose PSNCode equals the
            // key of PayrollPayscaleCodes.Rest, and is null when PayscaleDays is null or has no
            // such entry.
            var vmItem = new CrewAllowanceTrackingDetailsViewModel(entity, this.NavigationContext, false)
            {
                AllowanceTrackerType = this._allowanceTrackerType,
                AllowanceDaysNew = entity.PayscaleDays == null || !entity.PayscaleDays.Any(x => x.PSNCode == EnumsHelper.GetKeyValue(PayrollPayscaleCodes.Rest)) ? null : entity.PayscaleDays.Where(x => x.PSNCode == EnumsHelper.GetKeyValue(PayrollPayscaleCodes.Rest)).FirstOrDefault().PCD_Days,
            };
            // Gives the row entity a list so later lookups and RemoveTotalColumn's RemoveAll have
            // something to act on.
            if (vmItem.Entity.DynamicColumns == null)
            {
                vmItem.Entity.DynamicColumns = new List<CrewAllowanceTrackerPayscaleColumns>();
            }
            if (this.AdditionalColumns != null && this.AdditionalColumns.Any())
            {
                vmItem.Columns = new SpecialisedObservableCollection<AllowanceGenericColumn>();
                foreach (var column in this.AdditionalColumns)
                {
                    // AllowanceValue uses the first dynamic column whose PSN_ID or TotalHeaderId
                    // equals the column Identifier: on the Allowance tab non-"Total" headers read
                    // PerDayCost, otherwise PCP_Value, and no match gives null. Days values exist
                    // only on the Allowance tab: value columns look up PayscaleDays by
                    // DayIdentifier, day columns by Identifier. For example, DayIdentifier 7 with
                    // a payscale day of PSN_ID 7 and PCD_Days 3 gives 3.
                    var dynamicColumn = new AllowanceGenericColumn(this.NavigationContext, vmItem)
                    {
                        Header = column.Header,
                        IdentifierPSNCode = column.IdentifierPSNCode,
                        Identifier = column.Identifier,
                        DayIdentifier = column.DayIdentifier,
                        ContentEditTemplate = column.ContentEditTemplate,
                        ContentTemplate = column.ContentTemplate,
                        HeaderGroupName = column.HeaderGroupName.ToUpper(),
                        HeaderGroupText = column.HeaderGroupText.ToUpper(),
                        TextAlignment = System.Windows.TextAlignment.Right,
                        AllowanceValue = !entity.DynamicColumns.Any(y => y.PSN_ID == column.Identifier || column.Identifier == y.TotalHeaderId)
             ? null : (column.Header != "Total" && this._allowanceTrackerType == AllowanceTrackerType.Allowance ? entity.DynamicColumns.Where(y => y.PSN_ID == column.Identifier || column.Identifier == y.TotalHeaderId).FirstOrDefault().PerDayCost :
                        entity.DynamicColumns.Where(y => y.PSN_ID == column.Identifier || column.Identifier == y.TotalHeaderId).FirstOrDefault().PCP_Value),

                        TotalId = column.TotalId,
                        CellStyle = column.CellStyle,
                        AllowanceDynamicDaysValue = this._allowanceTrackerType != AllowanceTrackerType.Allowance || entity.PayscaleDays == null ? null :
                        !column.IsDayColumn ?
                      (!entity.PayscaleDays.Any(y => y.PSN_ID == column.DayIdentifier) ? null : entity.PayscaleDays.Where(y => y.PSN_ID == column.DayIdentifier).FirstOrDefault().PCD_Days) :
                      (!entity.PayscaleDays.Any(y => y.PSN_ID == column.Identifier) ? null : entity.PayscaleDays.Where(y => y.PSN_ID == column.Identifier).FirstOrDefault().PCD_Days)
                    };
                    vmItem.Columns.Add(dynamicColumn);
                }
            }
            // Runs after every cell has its value, so the total covers all of the row's columns.
            vmItem.CalculateTotal();
            vmItem.IsLoaded = true;
            vmItem.HasCrewListAccess = this._hasCrewListAccess;

            // Called only after all initial values have been assigned, so those assignments come
            // before the starting dirty mark.
            vmItem.SetStartMarkDirty();

            // Each row reports its own selection changes back so IsAllSelected can be recomputed.
            vmItem.OnIsSelectedChanged += this.VmItem_OnIsSelectedChanged;
            return vmItem;
        }
        private void VmItem_OnIsSelectedChanged(object sender, EventArgs e)
        {
            // Writes the backing field directly, because going through the setter would push the
            // value back to every item; All on an empty collection yields true.
            this._isAllSelected = this.All(item => item.IsSelected);
            this.RaisePropertyChanged(() => this.IsAllSelected);
            this.RaiseCommandChanges();
        }

        public List<CrewAllowanceTrackingDetails> GetItemsForSave()
        {
            // Side effect: strips entries whose PSN_Name is "Total" from the entities of all
            // selected rows, including rows hidden from the current view.
            this.RemoveTotalColumn();
            // Returns only rows that are both selected and present in the grid's current view, or
            // an empty list if the view has not reported any change yet.
            return this._visibleItemsList?.Where(x => x.IsSelected)?.Select(x => x.Entity)?.ToList() ?? new List<CrewAllowanceTrackingDetails>();
        }
        public List<CrewAllowanceTrackingDetailsViewModel> GetItemViewModelForSave()
        {
            // Carries the same Total-stripping side effect as GetItemsForSave.
            this.RemoveTotalColumn();
            return this._visibleItemsList?.Where(x => x.IsSelected)?.ToList() ?? new List<CrewAllowanceTrackingDetailsViewModel>();
        }

        private void RemoveTotalColumn()
        {
            // Iterates Items rather than _visibleItemsList, so hidden selected rows are changed as
            // well.
            foreach (var item in this.Items.Where(x => x.IsSelected).Select(x => x.Entity))
            {
                item.DynamicColumns.RemoveAll(x => x.PSN_Name == "Total");
            }
        }

        /// <summary>
        /// Drops the loaded rows, the column templates and the search request; a later refresh
        /// needs SearchRequest assigned again.
        /// </summary>
        public void CleanupProperties()
        {
            if (_crewAllowanceTrackings != null)
            {
                _crewAllowanceTrackings.Clear();
                _crewAllowanceTrackings = null;
            }
            if (this.AdditionalColumns != null)
            {
                this.AdditionalColumns.Cleanup();
                this.AdditionalColumns = null;
            }
            
            this.SearchRequest = null;
        }
        /// <summary>
        /// Handles the cleanup of event subscriptions.
        /// </summary>
        public override void Cleanup()
        {
            // Data is released first, then the view handler is detached and the grid provider
            // cleaned up, and the base cleanup runs last.
            this.CleanupProperties();
            if (_visibleItemsList != null)
            {
                _visibleItemsList.Clear();
                _visibleItemsList = null;
            }
            if (this._internalView != null)
            {
                // Detaching here stops the grid's view from calling back into this instance after
                // cleanup.
                this._internalView.CollectionChanged -= this.OnInternalViewCollectionChanged;
                this._internalView = null;
            }
            if (GridViewData != null)
            {
                GridViewData.Cleanup();
                GridViewData = null;
            }
            base.Cleanup();
        }

        #endregion Private Methods and Functions

    }
}
