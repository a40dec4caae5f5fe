/*
 * Wraps a BelvitoSupplierDetail entity so one supplier's quote can be bound and compared in a
 * view. Entity-backed properties read through to the entity and mark the wrapper dirty on a real
 * change. View-only state lives in fields and never touches the entity: totals, unquoted counts,
 * rating average, company detail and visibility. Callers assign ProductQuotes and then run
 * CalculateTotalCost, CalculateBaseTotalCost, SetIsItemsNotQuoted and SetNotQuotedItemsCount
 * before reading PriceKPI or the totals. Lazily built commands fetch the company detail and the
 * rating breakdown under busy state. The preferred flag, the reason text and PreferredReasonAdded
 * are chained through the setters and a navigation callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Contracts.Belvito;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BelvitoSupplierDetailViewModel : BaseEntityWrapper<BelvitoSupplierDetail>
    {
        /// <summary>
        /// _canHide is read by HideCommand's can-execute lambda each time the command is queried,
        /// not captured once when the command is built.
        /// </summary>
        private bool _canHide;
        private bool _canAddPreferredReason;
        /// <summary>
        /// The two totals are view-only: writing them raises PropertyChanged but never marks the
        /// entity dirty. In this class only CalculateBaseTotalCost and CalculateTotalCost write
        /// them.
        /// </summary>
        private decimal _baseTotalCost;

        private decimal _totalCost;

        /// <summary>
        /// Written by SetIsItemsNotQuoted, which also stores its inverse in the entity's
        /// IsCompleteQuote.
        /// </summary>
        private bool _isItemsNotQuoted;

        /// <summary>
        /// Written by SetNotQuotedItemsCount; PriceKPI reads it first, so a stale count gives a
        /// stale KPI.
        /// </summary>
        private int _notQuotedItemsCount;

        /// <summary>
        /// No method in this class writes this flag; it changes only through the public
        /// IsLowestPrice setter, and PriceKPI looks at it only when no line is unquoted.
        /// </summary>
        private bool _isLowestPrice;
        /// <summary>
        /// Warning wins over Passed: a quote with any unquoted line never shows as lowest price,
        /// even when IsLowestPrice is set.
        /// </summary>
        public KPI PriceKPI
        {
            get
            {
                // Computed on every read, with no backing field. Example: a count of 2 with
                // IsLowestPrice true gives Warning; a count of 0 with it true gives Passed; a
                // count of 0 with it false gives None.
                if (NotQuotedItemsCount > 0)
                    return KPI.Warning;

                if (IsLowestPrice)
                    return KPI.Passed;

                return KPI.None;
            }
        }

        /// <summary>
        /// Star counts from the purchasing service. It is null until GetRatingsBreakdownAsync
        /// stores a result, and null again after Cleanup.
        /// </summary>
        private SupplierRatingBreakdown _ratingsBreakdown;

        /// <summary>
        /// Derived only from RatingsBreakdown in GetRatingsBreakdownAsync, rounded to one decimal,
        /// and 0 until a breakdown with responses arrives.
        /// </summary>
        private double _averageRating;


        public KPI RatingWarningTypeColor
        {
            get
            {
                // Bands: 0.0 to 1.0 is Warning, above 1.0 to 2.5 is Poor, above 2.5 to 5.0 is
                // Passed, and anything negative or above 5.0 is Faulty. Since an unfetched
                // breakdown leaves AverageRating at 0, no data also lands in Warning.
                if (AverageRating >= 0.0 && AverageRating <= 1.0)
                {
                    // The bounds are inclusive on the upper side. Example: 1.0 stays Warning, 1.1
                    // is Poor, 2.5 is still Poor and 2.6 is Passed.
                    return KPI.Warning;
                }
                else if (AverageRating > 1.0 && AverageRating <= 2.5)
                {
                    return KPI.Poor;
                }
                else if (AverageRating > 2.5 && AverageRating <= 5.0)
                {
                    return KPI.Passed;
                }
                else
                {
                    return KPI.Faulty;
                }
            }
        }

        /// <summary>
        /// Reads the entity's stored SupplierRating. It is independent of AverageRating, which
        /// comes from the fetched breakdown, so the two can disagree.
        /// </summary>
        public int Rating
        {
            get
            {
                // A missing entity or a null rating both read as 0, so the view cannot tell
                // "unrated" from a zero rating.
                return (Entity != null && Entity.SupplierRating.HasValue) ? Entity.SupplierRating.Value : 0;
            }
        }
        /// <summary>
        /// _company holds the raw result of GetCompanyWithPaths; _companySDocDetail wraps it for
        /// binding and must have Cleanup called before it is replaced or dropped.
        /// </summary>
        private CompanyEntityDetails _company = null;
        private CompanyEntityDetailsViewModel _companySDocDetail = null;

        /// <summary>
        /// Line items that feed all four calculation methods. The collection stays null until a
        /// caller assigns it, and every method here treats null the same as empty.
        /// </summary>
        private SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel> _productQuotes = null;
        /// <summary>
        /// True when the reason has non-whitespace text. OnInitialised and
        /// OnPreferredSupplierReasonChanged write the field directly and then raise the
        /// notification themselves.
        /// </summary>
        private bool _preferredReasonAdded;

        /// <summary>
        /// A public delegate field, not an event, so assigning it replaces any earlier handler. It
        /// is invoked with this instance only when PreferredSupplier turns true, and Cleanup sets
        /// it to null.
        /// </summary>
        public Action<BelvitoSupplierDetailViewModel> PreferredSupplierChanged;

        /// <summary>
        /// Each command is built on the first getter read and reused after that; Cleanup nulls the
        /// fields, so a later read builds a fresh command.
        /// </summary>
        private RelayCommand _getRatingsBreakdownCommand;
        private RelayCommand<string> _getCompanyDetailCommand;
        private RelayCommand _hideCommand;
        private RelayCommand _addPreferredReasonCommand;


        /// <summary>
        /// This command has no can-execute, so it is always enabled; a blank SupplierId is filtered
        /// inside GetRatingsBreakdown instead.
        /// </summary>
        public RelayCommand GetRatingsBreakdownCommand
        {
            get
            {
                return this._getRatingsBreakdownCommand ?? (this._getRatingsBreakdownCommand = new RelayCommand(GetRatingsBreakdown));
            }
        }
        /// <summary>
        /// The command parameter is the company id and goes unchanged to GetCompanyDetailId.
        /// </summary>
        public RelayCommand<string> GetCompanyDetailCommand
        {
            get
            {
                return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));
            }
        }

        /// <summary>
        /// Hide runs only while CanHide is true at the moment the command is queried.
        /// </summary>
        public RelayCommand HideCommand
        {
            get { return _hideCommand ?? (_hideCommand = new RelayCommand(Hide, () => CanHide)); }
        }
        public RelayCommand AddPreferredReasonCommand
        {
            get
            {
                return this._addPreferredReasonCommand ?? (this._addPreferredReasonCommand = new RelayCommand(AddPreferredReason, CanAddPreferredReason));
            }
        }

        /// <summary>
        /// Loads the detail of the company the command names.
        /// </summary>
        private async void GetCompanyDetail(string companyId)
        {
            // Because this method is async void, the command returns at the first await. Any
            // exception other than cancellation surfaces on the captured synchronization context
            // rather than reaching the command.
            await GetCompanyDetailId(companyId);
        }

        /// <summary>
        /// The old detail view model is cleaned up and cleared before the fetch, so a failed or
        /// cancelled request never leaves the previous company showing.
        /// </summary>
        private async Task GetCompanyDetailId(string companyId)
        {
            if (CompanySDocDetail != null)
            {
                CompanySDocDetail.Cleanup();
                CompanySDocDetail = null;
            }
            Company = null;
            // Paired with RemoveIsBusy in the finally block, so each AddIsBusy here is matched
            // whatever the fetch does.
            AddIsBusy();
            // Releasing the current token before creating a new one means a second call supersedes
            // the first; the superseded await throws OperationCanceledException, which is
            // swallowed.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                // If the call is cancelled or throws, Company stays null from the reset above.
                Company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs on success, on cancellation and on any other exception alike, so the busy
                // state is released in every case.
                RemoveIsBusy();
            }
            // A detail view model is always created, empty when no company came back, so bindings
            // always have a non-null target after the call.
            if (Company != null)
            {
                // The new detail view model shares this view model's NavigationContext, so any
                // navigation it starts uses the same context.
                CompanySDocDetail = new CompanyEntityDetailsViewModel(Company, NavigationContext);
            }
            else
            {
                CompanySDocDetail = new CompanyEntityDetailsViewModel(NavigationContext);
            }
        }


        /// <summary>
        /// Blank or whitespace SupplierId skips the fetch, leaving RatingsBreakdown and
        /// AverageRating as they were.
        /// </summary>
        public void GetRatingsBreakdown()
        {
            if (!string.IsNullOrWhiteSpace(SupplierId))
            {
#pragma warning disable 4014
                // Fire-and-forget: the task is not awaited, so exceptions other than cancellation
                // are not observed here.
                GetRatingsBreakdownAsync();
#pragma warning restore 4014
            }
        }

        private async Task GetRatingsBreakdownAsync()
        {
            // Paired with RemoveIsBusy in the finally block, like the company fetch.
            AddIsBusy();
            try
            {
                IPurchasingServiceCoreAPI purchasingService = VMService.DataService.PurchasingDataserviceAPI;
                // SupplierId is read once before the await, so the request uses the id that was
                // current when the fetch started.
                string supplierId = SupplierId;
                // No cancellation token is passed, so this request cannot be cancelled from this
                // class.
                RatingsBreakdown = await purchasingService.GetSupplierRatingBreakdown(supplierId, default(CancellationToken));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Reached after cancellation too; then RatingsBreakdown keeps its previous value and
            // the average is recomputed from that.
            if (RatingsBreakdown != null)
            {
                // Weighted mean over one to four stars. Example: 2 one-star and 3 four-star give
                // (2 + 12) / 5 = 2.8, which falls in the Passed band.
                double scoretotal = RatingsBreakdown.OneStar + (RatingsBreakdown.TwoStar * 2) + (RatingsBreakdown.ThreeStar * 3) + (RatingsBreakdown.FourStar * 4);
                // Only the one-to-four star counts are summed. Example: all four counts at 0 give
                // responsetotal 0, and AverageRating becomes 0, which RatingWarningTypeColor shows
                // as Warning.
                double responsetotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar + RatingsBreakdown.ThreeStar + RatingsBreakdown.FourStar;

                // Rounded to one decimal; with no responses the average is 0 rather than a divide
                // by zero.
                AverageRating = responsetotal > 0 ? Math.Round((double)scoretotal / (double)responsetotal, 1) : 0;
            }
        }


        /// <summary>
        /// Sums supplier-currency line subtotals; an empty or null quote list gives 0, so TotalCost
        /// is always overwritten.
        /// </summary>
        public void CalculateTotalCost()
        {
            decimal totalCost = 0.0M;

            if (ProductQuotes != null && ProductQuotes.Any())
            {
                // Each line contributes its own SupplierLocalSubTotal. Example: lines of 10.50 and
                // 4.25 give a TotalCost of 14.75.
                totalCost = ProductQuotes.Sum(x => x.SupplierLocalSubTotal);
            }
            TotalCost = totalCost;
        }


        public void CalculateBaseTotalCost()
        {
            decimal baseTotalCost = 0.0M;

            // Each line's order subtotal is reset to its base-currency subtotal here, so this must
            // run after the lines' BaseSubTotal is final. With no lines, BaseTotalCost becomes 0
            // and nothing else changes.
            if (ProductQuotes != null && ProductQuotes.Any())
            {
                // Example: base subtotals of 100 and 50 give a BaseTotalCost of 150, and each
                // line's OrderLineSubTolal is then set to 100 and 50.
                baseTotalCost = ProductQuotes.Sum(x => x.BaseSubTotal);

                ProductQuotes.ForEach(item =>
                {
                    item.OrderLineSubTolal = item.BaseSubTotal;
                    // The notification is raised on this view model under the line's property
                    // name, not on the line item itself.
                    RaisePropertyChanged(() => item.OrderLineSubTolal);
                });
            }

            BaseTotalCost = baseTotalCost;
        }


        public void SetIsItemsNotQuoted()
        {
            // A line counts as unquoted when its base unit cost is null or 0 and its order
            // quantity is above 0; zero-quantity lines never count. With no lines both flags are
            // left untouched.
            if (ProductQuotes != null && ProductQuotes.Any())
            {
                //Check if any item cost are not quoted
                IsItemsNotQuoted = ProductQuotes.Any(x => x.BaseCurrencyUnitCost.GetValueOrDefault() == 0 && x.OrderLineQuantity > 0);

                // IsCompleteQuote is written through the entity setter, so flipping it marks the
                // wrapper dirty. Example: one unquoted line gives IsItemsNotQuoted true and
                // IsCompleteQuote false.
                IsCompleteQuote = !IsItemsNotQuoted;
            }
        }

        /// <summary>
        /// Run this after ProductQuotes is assigned and before PriceKPI is read. With no lines,
        /// both NotQuotedItemsCount and NumberOfItemsQuoted keep their earlier values.
        /// </summary>
        public void SetNotQuotedItemsCount()
        {
            if (ProductQuotes != null && ProductQuotes.Any())
            {
                // Uses the same unquoted rule as SetIsItemsNotQuoted; keep the two predicates
                // identical or the count and the flag disagree.
                NotQuotedItemsCount = ProductQuotes.Count(x => x.BaseCurrencyUnitCost.GetValueOrDefault() == 0 && x.OrderLineQuantity > 0);

                // Example: 10 lines with 3 unquoted give 7 quoted. Zero-quantity lines count as
                // quoted.
                NumberOfItemsQuoted = ProductQuotes.Count - NotQuotedItemsCount;
            }
        }


        /// <summary>
        /// Takes the reason the preferred-reason view hands back.
        /// </summary>
        private void OnMarkAsPreferredReason(string reason)
        {
            // Goes through the property setter, so a changed reason marks the wrapper dirty and
            // updates PreferredReasonAdded.
            PreferredSupplierReason = reason;
        }

        private void AddPreferredReason()
        {
            // The reason view gets a callback and the current reason; the keys "Action" and
            // "SupplierPreferredReason" must match what that view reads.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            Action<string> action = OnMarkAsPreferredReason;
            parameters.Add("Action", action);
            parameters.Add("SupplierPreferredReason", PreferredSupplierReason);
            // Navigation goes through the PlannedMaintenance navigation service with this view
            // model's context. A reason handed back through the Action flows into
            // PreferredSupplierReason by way of OnMarkAsPreferredReason.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateSupplierPreferredReasonView(NavigationContext, parameters);
        }

        /// <summary>
        /// Fields are cleared instead of properties for commands and the company detail, to avoid
        /// re-raising change notifications while tearing down.
        /// </summary>
        public override void Cleanup()
        {
            if (RatingsBreakdown != null)
            {
                // Goes through the property, so bindings are told the breakdown is gone.
                RatingsBreakdown = null;
            }
            if (_getRatingsBreakdownCommand != null)
            {
                _getRatingsBreakdownCommand = null;
            }
            if (Company != null)
            {
                // Also goes through the property, so bindings see a null company before the detail
                // view model is torn down.
                Company = null;
            }
            if (_companySDocDetail != null)
            {
                // The detail view model is cleaned up before its field is cleared, so its own
                // resources are released while it is still reachable.
                _companySDocDetail.Cleanup();
                _companySDocDetail = null;
            }
            if (_getCompanyDetailCommand != null)
            {
                _getCompanyDetailCommand = null;
            }
            if (VisibilityChanged != null)
            {
                // Dropping the subscribers means that, after Cleanup, the IsVisible setter's
                // null-conditional invoke raises nothing.
                VisibilityChanged = null;
            }
            if (ProductQuotes != null)
            {
                // The collection is cleaned up before clearing so its items are released while
                // still reachable.
                ProductQuotes.Cleanup();
                ProductQuotes.Clear();
                ProductQuotes = null;
            }
            // Drops the owner's handler so this instance does not keep it alive.
            PreferredSupplierChanged = null;
            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #region Public exposed properties
        #region String Entity Properties
        /// <summary>
        /// GetRatingsBreakdown sends this id to the purchasing service and skips the fetch when it
        /// is blank.
        /// </summary>
        public string SupplierId
        {
            get
            {
                return (Entity != null ? Entity.SupplierId : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        // In every setter the value is only written and marked dirty on a real
                        // change, but PropertyChanged is raised even when the value is the same.
                        // With no entity the set is ignored.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }
        /// <summary>
        /// Reads 0 when there is no entity, so 0 stands for both "no entity" and a real zero id.
        /// </summary>
        public int BelvitoMerchantId
        {
            get
            {
                return (Entity != null ? Entity.BelvitoMerchantId : 0);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.BelvitoMerchantId, value))
                    {
                        Entity.BelvitoMerchantId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BelvitoMerchantId);
                }
            }
        }
        public string SupplierName
        {
            get
            {
                return (Entity != null ? Entity.SupplierName : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SupplierName, value))
                    {
                        Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }
        /// <summary>
        /// TotalCost sums the lines' SupplierLocalSubTotal and BaseTotalCost sums their
        /// BaseSubTotal; this class converts nothing between SupplierCurrency and BaseCurrency.
        /// </summary>
        public string SupplierCurrency
        {
            get
            {
                return (Entity != null ? Entity.SupplierCurrency : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SupplierCurrency, value))
                    {
                        Entity.SupplierCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCurrency);
                }
            }
        }
        public string BaseCurrency
        {
            get
            {
                return (Entity != null ? Entity.BaseCurrency : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.BaseCurrency, value))
                    {
                        Entity.BaseCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseCurrency);
                }
            }
        }
        #endregion

        #region Nullable Entity Properties
        /// <summary>
        /// Rating reads this same entity value but turns null into 0.
        /// </summary>
        public int? SupplierRating
        {
            get
            {
                return (Entity != null ? Entity.SupplierRating : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SupplierRating, value))
                    {
                        Entity.SupplierRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierRating);
                }
            }
        }

        /// <summary>
        /// SetIsItemsNotQuoted writes this value as the inverse of IsItemsNotQuoted.
        /// </summary>
        public bool? IsCompleteQuote
        {
            get
            {
                return (Entity != null ? Entity.IsCompleteQuote : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.IsCompleteQuote, value))
                    {
                        Entity.IsCompleteQuote = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompleteQuote);
                }
            }
        }

        public string PortId
        {
            get
            {
                return (Entity != null ? Entity.PortId : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        /// <summary>
        /// Stored on the entity and separate from TotalCost; nothing in this class copies one into
        /// the other.
        /// </summary>
        public decimal? SupplierLocalCurrencyTotalCost
        {
            get
            {
                return (Entity != null ? Entity.SupplierLocalCurrencyTotalCost : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SupplierLocalCurrencyTotalCost, value))
                    {
                        Entity.SupplierLocalCurrencyTotalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierLocalCurrencyTotalCost);
                }
            }
        }
        public string SupplierUOM
        {
            get
            {
                return (Entity != null ? Entity.SupplierUOM : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SupplierUOM, value))
                    {
                        Entity.SupplierUOM = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierUOM);
                }
            }
        }
        public string LeadTime
        {
            get
            {
                return (Entity != null ? Entity.LeadTime : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.LeadTime, value))
                    {
                        Entity.LeadTime = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeadTime);
                }
            }
        }
        public string Dimensions
        {
            get
            {
                return (Entity != null ? Entity.Dimensions : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.Dimensions, value))
                    {
                        Entity.Dimensions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Dimensions);
                }
            }
        }
        public string Weight
        {
            get
            {
                return (Entity != null ? Entity.Weight : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Weight);
                }
            }
        }
        /// <summary>
        /// Reads false when there is no entity, so a missing entity looks the same as "no
        /// certificate".
        /// </summary>
        public bool HasCertificate
        {
            get
            {
                return (Entity != null ? Entity.HasCertificate : false);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.HasCertificate, value))
                    {
                        Entity.HasCertificate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasCertificate);
                }
            }
        }
        public string PackSize
        {
            get
            {
                return (Entity != null ? Entity.PackSize : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.PackSize, value))
                    {
                        Entity.PackSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackSize);
                }
            }
        }
        public string ExWorksCountryCode
        {
            get
            {
                return (Entity != null ? Entity.ExWorksCountryCode : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.ExWorksCountryCode, value))
                    {
                        Entity.ExWorksCountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExWorksCountryCode);
                }
            }
        }

        public string SpareSupplyType
        {
            get
            {
                return (Entity != null ? Entity.SpareSupplyType : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SpareSupplyType, value))
                    {
                        Entity.SpareSupplyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpareSupplyType);
                }
            }
        }
        public string QualityStandard
        {
            get
            {
                return (Entity != null ? Entity.QualityStandard : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.QualityStandard, value))
                    {
                        Entity.QualityStandard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QualityStandard);
                }
            }
        }
        /// <summary>
        /// Nullable, so null means both "no entity" and "not set on the entity".
        /// </summary>
        public bool? IsHazardous
        {
            get
            {
                return (Entity != null ? Entity.IsHazardous : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.IsHazardous, value))
                    {
                        Entity.IsHazardous = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHazardous);
                }
            }
        }
        public string SparePartTypeName
        {
            get
            {
                return (Entity != null ? Entity.SparePartTypeName : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SparePartTypeName, value))
                    {
                        Entity.SparePartTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SparePartTypeName);
                }
            }
        }
        public string SparePartTypeId
        {
            get
            {
                return (Entity != null ? Entity.SparePartTypeId : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SparePartTypeId, value))
                    {
                        Entity.SparePartTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SparePartTypeId);
                }
            }
        }

        public bool PreferredSupplier
        {
            get
            {
                // Entity-backed flags read as false when there is no entity.
                return (Entity != null ? Entity.PreferredSupplier : false);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.PreferredSupplier, value))
                    {
                        Entity.PreferredSupplier = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated, so handlers see the new value. Setting
                        // it to false clears the reason through the reason setter.
                        OnPreferredSupplierChanged();
                    }
                    RaisePropertyChanged(() => PreferredSupplier);
                }
            }
        }
        public string PreferredSupplierReason
        {
            get
            {
                return (Entity != null ? Entity.PreferredSupplierReason : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.PreferredSupplierReason, value))
                    {
                        Entity.PreferredSupplierReason = value;
                        AddConditionalIsDirty();
                        // Keeps PreferredReasonAdded in step with the reason text; a
                        // whitespace-only reason counts as not added.
                        OnPreferredSupplierReasonChanged();
                    }
                    RaisePropertyChanged(() => PreferredSupplierReason);
                }
            }
        }
        /// <summary>
        /// object.Equals compares the boxed nullable enum values by value, so setting the same
        /// status again does not mark the wrapper dirty.
        /// </summary>
        public PurchaseOrderStatus? SupplierStatus
        {
            get
            {
                return (Entity != null ? Entity.SupplierStatus : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.SupplierStatus, value))
                    {
                        Entity.SupplierStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierStatus);
                }
            }
        }

        /// <summary>
        /// The marketplace, catalog and default-supplier flags all read false when there is no
        /// entity.
        /// </summary>
        public bool IsMarketPlaceSupplier
        {
            get
            {
                return (Entity != null ? Entity.IsMarketPlaceSupplier : false);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.IsMarketPlaceSupplier, value))
                    {
                        Entity.IsMarketPlaceSupplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMarketPlaceSupplier);
                }
            }
        }

        public bool IsCatalogSupplier
        {
            get
            {
                return (Entity != null ? Entity.IsCatalogSupplier : false);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.IsCatalogSupplier, value))
                    {
                        Entity.IsCatalogSupplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCatalogSupplier);
                }
            }
        }

        public bool IsDefaultSupplier
        {
            get
            {
                return (Entity != null ? Entity.IsDefaultSupplier : false);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.IsDefaultSupplier, value))
                    {
                        Entity.IsDefaultSupplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefaultSupplier);
                }
            }
        }

        /// <summary>
        /// PortName and PortId are separate entity fields; setting one leaves the other unchanged.
        /// </summary>
        public string PortName
        {
            get
            {
                return (Entity != null ? Entity.PortName : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string ExWorksCountry
        {
            get
            {
                return (Entity != null ? Entity.ExWorksCountry : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.ExWorksCountry, value))
                    {
                        Entity.ExWorksCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExWorksCountry);
                }
            }
        }

        #endregion


        /// <summary>
        /// Stored on the entity, so a recount by SetNotQuotedItemsCount marks the view model dirty.
        /// </summary>
        public int? NumberOfItemsQuoted
        {
            get
            {
                return (Entity != null ? Entity.NumberOfItemsQuoted : null);
            }
            set
            {
                if ((Entity != null))
                {
                    if (!object.Equals(Entity.NumberOfItemsQuoted, value))
                    {
                        Entity.NumberOfItemsQuoted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfItemsQuoted);
                }
            }
        }
        #region Events
        /// <summary>
        /// An empty delegate means raising it needs no null check until Cleanup sets it to null.
        /// </summary>
        public event EventHandler VisibilityChanged = delegate { };
        #endregion
        #endregion

        /// <summary>
        /// Starts true, so the supplier shows until Hide runs or the IsVisible setter is called.
        /// </summary>
        private bool _isVisible = true;
        private decimal _baseFreightCost = 0.0M;
        private decimal _freightCost = 0.0M;

        #region Public Constructors
        /// <summary>
        /// Wraps an existing entity; the third base argument is false here and true in the overload
        /// that creates a new entity.
        /// </summary>
        public BelvitoSupplierDetailViewModel(BelvitoSupplierDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so PreferredSupplierReason reads from the wrapped
            // entity.
            OnInitialised();
        }

        public BelvitoSupplierDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new BelvitoSupplierDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs the same initialisation for a freshly created entity, so PreferredReasonAdded
            // reflects whatever reason that entity starts with.
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// Leaves Entity unset, so every property reads as its default and setters do nothing.
        /// </summary>
        public BelvitoSupplierDetailViewModel() { }


        private void OnInitialised()
        {
            // Set at start-up from any saved reason so the add-reason state matches loaded data
            // without marking the entity dirty.
            _preferredReasonAdded = !string.IsNullOrWhiteSpace(PreferredSupplierReason);
            RaisePropertyChanged(() => PreferredReasonAdded);
        }

        #region Events
        private void OnPreferredSupplierChanged()
        {
            // Only a change to preferred notifies the owner; a change to not preferred just clears
            // the reason.
            if (PreferredSupplier)
            {
                if (PreferredSupplierChanged != null)
                {
                    // The owner receives this instance, so it can read the new state or change
                    // other suppliers.
                    PreferredSupplierChanged(this);
                }
            }
            else
            {
                // Goes through the reason setter. If the reason is already null, only
                // PropertyChanged is raised and PreferredReasonAdded is not recomputed.
                PreferredSupplierReason = null;
            }
        }
        private void OnPreferredSupplierReasonChanged()
        {
            // Example: a reason of "  " gives false, and "Best price" gives true.
            _preferredReasonAdded = !string.IsNullOrWhiteSpace(PreferredSupplierReason);
            RaisePropertyChanged(() => PreferredReasonAdded);
        }
        #endregion

        public decimal BaseTotalCost
        {
            get { return _baseTotalCost; }
            set
            {
                // This setter and the other field-backed setters below raise PropertyChanged on
                // every set, even when the value is the same, and never mark the wrapper dirty.
                _baseTotalCost = value;
                RaisePropertyChanged(() => BaseTotalCost);
            }
        }

        public decimal TotalCost
        {
            get { return _totalCost; }
            set
            {
                _totalCost = value;
                RaisePropertyChanged(() => TotalCost);
            }
        }

        public bool IsItemsNotQuoted
        {
            get { return _isItemsNotQuoted; }
            set
            {
                _isItemsNotQuoted = value;
                RaisePropertyChanged(() => IsItemsNotQuoted);
            }
        }

        public int NotQuotedItemsCount
        {
            get { return _notQuotedItemsCount; }
            set
            {
                _notQuotedItemsCount = value;
                RaisePropertyChanged(() => NotQuotedItemsCount);
            }
        }

        public bool IsLowestPrice
        {
            get { return _isLowestPrice; }
            set
            {
                _isLowestPrice = value;
                RaisePropertyChanged(() => IsLowestPrice);
            }
        }

        public SupplierRatingBreakdown RatingsBreakdown
        {
            get { return _ratingsBreakdown; }
            set
            {
                _ratingsBreakdown = value;
                RaisePropertyChanged(() => RatingsBreakdown);
            }
        }

        public double AverageRating
        {
            get { return _averageRating; }
            set
            {
                _averageRating = value;
                RaisePropertyChanged(() => AverageRating);
            }
        }

        public CompanyEntityDetails Company
        {
            get { return _company; }
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }

        public CompanyEntityDetailsViewModel CompanySDocDetail
        {
            get { return _companySDocDetail; }
            set
            {
                _companySDocDetail = value;
                RaisePropertyChanged(() => CompanySDocDetail);
            }
        }

        public SpecialisedObservableCollection<BelvitoProductSupplierQuoteViewModel> ProductQuotes
        {
            get { return _productQuotes; }
            set
            {
                // Assigning a new collection does not recompute the totals or counts; the
                // Calculate and Set methods must be called again afterwards.
                _productQuotes = value;
                RaisePropertyChanged(() => ProductQuotes);
            }
        }

        public bool PreferredReasonAdded
        {
            get { return _preferredReasonAdded; }
            set
            {
                // Callers can override the flag, but the next change to the reason text recomputes
                // it.
                _preferredReasonAdded = value;
                RaisePropertyChanged(() => PreferredReasonAdded);
            }
        }

        public override bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                // Unlike the other setters here, this one notifies only on a real change, so a
                // repeated false does not raise VisibilityChanged again.
                if (!object.Equals(_isVisible, value))
                {
                    _isVisible = value;
                    RaisePropertyChanged(() => IsVisible);
                    // Raised after PropertyChanged, so subscribers already see the new IsVisible
                    // value.
                    VisibilityChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void Hide()
        {
            // A one-way switch: only the IsVisible setter can make the supplier visible again.
            if (IsVisible)
            {
                IsVisible = false;
            }
        }

        public bool CanHide
        {
            get { return _canHide; }
            set
            {
                // Feeds HideCommand's can-execute lambda.
                _canHide = value;
                RaisePropertyChanged(() => CanHide);
            }
        }

        public bool CanAddPreferredReason
        {
            get { return _canAddPreferredReason; }
            set
            {
                _canAddPreferredReason = value;
                RaisePropertyChanged(() => CanAddPreferredReason);
            }
        }
    }
}
