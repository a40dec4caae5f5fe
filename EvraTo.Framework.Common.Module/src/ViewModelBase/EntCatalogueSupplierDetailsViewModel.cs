/*
 * Wraps a catalogue supplier details entity for editing and exposes its fields as bindable
 * properties. Each setter writes to the entity only when the value differs, marks the wrapper
 * dirty, and for some fields calls a partial hook; it always raises change notification while an
 * entity is present. The constructors that take a context register validation for start date,
 * selected currency and quality. CheckSupplierExistsForCatalogueAsync sends the current values to
 * a duplicate check and warns the user on a match. GetRatingsBreakdown loads star counts for the
 * company, and the derived AverageRating drives RatingWarningTypeColor.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Framework;
using EvraTo.Contracts.Custom.EntityCatalogue;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntCatalogueSupplierDetailsViewModel : BaseEntityWrapper<EntCatalogueSupplierDetails>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntCatalogueSupplierDetailsViewModel(EntCatalogueSupplierDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EntCatalogueSupplierDetailsViewModel(EntCatalogueSupplierDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Only the entity and context constructors register validation; the parameterless
            // constructor has no rules at all.
            AddValidationRules();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntCatalogueSupplierDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EntCatalogueSupplierDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntCatalogueSupplierDetails(), context, true, isStartMarkingDirty, true)
        {
            AddValidationRules();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public EntCatalogueSupplierDetailsViewModel()
        {
        }

        /// <summary>
        /// Optional callback run by RaiseCommandChanges before the base class does its own work;
        /// Cleanup sets it to null.
        /// </summary>
        public Action RaiseCommandChange;
        /// <summary>
        /// Backing field for RatingsBreakdown, which GetRatingsBreakdownAsync fills and Cleanup
        /// clears.
        /// </summary>
        SupplierRatingBreakdown _ratingsBreakdown;
        double _averageRating;
        bool _isSupplierExists;
        string _catalogueId;

        /// <summary>
        /// Returns null when no entity is wrapped; sent as EntCatSupplierId in the duplicate check.
        /// </summary>
        public string EcsId
        {
            get => Entity?.EcsId;
            set
            {
                // With no entity the assignment is dropped silently and no change notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals copes with null on either side; the dirty mark is added only
                    // on a real change, but notification is raised even for an unchanged value.
                    if (!object.Equals(Entity.EcsId, value)) { Entity.EcsId = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => EcsId);
                }
            }

        }

        public string Name
        {
            get => Entity?.Name;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value)) { Entity.Name = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Name);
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
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        this.AddConditionalIsDirty();
                        // Partial hook; it does nothing unless another part of this class
                        // implements it, and it runs only after the entity already holds the new
                        // value.
                        OnCurrencyChanged();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }

        }

        public string Quality
        {
            get => Entity?.Quality;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Quality, value)) { Entity.Quality = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Quality);
                }
                
            }
        }


        /// <summary>
        /// Checked by the StartDate rule, which requires a value no later than EndDate.
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        OnStartDateChanged();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }

        }

        /// <summary>
        /// Compared with StartDate in the StartDate rule; a null EndDate switches off the ordering
        /// check.
        /// </summary>
        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        this.AddConditionalIsDirty();
                        OnEndDateChanged();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }

        }

        /// <summary>
        /// Required by both the duplicate check and the ratings fetch; when it is empty, neither
        /// service call is made.
        /// </summary>
        public string CompanyId
        {
            get => Entity?.CompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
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
                    if (!object.Equals(Entity.Country, value)) { Entity.Country = value; this.AddConditionalIsDirty();OnCountryChanged(); }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        public string SparePartType
        {
            get => Entity?.SparePartType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SparePartType, value)) { Entity.SparePartType = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SparePartType);
                }
            }
        }

        /// <summary>
        /// Nullable, so a null Rating reads the same whether the entity is missing or simply has no
        /// rating.
        /// </summary>
        public SupplierRating? Rating
        {
            get => Entity?.Rating;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rating, value)) { Entity.Rating= value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Rating);
                }
            }

        }

        public string ExWorksCountry
        {
            get => Entity?.ExWorksCountry;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExWorksCountry, value)) { Entity.ExWorksCountry = value; this.AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => ExWorksCountry);
                }
            }
        }

        /// <summary>
        /// Sent as SparePartId in the duplicate check and must be non-empty for that check to run.
        /// </summary>
        public string SparePartTypeID
        {
            get => Entity?.SparePartTypeID;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SparePartTypeID, value))
                    {
                        Entity.SparePartTypeID = value;
                        this.AddConditionalIsDirty();
                        OnSparePartTypeIDChanged();
                    }
                    RaisePropertyChanged(() => SparePartTypeID);
                }
            }
        }


        /// <summary>
        /// Validated as not blank, and also one of the four values the duplicate check needs.
        /// </summary>
        public string PatIdQuality
        {
            get => Entity?.PatIdQuality;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PatIdQuality, value)) 
                    { 
                        Entity.PatIdQuality = value; 
                        this.AddConditionalIsDirty(); 
                        OnPatIdQualityChanged(); 
                    }
                    RaisePropertyChanged(() => PatIdQuality);
                }
            }
        }

        /// <summary>
        /// Unlike StartDate, neither catalogue date has a validation rule or a change hook.
        /// </summary>
        public DateTime? CatalogStartDate
        {
            get => Entity?.CatalogStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogStartDate, value))
                    {
                        Entity.CatalogStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CatalogStartDate);
                }
            }

        }

        public DateTime? CatalogEndDate
        {
            get => Entity?.CatalogEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogEndDate, value))
                    {
                        Entity.CatalogEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CatalogEndDate);
                }
            }

        }

        /// <summary>
        /// Backing fields for the selection objects; the currency rule checks _selectedCurrency
        /// rather than the Currency string.
        /// </summary>
        SparePartType _selectedSparePartType;
        CmpCurrDetail _selectedCurrency;

        /// <summary>
        /// Maps AverageRating into bands. 0 to 1 gives Red, above 1 to 2.5 gives WarningOne, and
        /// above 2.5 to 5 gives Green. Negative values, values above 5 and NaN give
        /// NoStatusColorOne. Because AverageRating starts at 0, the colour is Red before any
        /// breakdown is loaded.
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {
                if (AverageRating >= 0 && AverageRating <= 1)
                {
                    return KPI.Red;
                }
                else if (AverageRating > 1 && AverageRating <= 2.5)
                {
                    return KPI.WarningOne;
                }
                else if (AverageRating > 2.5 && AverageRating <= 5)
                {
                    return KPI.Green;
                }
                else
                {
                    return KPI.NoStatusColorOne;
                }
            }
        }

        RelayCommand _getRatingsBreakdownCommand;
        /// <summary>
        /// Created on first access and then cached; Cleanup nulls the field, so a later access
        /// builds a new command.
        /// </summary>
        public RelayCommand GetRatingsBreakdownCommand => _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand =
                                                new RelayCommand(GetRatingsBreakdown));

        protected override void RaiseCommandChanges()
        {
            // The callback runs before base.RaiseCommandChanges so that listeners outside the
            // class are told first.
            if (RaiseCommandChange != null)
            {
                RaiseCommandChange();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Sets IsSupplierExists from the service and shows a warning when a matching supplier is
        /// found.
        /// </summary>
        public async Task CheckSupplierExistsForCatalogueAsync()
        {
            // Reset first, so a true result from an earlier check doesn't survive when inputs are
            // missing or the call is cancelled.
            IsSupplierExists = false;
            // CompanyId, Currency, SparePartTypeID and PatIdQuality must all be non-empty;
            // CatalogueId and EcsId are sent as they are, even when null.
            if (!string.IsNullOrEmpty(CompanyId) && !string.IsNullOrEmpty(Currency) && !string.IsNullOrEmpty(SparePartTypeID) && !string.IsNullOrEmpty(PatIdQuality))
            {
                EntAttachCatalogueSupplier checkSupplierRequest = new EntAttachCatalogueSupplier()
                {
                    CurrencyId = Currency,
                    CatalogueId = CatalogueId,
                    CompanyId = CompanyId,
                    SparePartId = SparePartTypeID,
                    PatIdQuality = PatIdQuality,
                    EntCatSupplierId = EcsId
                };
                // A new token is created for this call. If it is cancelled, the empty catch leaves
                // IsSupplierExists false and no warning appears.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                try
                {
                    IsSupplierExists = await VMService.DataService.PurchasingDataserviceAPI.CheckSupplierExistsForEntCatalog(checkSupplierRequest, cancelToken);
                }
                catch (OperationCanceledException)
                { }

                // The warning depends only on the service result; the entity is left as it is.
                if (IsSupplierExists)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Supplier with selected spare part type, currency and quality already exist.");
                }
            }
        }

        /// <summary>
        /// Each rule returns an error message, or null when the value is valid.
        /// </summary>
        void AddValidationRules()
        {
            AddPropertyValidation<DateTime?>(() => StartDate,
                () =>
                {
                    // Example: StartDate 10 March with EndDate 5 March returns the ordering error,
                    // and equal dates pass. With EndDate null, only the missing-date check
                    // applies.
                    if (StartDate == null)
                    {
                        return "Start date is mandatory.";
                    }
                    else if (EndDate != null && StartDate > EndDate)
                    {
                        return "Start date cannot be greater than Expiry date.";
                    }
                    return null;
                });

            // Currency is validated through the SelectedCurrency object, so a filled Currency
            // string with no selection still fails.
            AddPropertyValidation<CmpCurrDetail>(() => SelectedCurrency,
            () =>
            {
                if (SelectedCurrency == null)
                {
                    return "Currency is mandatory.";
                }
                return null;
            });

            AddPropertyValidation<string>(() => PatIdQuality,
            () =>
            {
                // IsNullOrWhiteSpace rejects a string of spaces as well as null or empty.
                if (string.IsNullOrWhiteSpace(PatIdQuality))
                {
                    return "Quality is mandatory.";
                }
                return null;
            });
        }

        /// <summary>
        /// Starts the fetch without awaiting it, so callers and the command return at once; a blank
        /// CompanyId does nothing.
        /// </summary>
        public void GetRatingsBreakdown()
        {
            if (!string.IsNullOrWhiteSpace(CompanyId))
            {
                var ratingsTask = GetRatingsBreakdownAsync();
            }
        }

        private async Task GetRatingsBreakdownAsync()
        {
            // Every AddIsBusy is matched by the RemoveIsBusy in the finally block, even if the
            // call throws.
            AddIsBusy();
            try
            {
                // Uses a default token, so this fetch is not tied to the token made by
                // CreateCurrentCancelationToken.
                this.RatingsBreakdown = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(CompanyId, default(CancellationToken));

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // If the fetch was cancelled, RatingsBreakdown keeps its earlier value and the average
            // is recomputed from that. If the fetch returned null, AverageRating stays as it was.
            if (this.RatingsBreakdown != null)
            {
                // Weighted sum over four star levels. Example: OneStar 2, TwoStar 1, ThreeStar 0,
                // FourStar 3 gives a score of 2+2+0+12=16 over 6 responses, which is 2.67.
                double scoretotal = this.RatingsBreakdown.OneStar + this.RatingsBreakdown.TwoStar * 2 + this.RatingsBreakdown.ThreeStar * 3 + this.RatingsBreakdown.FourStar * 4;
                double responsetotal = this.RatingsBreakdown.OneStar + this.RatingsBreakdown.TwoStar + this.RatingsBreakdown.ThreeStar + this.RatingsBreakdown.FourStar;
                // Rounded to one decimal place, so 2.67 becomes 2.7 (Green). No responses gives 0
                // (Red), not a division by zero.
                this.AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
            }
        }

        public override void Cleanup()
        {
            if (_ratingsBreakdown != null)
            {
                _ratingsBreakdown = null;
            }
            // The callback is dropped so that it can't run after cleanup.
            RaiseCommandChange = null;
            // Going through the property setters raises change notifications for the cleared
            // selections before the base cleanup runs.
            SelectedCurrency = null;
            SelectedSparePartType = null;
            _getRatingsBreakdownCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Declarations for the hooks called from setters after a real change; any of them left
        /// unimplemented is a no-op.
        /// </summary>
        partial void OnCurrencyChanged();
        partial void OnStartDateChanged();
        partial void OnEndDateChanged();
        partial void OnCountryChanged();
        partial void OnSparePartTypeIDChanged();
        partial void OnPatIdQualityChanged();

        /// <summary>
        /// The setter has no equality check and raises notification on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public double AverageRating
        {
            get { return _averageRating; }
            set
            {
                _averageRating = value;
                RaisePropertyChanged(() => AverageRating);
            }
        }

        /// <summary>
        /// Set from outside the class; it is copied into the duplicate-check request as
        /// CatalogueId.
        /// </summary>
        public string CatalogueId
        {
            get { return _catalogueId; }
            set
            {
                _catalogueId = value;
                RaisePropertyChanged(() => CatalogueId);
            }
        }

        /// <summary>
        /// Written by CheckSupplierExistsForCatalogueAsync; it is false while a check runs and
        /// after a cancelled one.
        /// </summary>
        public bool IsSupplierExists
        {
            get { return _isSupplierExists; }
            set
            {
                _isSupplierExists = value;
                RaisePropertyChanged(() => IsSupplierExists);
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

        /// <summary>
        /// The setter only stores and notifies; it leaves the Currency string on the entity
        /// untouched.
        /// </summary>
        public CmpCurrDetail SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                _selectedCurrency = value;
                RaisePropertyChanged(() => SelectedCurrency);
            }
        }

        /// <summary>
        /// Like SelectedCurrency, this stays separate from SparePartTypeID; Cleanup resets it to
        /// null.
        /// </summary>
        public SparePartType SelectedSparePartType
        {
            get { return _selectedSparePartType; }
            set
            {
                _selectedSparePartType = value;
                RaisePropertyChanged(() => SelectedSparePartType);
            }
        }
    }
}
