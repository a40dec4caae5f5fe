/*
 * Wraps one inventory movement history detail record for data binding. Each bound property reads
 * from the wrapped Entity, with null or 0 when there is none, and writes back through the shared
 * dirty-tracking and change-notification pattern. A handful of read-only properties derive in/out
 * quantities, per-side aux counts and a composite order number from the raw fields. Two lazily
 * built commands give the actions: one fetches auxiliary lookups for a row by EIN_ID into
 * AuxiliaryList, using the base's cancellation token and busy counter, and the other opens the
 * matching ledger voucher from GlVoucher and COY_ID. Cleanup releases the list and both commands
 * before handing off to the base teardown.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InventoryMovementHistoryDetailsViewModel : BaseEntityWrapper<InventoryMovementHistoryDetails>
    {
        /// <summary>
        /// Backing list for auxiliary details; it is cleared and set to null in Cleanup so its
        /// items are not held after the view model is torn down.
        /// </summary>
        private List<Lookup> _auxiliaryList;
        #region Properties

        public string EPI_ID
        {
            get
            {
                // With no wrapped entity the getter yields null rather than throwing, so a view
                // bound before Entity is assigned shows an empty value; the numeric and date
                // wrappers below follow the same rule with 0 or null.
                return Entity == null ? null : Entity.EPI_ID;
            }
            // Every wrapper setter here follows one pattern: with no Entity the value is silently
            // dropped and no change is raised; otherwise the dirty flag is added only when the
            // value really differs, but the change notification is raised in both cases so
            // bindings re-read the property.
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals tolerates null on either side, so clearing an
                    // already-null value, or setting null over null, neither throws nor adds the
                    // dirty flag.
                    if (!object.Equals(Entity.EPI_ID, value))
                    {
                        Entity.EPI_ID = value;
                        // The entity field is written before AddConditionalIsDirty runs, so the
                        // entity already holds the new value when the dirty flag is added.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EPI_ID);
                }
            }
        }
        /// <summary>
        /// EIN_ID is the key ShowAuxDetails reads from the row passed to it; a row whose EIN_ID is
        /// null or empty never triggers the auxiliary fetch.
        /// </summary>
        public string EIN_ID
        {
            get
            {
                return Entity == null ? null : Entity.EIN_ID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EIN_ID, value))
                    {
                        Entity.EIN_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EIN_ID);
                }
            }
        }
        /// <summary>
        /// COY_ID is read in three other places: it is the first half of PONumber, NavigateVoucher
        /// sends it as accountingCompanyId, and it is the tail of the navigation key. Its setter
        /// raises a change for COY_ID alone, not for PONumber.
        /// </summary>
        public string COY_ID
        {
            get
            {
                return Entity == null ? null : Entity.COY_ID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.COY_ID, value))
                    {
                        Entity.COY_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.COY_ID);
                }
            }
        }
        /// <summary>
        /// ORD_OrderNo is the second half of PONumber; like COY_ID, its setter names only itself in
        /// the change notification.
        /// </summary>
        public string ORD_OrderNo
        {
            get
            {
                return Entity == null ? null : Entity.ORD_OrderNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ORD_OrderNo, value))
                    {
                        Entity.ORD_OrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ORD_OrderNo);
                }
            }
        }
        public string ReasonCodeDescription
        {
            get
            {
                return Entity == null ? null : Entity.ReasonCodeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReasonCodeDescription, value))
                    {
                        Entity.ReasonCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReasonCodeDescription);
                }
            }
        }
        /// <summary>
        /// Signed quantity: positive values are read as stock in and negative values as stock out
        /// by QuantityIn, QuantityOut and the two aux read counts below.
        /// </summary>
        public int QuantityAdjusted
        {
            get
            {
                return Entity == null ? 0 : Entity.QuantityAdjusted;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value, so assigning 5 over an existing 5
                    // leaves the dirty state untouched but still raises the change below.
                    if (!object.Equals(Entity.QuantityAdjusted, value))
                    {
                        Entity.QuantityAdjusted = value;
                        AddConditionalIsDirty();
                    }
                    // Only QuantityAdjusted is named here, although QuantityIn, QuantityOut,
                    // CreditAuxReadCount and DebitAuxReadCount are all computed from it.
                    RaisePropertyChanged(() => this.QuantityAdjusted);
                }
            }
        }
        public int QuantityAllocated
        {
            get
            {
                return Entity == null ? 0 : Entity.QuantityAllocated;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuantityAllocated, value))
                    {
                        Entity.QuantityAllocated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.QuantityAllocated);
                }
            }
        }
        public string OrderReference
        {
            get
            {
                return Entity == null ? null : Entity.OrderReference;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderReference, value))
                    {
                        Entity.OrderReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderReference);
                }
            }
        }
        public decimal FunctionalAmount
        {
            get
            {
                // Decimal is non-nullable, so an absent entity reads as 0 and can't be told apart
                // from a real zero amount by the binding alone.
                return Entity == null ? 0 : Entity.FunctionalAmount;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value and ignores scale, so replacing 1.0m
                    // with 1.00m counts as no change and adds no dirty flag, even though the
                    // stored scale is not updated.
                    if (!object.Equals(Entity.FunctionalAmount, value))
                    {
                        Entity.FunctionalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FunctionalAmount);
                }
            }
        }
        public string POCurrency
        {
            get
            {
                return Entity == null ? null : Entity.POCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.POCurrency, value))
                    {
                        Entity.POCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.POCurrency);
                }
            }
        }
        public decimal AmountPO
        {
            get
            {
                return Entity == null ? 0 : Entity.AmountPO;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountPO, value))
                    {
                        Entity.AmountPO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AmountPO);
                }
            }
        }
        public decimal AmountUSD
        {
            get
            {
                return Entity == null ? 0 : Entity.AmountUSD;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AmountUSD, value))
                    {
                        Entity.AmountUSD = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AmountUSD);
                }
            }
        }
        public decimal MovementTotal
        {
            get
            {
                // Same decimal rule as FunctionalAmount: a missing entity reads as 0, and an equal
                // value at a different scale is not written.
                return Entity == null ? 0 : Entity.MovementTotal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementTotal, value))
                    {
                        Entity.MovementTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MovementTotal);
                }
            }
        }
        public string MovementType
        {
            get
            {
                return Entity == null ? null : Entity.MovementType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementType, value))
                    {
                        Entity.MovementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MovementType);
                }
            }
        }
        public string UserName
        {
            get
            {
                return Entity == null ? null : Entity.UserName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UserName);
                }
            }
        }
        /// <summary>
        /// For these nullable dates, object.Equals compares the boxed values, so going from null to
        /// a date or between two different dates marks the entity dirty, and null to null does not.
        /// </summary>
        public DateTime? OnDate
        {
            get
            {
                // The conditional here yields DateTime? null when there is no entity, matching the
                // nullable type of the entity field.
                return Entity == null ? null : Entity.OnDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OnDate, value))
                    {
                        Entity.OnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OnDate);
                }
            }
        }
        public string Supplier
        {
            get
            {
                return Entity == null ? null : Entity.Supplier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Supplier, value))
                    {
                        Entity.Supplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Supplier);
                }
            }
        }
        public string MovementReason
        {
            get
            {
                return Entity == null ? null : Entity.MovementReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementReason, value))
                    {
                        Entity.MovementReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MovementReason);
                }
            }
        }
        public string Notes
        {
            get
            {
                return Entity == null ? null : Entity.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Notes);
                }
            }
        }
        public string MovementReference
        {
            get
            {
                return Entity == null ? null : Entity.MovementReference;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementReference, value))
                    {
                        Entity.MovementReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MovementReference);
                }
            }
        }
        public string ReasonId
        {
            get
            {
                return Entity == null ? null : Entity.ReasonId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReasonId, value))
                    {
                        Entity.ReasonId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReasonId);
                }
            }
        }
        public string Reasoncode
        {
            get
            {
                return Entity == null ? null : Entity.Reasoncode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reasoncode, value))
                    {
                        Entity.Reasoncode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Reasoncode);
                }
            }
        }
        public string MovementWarehouse
        {
            get
            {
                return Entity == null ? null : Entity.MovementWarehouse;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MovementWarehouse, value))
                    {
                        Entity.MovementWarehouse = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MovementWarehouse);
                }
            }
        }
        public string CreditAccId
        {
            get
            {
                return Entity == null ? null : Entity.CreditAccId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreditAccId, value))
                    {
                        Entity.CreditAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreditAccId);
                }
            }
        }
        public string DebitAccId
        {
            get
            {
                return Entity == null ? null : Entity.DebitAccId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DebitAccId, value))
                    {
                        Entity.DebitAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DebitAccId);
                }
            }
        }
        /// <summary>
        /// DatePosted follows the same boxed nullable comparison described for OnDate.
        /// </summary>
        public DateTime? DatePosted
        {
            get
            {
                return Entity == null ? null : Entity.DatePosted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DatePosted, value))
                    {
                        Entity.DatePosted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DatePosted);
                }
            }
        }
        public string PostedBy
        {
            get
            {
                return Entity == null ? null : Entity.PostedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PostedBy, value))
                    {
                        Entity.PostedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PostedBy);
                }
            }
        }
        /// <summary>
        /// AuxCount is shown as a credit-side or debit-side count depending on the sign of
        /// QuantityAdjusted.
        /// </summary>
        public int AuxCount
        {
            get
            {
                return Entity == null ? 0 : Entity.AuxCount;
            }
            // AuxCount is the value CreditAuxReadCount and DebitAuxReadCount hand out, but this
            // setter raises a change only for AuxCount itself.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxCount, value))
                    {
                        Entity.AuxCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AuxCount);
                }
            }
        }
        /// <summary>
        /// For this reference type object.Equals first checks for the same reference and for null,
        /// then defers to the type's own Equals, so whether an equivalent but distinct instance
        /// marks the entity dirty depends on that type.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail AuxiliaryDetail
        {
            get
            {
                return Entity == null ? null : Entity.AuxiliaryDetail;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxiliaryDetail, value))
                    {
                        Entity.AuxiliaryDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AuxiliaryDetail);
                }
            }
        }
        public string OfficeName
        {
            get
            {
                return Entity == null ? null : Entity.OfficeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeName, value))
                    {
                        Entity.OfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OfficeName);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// VesCoyId is a separate field from COY_ID; PONumber and NavigateVoucher read COY_ID,
        /// never this one.
        /// </summary>
        public string VesCoyId
        {
            get
            {
                return Entity == null ? null : Entity.VesCoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesCoyId, value))
                    {
                        Entity.VesCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesCoyId);
                }
            }
        }
        public string CreditAccDesc
        {
            get
            {
                return Entity == null ? null : Entity.CreditAccDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreditAccDesc, value))
                    {
                        Entity.CreditAccDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreditAccDesc);
                }
            }
        }
        public string DebitAccDesc
        {
            get
            {
                return Entity == null ? null : Entity.DebitAccDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DebitAccDesc, value))
                    {
                        Entity.DebitAccDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DebitAccDesc);
                }
            }
        }
        /// <summary>
        /// GlVoucher is passed as voucherId to the ledger navigation and also forms the front of
        /// its key; nothing here checks that it is set before the command runs.
        /// </summary>
        public string GlVoucher
        {
            get
            {
                return Entity == null ? null : Entity.GlVoucher;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GlVoucher, value))
                    { 
                        Entity.GlVoucher = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GlVoucher);
                }
            }
        }
        /// <summary>
        /// The command is created on first read and reused after that; Cleanup drops it so that a
        /// later read would create a new one.
        /// </summary>
        private RelayCommand<InventoryMovementHistoryDetailsViewModel> _showDetailsAuxCommand;
        /// <summary>
        /// Built without a can-execute predicate, so the command is always enabled; filtering
        /// happens inside ShowAuxDetails, which ignores a null parameter and rows without EIN_ID.
        /// </summary>
        public RelayCommand<InventoryMovementHistoryDetailsViewModel> ShowAuxDetailsCommand
        {
            get
            {
                return _showDetailsAuxCommand ??
                (_showDetailsAuxCommand = new RelayCommand<InventoryMovementHistoryDetailsViewModel>(this.ShowAuxDetails));

            }
        }
        private RelayCommand _navigateVoucherCommand;
        /// <summary>
        /// Also built without a predicate, so it can run while GlVoucher or COY_ID is null, in
        /// which case the dictionary simply carries null values and the key is built from whatever
        /// parts are non-null.
        /// </summary>
        public RelayCommand NavigateVoucherCommand
        {
            get
            {
                return _navigateVoucherCommand ??
               (_navigateVoucherCommand = new RelayCommand(this.NavigateVoucher));

            }
        }
        /// <summary>
        /// Unlike the wrapper properties above, these computed getters dereference Entity directly
        /// and expect it to be set before they are bound.
        /// </summary>
        public int QuantityIn
        {
            get
            {
                // Only the incoming part of the signed quantity; e.g. QuantityAdjusted 5 gives 5
                // here and 0 in QuantityOut.
                return Entity.QuantityAdjusted > 0 ? Entity.QuantityAdjusted : 0;
            }
        }
        public int QuantityOut
        {
            get
            {
                // Outgoing quantity as a positive count; e.g. QuantityAdjusted -3 gives 3 here and
                // 0 in QuantityIn. Math.Abs throws OverflowException for int.MinValue.
                return Entity.QuantityAdjusted < 0 ? Math.Abs(Entity.QuantityAdjusted) : 0;
            }
        }
        /// <summary>
        /// The aux count is attributed to the credit side only for incoming movements; a zero
        /// quantity yields 0 on both sides.
        /// </summary>
        public int CreditAuxReadCount
        {
            get
            {
                return Entity.QuantityAdjusted > 0 ? Entity.AuxCount : 0;
            }
        }
        /// <summary>
        /// The mirror of CreditAuxReadCount: the aux count goes to the debit side only for outgoing
        /// movements.
        /// </summary>
        public int DebitAuxReadCount
        {
            get
            {
                return Entity.QuantityAdjusted < 0 ? Entity.AuxCount : 0;
            }
        }
        public string PONumber
        {
            get
            {
                // Composite order number; e.g. COY_ID "AB" and order "123" give "AB-123". A null
                // part becomes empty, so the dash is always present.
                return Entity.COY_ID+ "-" +Entity.ORD_OrderNo;
            }
        }
        #endregion


        #region Methods

        /// <summary>
        /// The command parameter is the row to load, which may differ from this instance; rows with
        /// no EIN_ID are ignored and nothing is fetched.
        /// </summary>
        private async void ShowAuxDetails(InventoryMovementHistoryDetailsViewModel orderLine)
        {
            // A binding that passes no parameter gives a null orderLine, which falls out here with
            // no token created and no busy count added.
            if (orderLine != null && !string.IsNullOrEmpty(orderLine.EIN_ID))
            {
                // The previous request's token is released before a new one is made, so a quick
                // second click supersedes the first.
                ReleaseCurrentCancelationToken();
                // The new token comes from the base class and is the one passed to the data call
                // below, so releasing it on a later click cancels this request.
                var token = CreateCurrentCancelationToken();
                // Busy is added only after the token exists and is removed in finally, so the
                // count stays balanced even on cancel or error.
                AddIsBusy();
                // Only OperationCanceledException is caught; any other failure from the data call
                // leaves the try, still decrements busy in finally, and surfaces from this async
                // void method.
                try
                {
                    // The result is assigned to AuxiliaryList on this view model, not on
                    // orderLine.
                    AuxiliaryList = await (VMService.DataService.PurchasingDataserviceAPI.GetAuxiliaryDetailByEinId(new GetAuxiliaryDetailByEinIdRequest
                    {
                        EinId = orderLine.EIN_ID
                    }, token));
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    // This runs on success, on cancellation and on any other exception, pairing
                    // every AddIsBusy above with exactly one removal.
                    RemoveIsBusy();
                }

            }
        }

        /// <summary>
        /// Opens the stock-journal ledger voucher for this movement's voucher and company.
        /// </summary>
        private void NavigateVoucher()
        {
            // The dictionary is the whole payload for the ledger screen: three string keys with
            // boxed values, built fresh on every invocation so no state carries over between
            // clicks.
            Dictionary<string, object> keyValuePairs = new Dictionary<string, object>();

            // Dictionary.Add accepts a null value, so a missing voucher id does not throw here;
            // the keys themselves are distinct, so no duplicate-key exception can arise.
            keyValuePairs.Add("voucherId", this.GlVoucher);
            // The company id is COY_ID, the same value used as the first part of PONumber and the
            // tail of the navigation key.
            keyValuePairs.Add("accountingCompanyId", this.COY_ID);
            // The voucher type is fixed to the key value of JournalType.Stock, whatever the
            // movement type is.
            keyValuePairs.Add("voucherType", EnumsHelper.GetKeyValue<JournalType>(JournalType.Stock));

            // The second argument joins the voucher and company id with no separator, so each
            // voucher and company pair gets its own key.
            VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(keyValuePairs, this.GlVoucher + this.COY_ID);
        }
        #endregion
        #region DisposePattern

        /// <summary>
        /// Releases the list and both cached commands before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // _auxiliaryList is null until the first fetch assigns it and again after an earlier
            // Cleanup, so this check avoids a NullReferenceException in both cases.
            if (_auxiliaryList != null)
            {
                // Clear empties the list object itself, so any other holder of the same reference,
                // such as a bound view, also sees it empty, not just this field.
                _auxiliaryList.Clear();
                // The field is set directly rather than through AuxiliaryList, so no change
                // notification is raised during teardown.
                _auxiliaryList = null;
            }
            _navigateVoucherCommand = null;
            _showDetailsAuxCommand = null;
            // The base cleanup runs last, after this class has dropped its own list and command
            // references.
            base.Cleanup();
        }
        #endregion


        /// <summary>
        /// Unlike the entity wrappers, this list lives only on the view model: it is not stored in
        /// Entity and assigning it never adds the dirty flag.
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set
            {
                // Assignment only swaps the reference; the previous list is not cleared here, and
                // the change is raised even when the same list is assigned again.
                _auxiliaryList = value;
                RaisePropertyChanged(() => AuxiliaryList);
            }
        }
    }
}
