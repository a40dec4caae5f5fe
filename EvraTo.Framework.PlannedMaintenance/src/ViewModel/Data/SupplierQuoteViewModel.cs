/*
 * Holds one supplier's quote for display and comparison: identity, order and response statuses,
 * local and base totals and freight, validity, port and quote lines. It turns these into derived
 * flags and KPI colours for binding. Setters go through Set, and the status, date and price
 * setters also raise notifications for the derived SupplierOrderStatusColor, IsStillValid and
 * PriceKPI, so bound colours follow their inputs. Opening the notes panel loads the supplier order
 * notes once, keyed by RspId, and the ratings command fetches the supplier's rating breakdown and
 * stores a rounded average on Supplier. Hiding goes through IsVisible, which calls the
 * VisibilityChanged callback, and Cleanup releases child view models, callbacks and commands.
 */
#region Using Directives

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SupplierQuoteViewModel : BaseViewModel
    {
        /// <summary>
        /// Callback invoked with no arguments each time IsVisible really changes value. It is a
        /// plain delegate field, so assigning with = replaces any handler already set, and Cleanup
        /// sets it to null.
        /// </summary>
        public Action VisibilityChanged;

        private string _supplierId;
        private string _cmpId;
        private bool _isCompared;
        private SupplierViewModel _supplier;
        private bool _belvito;
        private int? _rspFull;
        private bool _isLowestPrice;
        private bool _isSelectedSupplierQuote;
        private PurchaseOrderStatus? _rspStatus;
        private PurchaseOrderStatus? _orderStatus;
        private PurchaseOrderStage? _orderStage;
        private byte? _isAuthorisedOrder;
        private bool _isPreferredSupplier;
        private bool _isContractSupplier;
        private bool _web;
        private string _currency;
        private string _vesselCurrency;
        private decimal _localTotal;
        private decimal _baseTotal;
        private decimal _localFreight;
        private decimal _baseFreight;
        private DateTime _validUntil;
        private string _exWorksCountry;
        private int _notQuotedItemsCount;
        private bool _isItemsNotQuoted;
        private bool _hasFullyQuoted;
        private bool _isVisible;
        private string _notes;
        /// <summary>
        /// Set as soon as the first notes request starts and never reset, so notes are fetched at
        /// most once per instance, even when that request was cancelled.
        /// </summary>
        private bool _areNotesLoaded;
        private bool _isNotesOpen;
        private bool _hasReadNotes;
        private string _rspId;
        private SpecialisedObservableCollection<SupplierQuoteLineViewModel> _items;
        private PortEntity _port;
        private SparePartTypeEntity _sparePartType;
        private string _supplierPreferredReason;
        private RelayCommand _hideCommand;
        private RelayCommand _getRatingsBreakdownCommand;

        public string SupplierId
        {
            get
            {
                return _supplierId;
            }
            set
            {
                Set(() => SupplierId, ref _supplierId, value);
            }
        }

        public string CmpId
        {
            get
            {
                return _cmpId;
            }
            set
            {
                Set(() => CmpId, ref _cmpId, value);
            }
        }

        /// <summary>
        /// Computed on every read by comparing the two ids as strings, so when both are null it
        /// returns true. No notification is raised for it when SupplierId or CmpId change, so
        /// bindings see a new value only when they read it again.
        /// </summary>
        public bool IsSelectedSupplier
        {
            get
            {
                return SupplierId == CmpId;
            }
        }

        public bool IsCompared
        {
            get
            {
                return _isCompared;
            }
            set
            {
                Set(() => IsCompared, ref _isCompared, value);
            }
        }

        public SupplierViewModel Supplier
        {
            get
            {
                return _supplier;
            }

            set
            {
                Set(() => Supplier, ref _supplier, value);
            }
        }

        public bool Belvito
        {
            get
            {
                return _belvito;
            }

            set
            {
                Set(() => Belvito, ref _belvito, value);
            }
        }

        public int? RspFull
        {
            get
            {
                return _rspFull;
            }

            set
            {
                Set(() => RspFull, ref _rspFull, value);
            }
        }

        public bool IsSelectedSupplierQuote
        {
            get
            {
                return _isSelectedSupplierQuote;
            }
            set
            {
                Set(() => IsSelectedSupplierQuote, ref _isSelectedSupplierQuote, value);
            }
        }

        public PurchaseOrderStatus? RspStatus
        {
            get
            {
                return _rspStatus;
            }
            set
            {
                // SupplierOrderStatusColor depends on this value, so a real change also notifies
                // it; the OrderStatus, OrderStage and IsAuthorisedOrder setters follow the same
                // pattern.
                if (Set(() => RspStatus, ref _rspStatus, value))
                {
                    RaisePropertyChanged(() => SupplierOrderStatusColor);
                }
            }
        }

        public PurchaseOrderStatus? OrderStatus
        {
            get
            {
                return _orderStatus;
            }
            set
            {
                if (Set(() => OrderStatus, ref _orderStatus, value))
                {
                    RaisePropertyChanged(() => SupplierOrderStatusColor);
                }
            }
        }

        public PurchaseOrderStage? OrderStage
        {
            get
            {
                return _orderStage;
            }
            set
            {
                if (Set(() => OrderStage, ref _orderStage, value))
                {
                    RaisePropertyChanged(() => SupplierOrderStatusColor);
                }
            }
        }

        public byte? IsAuthorisedOrder
        {
            get
            {
                return _isAuthorisedOrder;
            }
            set
            {
                if (Set(() => IsAuthorisedOrder, ref _isAuthorisedOrder, value))
                {
                    RaisePropertyChanged(() => SupplierOrderStatusColor);
                }
            }
        }

        public bool IsPreferredSupplier
        {
            get
            {
                return _isPreferredSupplier;
            }
            set
            {
                Set(() => IsPreferredSupplier, ref _isPreferredSupplier, value);
            }
        }

        public bool IsContractSupplier
        {
            get
            {
                return _isContractSupplier;
            }
            set
            {
                Set(() => IsContractSupplier, ref _isContractSupplier, value);
            }
        }

        public bool Web
        {
            get
            {
                return _web;
            }

            set
            {
                Set(() => Web, ref _web, value);
            }
        }

        public string Currency
        {
            get
            {
                return _currency;
            }

            set
            {
                Set(() => Currency, ref _currency, value);
            }
        }

        public string VesselCurrency
        {
            get
            {
                return _vesselCurrency;
            }

            set
            {
                Set(() => VesselCurrency, ref _vesselCurrency, value);
            }
        }

        public decimal LocalTotal
        {
            get
            {
                return _localTotal;
            }

            set
            {
                Set(() => LocalTotal, ref _localTotal, value);
            }
        }

        public decimal BaseTotal
        {
            get
            {
                return _baseTotal;
            }

            set
            {
                Set(() => BaseTotal, ref _baseTotal, value);
            }
        }

        public decimal LocalFreight
        {
            get
            {
                return _localFreight;
            }

            set
            {
                Set(() => LocalFreight, ref _localFreight, value);
            }
        }

        public decimal BaseFreight
        {
            get
            {
                return _baseFreight;
            }

            set
            {
                Set(() => BaseFreight, ref _baseFreight, value);
            }
        }

        public DateTime ValidUntil
        {
            get
            {
                return _validUntil;
            }
            set
            {
                // IsStillValid is derived from this date, so a real change also notifies it.
                if (Set(() => ValidUntil, ref _validUntil, value))
                    RaisePropertyChanged(() => IsStillValid);
            }
        }

        /// <summary>
        /// True only when ValidUntil is strictly later than midnight today, because the time part
        /// is compared too: a ValidUntil of today at 00:00 counts as expired, while today at 15:00
        /// still counts as valid.
        /// </summary>
        public bool IsStillValid
        {
            get
            {
                return ValidUntil > DateTime.Today;
            }
        }

        /// <summary>
        /// Largest ExWorks value among the quote lines, or 0 when Items is null or empty; it is
        /// recomputed on each read.
        /// </summary>
        public int ExWorks
        {
            get
            {
                return Items != null && Items.Any() ? Items.Max(x => x.ExWorks) : 0;
            }
        }

        public string ExWorksCountry
        {
            get
            {
                return _exWorksCountry;
            }
            set
            {
                if (Set(() => ExWorksCountry, ref _exWorksCountry, value))
                {
                    RaisePropertyChanged(() => ExWorksCountry);
                }
            }
        }

        public int NotQuotedItemsCount
        {
            get
            {
                return _notQuotedItemsCount;
            }

            set
            {
                Set(() => NotQuotedItemsCount, ref _notQuotedItemsCount, value);
            }
        }

        public bool IsItemsNotQuoted
        {
            get
            {
                return _isItemsNotQuoted;
            }
            set
            {
                Set(() => IsItemsNotQuoted, ref _isItemsNotQuoted, value);
            }
        }

        public bool HasFullyQuoted
        {
            get
            {
                return _hasFullyQuoted;
            }
            set
            {
                Set(() => HasFullyQuoted, ref _hasFullyQuoted, value);
            }
        }

        public bool IsLowestPrice
        {
            get
            {
                return _isLowestPrice;
            }
            set
            {
                // PriceKPI reads IsLowestPrice, so a real change also notifies it.
                if (Set(() => IsLowestPrice, ref _isLowestPrice, value))
                {
                    RaisePropertyChanged(() => PriceKPI);
                }
            }
        }

        /// <summary>
        /// Yellow whenever the quote is not fully quoted, even if IsLowestPrice is true. Otherwise
        /// it is Green for the lowest price and Red for any other.
        /// </summary>
        public KPI PriceKPI
        {
            get
            {
                if (!HasFullyQuoted)
                {
                    return KPI.Yellow;
                }
                else if (IsLowestPrice)
                {
                    return KPI.Green;
                }
                return KPI.Red;
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // VisibilityChanged is called only when the value really changes, so setting false
                // twice invokes it once.
                if (Set(() => IsVisible, ref _isVisible, value))
                {
                    if (VisibilityChanged != null)
                        VisibilityChanged();
                }
            }
        }

        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                Set(() => Notes, ref _notes, value);
            }
        }

        public bool IsNotesOpen
        {
            get
            {
                return _isNotesOpen;
            }
            set
            {
                // Each real change starts OnIsNotesOpenChanged without awaiting it, so the setter
                // returns at once while the notes load in the background.
                if (Set(() => IsNotesOpen, ref _isNotesOpen, value))
                {
                    #pragma warning disable 4014
                    OnIsNotesOpenChanged();
                    #pragma warning restore 4014
                }
            }
        }

        public bool HasReadNotes
        {
            get
            {
                return _hasReadNotes;
            }

            set
            {
                Set(() => HasReadNotes, ref _hasReadNotes, value);
            }
        }

        public string RspId
        {
            get
            {
                return _rspId;
            }

            set
            {
                Set(() => RspId, ref _rspId, value);
            }
        }

        public SpecialisedObservableCollection<SupplierQuoteLineViewModel> Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public PortEntity Port
        {
            get
            {
                return _port;
            }
            set
            {
                Set(() => Port, ref _port, value);
            }
        }

        public string ShortPortName
        {
            get
            {
                // Names longer than 15 characters are cut to the first 12 plus "...", keeping the
                // result at 15 characters. A 20-character name becomes 12 characters and the
                // ellipsis, while a name of exactly 15 is shown whole. A null Port or a blank name
                // gives an empty string.
                return (Port != null && !String.IsNullOrWhiteSpace(Port.PrtName)) ? (Port.PrtName.Length > 15 ? Port.PrtName.Substring(0, 12) + "..." : Port.PrtName) : "";
            }
        }

        public SparePartTypeEntity SparePartType
        {
            get
            {
                return _sparePartType;
            }
            set
            {
                Set(() => SparePartType, ref _sparePartType, value);
            }
        }

        /// <summary>
        /// Returns None at once when RspStatus is null. An order in the Authorisation stage with
        /// IsAuthorisedOrder equal to 1 is Green whatever either status is. Otherwise the colour
        /// depends on the pair of order and response statuses, and any pair not matched below falls
        /// through to None.
        /// </summary>
        public KPI SupplierOrderStatusColor
        {
            get
            {
                if (RspStatus != null)
                {
                    if (OrderStage == PurchaseOrderStage.Authorisation && IsAuthorisedOrder == 1)
                    {
                        return KPI.Green;
                    }

                    // For a quoted or approved order, a Confirmed, Authorised or Ready response is
                    // Green, AuthorisationOnHold is Yellow and Declined is Amber.
                    if (OrderStatus == PurchaseOrderStatus.Quoted ||
                        OrderStatus == PurchaseOrderStatus.Approved)
                    {
                        if (RspStatus == PurchaseOrderStatus.Confirmed || RspStatus == PurchaseOrderStatus.Authorised || RspStatus == PurchaseOrderStatus.Ready)
                        {
                            return KPI.Green;
                        }

                        if (RspStatus == PurchaseOrderStatus.AuthorisationOnHold)
                        {
                            return KPI.Yellow;
                        }

                        if (RspStatus == PurchaseOrderStatus.Declined)
                        {
                            return KPI.Amber;
                        }
                    }
                    else if (OrderStatus == PurchaseOrderStatus.Authorised ||
                             OrderStatus == PurchaseOrderStatus.Ready)
                    {
                        // Once the order itself is Authorised or Ready, a Confirmed response is no
                        // longer Green. For example, OrderStatus Authorised with RspStatus
                        // Confirmed matches nothing here and returns None.
                        if (RspStatus == PurchaseOrderStatus.Authorised || RspStatus == PurchaseOrderStatus.Ready)
                        {
                            return KPI.Green;
                        }

                        if (RspStatus == PurchaseOrderStatus.AuthorisationOnHold)
                        {
                            return KPI.Yellow;
                        }

                        if (RspStatus == PurchaseOrderStatus.Declined)
                        {
                            return KPI.Amber;
                        }
                    }
                    else if (OrderStatus == PurchaseOrderStatus.AmendmentRequestByOthers &&
                             (RspStatus == PurchaseOrderStatus.AmendmentRequestByOthers || RspStatus == PurchaseOrderStatus.New))
                    {
                        // Green only for an order in AmendmentRequestByOthers whose response is
                        // AmendmentRequestByOthers or New; any other response gives None.
                        return KPI.Green;
                    }
                }

                return KPI.None;
            }
        }

        public string SupplierPreferredReason
        {
            get { return _supplierPreferredReason; }
            set { Set(() => SupplierPreferredReason, ref _supplierPreferredReason, value); }
        }

        public RelayCommand HideCommand
        {
            // Created on first access and cached; CanHide ties whether the command can run to
            // IsVisible.
            get { return _hideCommand ?? (_hideCommand = new RelayCommand(Hide, CanHide)); }
        }

        public RelayCommand GetRatingsBreakdownCommand
        {
            // Created on first access and cached, with no can-execute check.
            get { return _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new RelayCommand(GetRatingsBreakdown)); }
        }

        public SupplierQuoteViewModel(INavigationContext context) : base(context)
        {
            // Items starts as an empty collection and IsVisible starts true, both assigned through
            // fields, so no notification or VisibilityChanged call happens during construction.
            _items = new SpecialisedObservableCollection<SupplierQuoteLineViewModel>();
            _isVisible = true;
        }

        private bool CanHide()
        {
            return IsVisible;
        }

        private void Hide()
        {
            // Checks again, so a direct call while already hidden leaves IsVisible and
            // VisibilityChanged untouched.
            if (CanHide())
                IsVisible = false;
        }

        private async Task OnIsNotesOpenChanged()
        {
            // Works only the first time the panel is opened; closing the panel, or reopening it
            // after a load, returns at once.
            if (!_areNotesLoaded && IsNotesOpen)
            {
                AddIsBusy();

                // Replaces the view model's current cancellation token with a fresh one, which is
                // passed to the notes request.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Marked as loaded before the await, so toggling the panel while the request runs
                // does not start a second request.
                _areNotesLoaded = true;

                try
                {
                    // RspId is sent as the supplier order id; if the request is cancelled, Notes
                    // keeps whatever it held before.
                    Notes = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierOrderNotes(new GetSupplierOrderNotesRequest { SupplierOrderId = RspId }, token);
                }
                catch (OperationCanceledException)
                {
                    //The action was cancelled
                }

                // A blank reply, or a cancelled request that left Notes empty, is replaced by
                // placeholder text, so the panel shows a message rather than an empty value.
                if (string.IsNullOrWhiteSpace(Notes))
                    Notes = "No notes available";


                // Balances the AddIsBusy call above once the request returns or is cancelled.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Command target that starts the asynchronous load without awaiting it, so the command
        /// returns immediately.
        /// </summary>
        public void GetRatingsBreakdown()
        {
            #pragma warning disable 4014
            GetRatingsBreakdownAsync();
            #pragma warning restore 4014
        }

        private async Task GetRatingsBreakdownAsync()
        {
            // Nothing happens when no Supplier is set.
            if (Supplier != null)
            {
                AddIsBusy();

                // A default CancellationToken has no source, so this request cannot be cancelled
                // from here. The catch below is reached only if the call itself throws
                // OperationCanceledException.
                var token = new CancellationToken();
                try
                {
                    Supplier.RatingsBreakdown = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(Supplier.Entity.CmpId, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // Busy is cleared whether the call succeeds, is cancelled or throws.
                    RemoveIsBusy();
                }
                // After a cancellation, RatingsBreakdown keeps its earlier value, and when that
                // value is not null AverageRating is recomputed from it.
                if (Supplier.RatingsBreakdown != null)
                {
                    // Weighted mean of the four star counts, rounded to one decimal with
                    // Math.Round's default midpoint-to-even rule. For example, 2 one-star, 1
                    // three-star and 1 four-star give 9 / 4 = 2.25, which rounds to 2.2. With no
                    // responses, the average is set to 0 instead of dividing by zero.
                    double scoretotal = Supplier.RatingsBreakdown.OneStar + Supplier.RatingsBreakdown.TwoStar*2 + Supplier.RatingsBreakdown.ThreeStar*3 + Supplier.RatingsBreakdown.FourStar*4;
                    double responsetotal = Supplier.RatingsBreakdown.OneStar + Supplier.RatingsBreakdown.TwoStar + Supplier.RatingsBreakdown.ThreeStar + Supplier.RatingsBreakdown.FourStar;
                    Supplier.AverageRating = responsetotal > 0 ? Math.Round((double)scoretotal/responsetotal, 1) : 0;
                }
            }
        }

        /// <summary>
        /// Cleans up Items and Supplier before dropping them, and their setters notify bindings. It
        /// then clears the Port and SparePartType references, the callback and the cached commands,
        /// so a later read of a command property builds a new one. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            if (Supplier != null)
            {
                Supplier.Cleanup();
                Supplier = null;
            }

            if (Port != null)
            {
                Port = null;
            }

            if (SparePartType != null)
            {
                SparePartType = null;
            }
    
            if (VisibilityChanged != null)
            {
                VisibilityChanged = null;
            }

            if (_getRatingsBreakdownCommand != null)
            {
                _getRatingsBreakdownCommand = null;
            }

            if (_hideCommand != null)
            {
                _hideCommand = null;
            }

            base.Cleanup();
        }
    }
}
