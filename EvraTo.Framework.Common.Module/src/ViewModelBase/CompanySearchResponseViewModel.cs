/*
 * Wraps one CompanySearchResponse so a view can bind to it and edit it. Most properties pass
 * straight through to the entity, and a changed value marks the wrapper dirty. Other state lives
 * only here: two management flags set once from ManagementType in the constructor, a supplier
 * rating breakdown, and its average. The flow for ratings runs from GetRatingsBreakdownCommand to
 * GetRatingsBreakdown, which fetches the breakdown by CompanyId, stores it in RatingsBreakdown,
 * and computes AverageRating. RatingWarningTypeColor then turns that average into a KPI band each
 * time it is read. Cleanup releases the breakdown and the cached command before the base cleanup
 * runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CompanySearchResponseViewModel : BaseEntityWrapper<CompanySearchResponse>
    {
        private bool _isSelected;
        /// <summary>
        /// Backing field for IsCrewManagement. OnInitialised writes it through the property during
        /// construction, and nothing else in this class changes it afterwards.
        /// </summary>
        private bool _isCrewManagement;
        /// <summary>
        /// Backing field for IsTechManagement. It is set the same way as the crew flag, from the
        /// same ManagementType value.
        /// </summary>
        private bool _isTechManagement;
        private bool _isSupplierSelected;
        private bool _isAvailable;
        /// <summary>
        /// Backing field for IsSelectionEnable. Unlike the other flags here, it is updated through
        /// the MvvmLight Set helper.
        /// </summary>
        private bool _isSelectionEnable;
        /// <summary>
        /// Holds the last breakdown fetched by GetRatingsBreakdown. It is null until a fetch
        /// succeeds, and Cleanup sets it back to null.
        /// </summary>
        private Contracts.Custom.Common.SupplierRatingBreakdown _ratingsBreakdown;
        /// <summary>
        /// Starts at 0, so RatingWarningTypeColor reports KPI.Available before any breakdown has
        /// been loaded.
        /// </summary>
        private double _averageRating;
        /// <summary>
        /// Cache for the lazily built rating command. Cleanup clears it.
        /// </summary>
        private RelayCommand _getRatingsBreakdownCommand;

        /// <summary>
        /// Every editable property below follows one pattern. With no entity the setter does
        /// nothing at all. Otherwise the entity is marked dirty only when the value really changes,
        /// but change notification is raised on every set so bound views refresh even for an
        /// identical value.
        /// </summary>
        public string CompanyId
        {
            get => Entity?.CompanyId;
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) compares strings by value, so replacing an id with an
                    // equal string does not mark the entity dirty.
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string CompanyName
        {
            get => Entity?.CompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }
		public string Address
        {
            get => Entity?.Address;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }
		public string Country
        {
            get => Entity?.Country;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }
		public string Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
		public string State
        {
            get => Entity?.State;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => State);
                }
            }
        }
		public string Town
        {
            get => Entity?.Town;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Town);
                }
            }
        }
		public bool? IsBELVITO
        {
            // A null result cannot tell a missing entity apart from an entity whose flag is unset,
            // because both cases read as null.
            get => Entity?.IsBELVITO;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsBELVITO, value))
                    {
                        Entity.IsBELVITO = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBELVITO);
                }
            }
        }
		public string CountryId
        {
            get => Entity?.CountryId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }
		public SupplierRating? SupplierRating
        {
            // Rating reads the same entity field. The setter below raises change notification only
            // for SupplierRating, not for Rating.
            get => Entity?.SupplierRating;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierRating, value))
                    {
                        Entity.SupplierRating = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierRating);
                }
            }
        }
		public string SupplierType
        {
            // ProcurementType returns this same entity field, but without the null-entity guard
            // used here.
            get => Entity?.SupplierType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierType, value))
                    {
                        Entity.SupplierType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierType);
                }
            }
        }
		public string Email
        {
            get => Entity?.Email;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }
		public string Fax
        {
            get => Entity?.Fax;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Fax);
                }
            }
        }
		public string Telephone
        {
            get => Entity?.Telephone;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Telephone);
                }
            }
        }
		public string WebAddress
        {
            get => Entity?.WebAddress;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WebAddress, value))
                    {
                        Entity.WebAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WebAddress);
                }
            }
        }

		public string PostCode
        {
            get => Entity?.PostCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PostCode, value))
                    {
                        Entity.PostCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PostCode);
                }
            }
        }
		public int? CreditDays
        {
            get => Entity?.CreditDays;
            set
            {
                if (Entity != null)
                {
                    // Nullable ints are compared after boxing. For example, null to null or 30 to
                    // 30 leaves the dirty state alone, while null to 0 counts as a change and
                    // marks the entity dirty.
                    if (!Equals(Entity.CreditDays, value))
                    {
                        Entity.CreditDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreditDays);
                }
            }
        }
		public int? NoOfInvoices
        {
            get => Entity?.NoOfInvoices;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NoOfInvoices, value))
                    {
                        Entity.NoOfInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfInvoices);
                }
            }
        }
		public bool? IsAPValid
        {
            get => Entity?.IsAPValid;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAPValid, value))
                    {
                        Entity.IsAPValid = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAPValid);
                }
            }
        }
		public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
		public string ManagementType
        {
            // IsCrewManagement and IsTechManagement are read from this value only once, in
            // OnInitialised.
            get => Entity?.ManagementType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementType, value))
                    {
                        Entity.ManagementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementType);
                }
            }
        }
		public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
		public DateTime? ManagementEndDate
        {
            get => Entity?.ManagementEndDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares only ticks and ignores Kind. A local and a UTC
                    // value with the same ticks therefore count as equal and do not mark the
                    // entity dirty.
                    if (!Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }


		/// <summary>
		/// Non-nullable flags read as false when there is no entity, instead of null as the
		/// nullable ones do.
		/// </summary>
		public bool IsAgent
        {
            get => Entity != null && Entity.IsAgent;
            set
            {
                if (Entity != null)
                {
                    // The non-nullable bool is boxed for Equals. Setting the same value again only
                    // re-raises notification and does not mark the entity dirty.
                    if (!Equals(Entity.IsAgent, value))
                    {
                        Entity.IsAgent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAgent);
                }
            }
        }
		public bool IsCompanyCertified
        {
            get => Entity != null && Entity.IsCompanyCertified;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCompanyCertified, value))
                    {
                        Entity.IsCompanyCertified = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompanyCertified);
                }
            }
        }
		public bool IsCompanyCompliance
        {
            get => Entity != null && Entity.IsCompanyCompliance;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCompanyCompliance, value))
                    {
                        Entity.IsCompanyCompliance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompanyCompliance);
                }
            }
        }
		public string CompanyComplianceDocId
        {
            get => Entity?.CompanyComplianceDocId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyComplianceDocId, value))
                    {
                        Entity.CompanyComplianceDocId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyComplianceDocId);
                }
            }
        }
		public bool? IsInterCompany
        {
            get => Entity?.IsInterCompany;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsInterCompany, value))
                    {
                        Entity.IsInterCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInterCompany);
                }
            }
        }
		public string CompanyTypeAssigned
        {
            get => Entity?.CompanyTypeAssigned;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyTypeAssigned, value))
                    {
                        Entity.CompanyTypeAssigned = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyTypeAssigned);
                }
            }
        }
		public string CustomerCoyId
        {
            get => Entity?.CustomerCoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CustomerCoyId, value))
                    {
                        Entity.CustomerCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerCoyId);
                }
            }
        }
		public bool IsDlAgent
        {
            // Like IsAgent, this reads as false when there is no entity, so a missing entity looks
            // the same as an entity whose flag is false.
            get => Entity != null && Entity.IsDlAgent;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDlAgent, value))
                    {
                        Entity.IsDlAgent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDlAgent);
                }
            }
        }
		public bool? IsOnHold
        {
            get => Entity?.IsOnHold;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOnHold, value))
                    {
                        Entity.IsOnHold = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOnHold);
                }
            }
        }
		public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
		public string Reason
        {
            get => Entity?.Reason;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }


		public bool? IsGroupCompany
        {
            get => Entity?.IsGroupCompany;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsGroupCompany, value))
                    {
                        Entity.IsGroupCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsGroupCompany);
                }
            }
        }

		public string AuxCode
        {
            get => Entity?.AuxCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxCode, value))
                    {
                        Entity.AuxCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxCode);
                }
            }
        }




		/// <summary>
		/// The wrapper is always given a fresh empty CompanySearchResponse, so all property getters
		/// start from default entity values.
		/// </summary>
		public CompanySearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CompanySearchResponse(),context,true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the entity, so OnInitialised can read
            // ManagementType from it.
            OnInitialised();
        }

        /// <summary>
        /// Derives the two flags from ManagementType by exact, case-sensitive match. Any other
        /// text, including differing case or padding, leaves both false. Runs only once, at
        /// construction, so later edits to ManagementType do not update them.
        /// </summary>
        private void OnInitialised()
        {
            // The whitespace check is redundant with the equality test but keeps a null
            // ManagementType from reaching the comparison.
            IsCrewManagement = !string.IsNullOrWhiteSpace(ManagementType) && ManagementType == "Crew Mgmt";
            // Both flags are assigned through their setters, so each raises a change notification
            // even when it stays false. One string cannot equal both labels, so at most one of the
            // two flags can be true.
            IsTechManagement = !string.IsNullOrWhiteSpace(ManagementType) && ManagementType == "Tech Mgmt";
        }
        /// <summary>
        /// Comma-separated list of the supplier's currencies, for example "USD, EUR". Empty string
        /// when there is no entity, no list, or an empty list.
        /// </summary>
        public string SupportedCurrencies
        {
            get
            {
                // The null check has to come before Any(), because Any() on a null sequence
                // throws.
                if (Entity != null && Entity.SupplierCurrencies != null && Entity.SupplierCurrencies.Any())
                {
                    var currencies = Entity.SupplierCurrencies.ToList();
                    // string.Join treats null entries as empty text, so a list holding USD, null
                    // and EUR comes out as "USD, , EUR".
                    return string.Join(", ", currencies);
                }
                else
                {
                    // Returns an empty string rather than null, so a bound text field shows a
                    // blank.
                    return "";
                }
            }
        }
        /// <summary>
        /// Read-only view of SupplierType that, unlike SupplierType itself, throws when Entity is
        /// null.
        /// </summary>
        public string ProcurementType
       {
           get {
               return Entity.SupplierType;
           }
       }

        /// <summary>
        /// SupplierRating enum cast to its underlying int, with 0 when no rating is set. Entity is
        /// not null-checked here, unlike the editable properties.
        /// </summary>
        public int Rating
        {
            // Reading this throws when Entity is null, even though SupplierRating itself would
            // return null in that case.
            get { return Entity.SupplierRating.HasValue ? (int)Entity.SupplierRating.Value : 0; }
        }

        /// <summary>
        /// Ranges are checked in order: 0 to 1 is Available, above 1 up to 2.5 is Warning, above
        /// 2.5 up to 5 is Completed. Anything negative or above 5 falls through to Overdue.
        /// Example: 2.5 gives Warning, 2.6 gives Completed.
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {
                // GetRatingsBreakdown only ever produces 0 (no responses) or a value from 1 to 4.
                // From that path, Available therefore means no responses or an average of exactly
                // 1. For example, 3 four-star responses give 4 and land in Completed. Overdue can
                // only come from an AverageRating set by other code.
                if (AverageRating >= 0 && AverageRating <= 1)
                {
                    return KPI.Available;
                }
                else if (AverageRating > 1 && AverageRating <= 2.5)
                {
                    return KPI.Warning;
                }
                else if (AverageRating > 2.5 && AverageRating <=5)
                {
                    return KPI.Completed;
                }
                else
                {
                    return KPI.Overdue;
                }
            }
        }

        public bool IsSelectionEnable
        {
            get { return _isSelectionEnable; }
            // Set raises PropertyChanged only when the value actually differs. This is different
            // from IsCrewManagement and the other flags below, which notify on every assignment.
            set { Set(() => IsSelectionEnable, ref _isSelectionEnable, value); }
        }

        #region Commands

        /// <summary>
        /// Created lazily on first access and cached; Cleanup clears the cache.
        /// </summary>
        public RelayCommand GetRatingsBreakdownCommand => _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new RelayCommand(GetRatingsBreakdown));

        /// <summary>
        /// Runs as async void from the command, so any exception other than
        /// OperationCanceledException escapes to the dispatcher instead of a caller. Only
        /// cancellation is swallowed; after it, RatingsBreakdown keeps whatever value it had before
        /// the call.
        /// </summary>
        public async void GetRatingsBreakdown()
        {
            // Paired with RemoveIsBusy in the finally block so the busy count is restored even
            // when the call throws.
            AddIsBusy();
            // A default token can never be cancelled, so the request always runs to completion or
            // failure.
            CancellationToken token = new CancellationToken();
            // If the call throws anything other than cancellation, the finally block still runs.
            // The exception then leaves the method before the average below is recomputed, so
            // AverageRating keeps its previous value.
            try
            {
                // Entity is dereferenced without a null check, so this needs a wrapped entity with
                // a CompanyId set.
                RatingsBreakdown = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(Entity.CompanyId, token); 
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Reached after the busy flag is cleared, so the average is recomputed whenever a
            // breakdown object is present, including one left from an earlier load.
            if (RatingsBreakdown != null)
            {
                // Weighted sum over four star levels, one to four. Example: 2 one-star, 1
                // two-star, 3 four-star gives 2 + 2 + 12 = 16 points over 6 responses, an average
                // of 2.7 after rounding to one decimal.
                double scoretotal = RatingsBreakdown.OneStar + (RatingsBreakdown.TwoStar * 2) + (RatingsBreakdown.ThreeStar * 3) + (RatingsBreakdown.FourStar * 4);
                // Each response scores between 1 and 4, so with any responses the average stays
                // within 1 to 4. Math.Round uses banker's rounding by default. For example, 9
                // points over 4 responses is 2.25, which rounds to 2.2, not 2.3.
                double responsetotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar + RatingsBreakdown.ThreeStar + RatingsBreakdown.FourStar;
                // A breakdown with no responses yields 0 rather than a division by zero, which
                // RatingWarningTypeColor then maps to KPI.Available.
                AverageRating = responsetotal > 0 ? Math.Round((scoretotal / responsetotal),1) : 0;
            }
        }

        #endregion Commands

        /// <summary>
        /// Drops the loaded breakdown and the cached command so a later GetRatingsBreakdownCommand
        /// access builds a new command. Base cleanup runs last, after this class's own state is
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            // Setting the breakdown to null goes through the property setter, so bindings are
            // notified before the base cleanup runs.
            if (RatingsBreakdown != null)
            {
                RatingsBreakdown = null;
            }
            if (_getRatingsBreakdownCommand != null)
            {
                // A control that already took the old command keeps that instance. Only later
                // reads of GetRatingsBreakdownCommand get a new one.
                _getRatingsBreakdownCommand = null;
            }


            base.Cleanup();
        }

        public bool IsCrewManagement
        {
            get { return _isCrewManagement; }
            set
            {
                // There is no equality check here, so every assignment raises notification, even
                // when the value is unchanged.
                _isCrewManagement = value;
                RaisePropertyChanged(() => IsCrewManagement);
            }
        }

        public bool IsTechManagement
        {
            get { return _isTechManagement; }
            set
            {
                // This behaves the same as IsCrewManagement: it stores the value and notifies on
                // every set.
                _isTechManagement = value;
                RaisePropertyChanged(() => IsTechManagement);
            }
        }

        public Contracts.Custom.Common.SupplierRatingBreakdown RatingsBreakdown
        {
            get { return _ratingsBreakdown; }
            set
            {
                // Assigning a breakdown here does not recompute AverageRating. Only
                // GetRatingsBreakdown derives the average from a breakdown.
                _ratingsBreakdown = value;
                RaisePropertyChanged(() => RatingsBreakdown);
            }
        }

        public double AverageRating
        {
            get { return _averageRating; }
            set
            {
                // RatingWarningTypeColor is computed from this value on each read, so it gives the
                // new band whenever it is read again after this set.
                _averageRating = value;
                RaisePropertyChanged(() => AverageRating);
            }
        }

        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true by chaining to the
        /// three-argument constructor.
        /// </summary>
        public CompanySearchResponseViewModel(CompanySearchResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument here is false, while the context-only constructor passes true.
        /// Everything else passed to the base is the same.
        /// </summary>
        public CompanySearchResponseViewModel(CompanySearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The flags come from the supplied entity, so an entity loaded with ManagementType
            // "Crew Mgmt" starts with IsCrewManagement true.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the two-argument context constructor with isStartMarkingDirty set to true,
        /// which then wraps a new empty entity.
        /// </summary>
        public CompanySearchResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
