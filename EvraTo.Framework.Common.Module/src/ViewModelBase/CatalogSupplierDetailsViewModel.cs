/*
 * Wraps a CatalogSupplierDetails entity for data binding. Each pass-through property writes to the
 * entity, marks the wrapper dirty when the value actually changes, and raises change notification.
 * Some setters also call partial methods, which do nothing unless another part of the class gives
 * them a body. The entity constructors run OnInitialised, which registers validation rules and
 * seeds IsApplicableForAllOffice. GetRatingsBreakdown fetches star counts from the purchasing data
 * service and turns them into AverageRating, which RatingWarningTypeColor maps to a colour band.
 * Cleanup drops the cached objects and callbacks before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CatalogSupplierDetailsViewModel : BaseEntityWrapper<CatalogSupplierDetails>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CatalogSupplierDetailsViewModel(CatalogSupplierDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CatalogSupplierDetailsViewModel(CatalogSupplierDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs only from the two entity constructors. A wrapper built with the
            // parameterless constructor has no validation rules, and IsApplicableForAllOffice
            // stays false.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CatalogSupplierDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CatalogSupplierDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CatalogSupplierDetails(), context, true, isStartMarkingDirty, true)
        {
            // This constructor differs from the existing-entity one in two ways: it creates a
            // fresh entity, and it passes true instead of false as the third base argument.
            // Initialisation after that is the same.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public CatalogSupplierDetailsViewModel()
        {
        }

        /// <summary>
        /// This is an optional callback that RaiseCommandChanges invokes before the base refresh.
        /// Cleanup clears it, so it cannot fire after cleanup.
        /// </summary>
        public Action RaiseCommandChange;
        #region Field(s)

        private bool _isSupplierExists;
        private SparePartType _selectedSparePartType;
        private CmpCurrDetail _selectedCurrency;
        private SupplierRatingBreakdown _ratingsBreakdown;
        private double _averageRating;
        private PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// This field is seeded from IsReplicateAllOffice at initialisation. After that it is
        /// independent, because its property setter never writes back to the entity.
        /// </summary>
        private bool _isApplicableForAllOffice;
        /// <summary>
        /// This field is created lazily by GetRatingsBreakdownCommand and reset to null by Cleanup.
        /// </summary>
        private RelayCommand _getRatingsBreakdownCommand;

        #endregion

        #region Property(s)

        #region Supplier Property(s)

        /// <summary>
        /// The same pattern repeats for every entity-backed property. The getter returns null (or
        /// the type default) when there is no entity, and the setter silently ignores the value in
        /// that case. The entity is written and marked dirty only when object.Equals reports a
        /// difference. PropertyChanged is raised whenever an entity exists, even if the value did
        /// not change.
        /// </summary>
        public string CatalogueId
        {
            get { return Entity != null ? Entity.CatalogueId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogueId, value))
                    {
                        Entity.CatalogueId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatalogueId);
                }

            }
        }

        public string CatalogSupplierId
        {
            get { return Entity != null ? Entity.CatalogSupplierId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogSupplierId, value))
                    {
                        Entity.CatalogSupplierId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatalogSupplierId);
                }

            }
        }

        public string CompanyName
        {
            get { return Entity != null ? Entity.CompanyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CompanyName);
                }

            }
        }

        public string CompanyId
        {
            get { return Entity != null ? Entity.CompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CompanyId);
                }

            }
        }

        /// <summary>
        /// OnCountryChanged runs only on a real change, after the dirty mark. Assigning the same
        /// country again only re-raises notification.
        /// </summary>
        public string Country
        {
            get { return Entity != null ? Entity.Country : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        this.AddConditionalIsDirty();
                        this.OnCountryChanged();
                    }
                    this.RaisePropertyChanged(() => Country);
                }
            }
        }

        public string SparePartName
        {
            get { return Entity != null ? Entity.SparePartName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SparePartName, value))
                    {
                        Entity.SparePartName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SparePartName);
                }
            }
        }

        public string PortName
        {
            get { return Entity != null ? Entity.PortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string ExWorksCountry
        {
            get { return Entity != null ? Entity.ExWorksCountry : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExWorksCountry, value))
                    {
                        Entity.ExWorksCountry = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ExWorksCountry);
                }
            }
        }

        /// <summary>
        /// The supplier-exists check reads this raw currency string. The mandatory-currency
        /// validation rule checks SelectedCurrency instead.
        /// </summary>
        public string Currency
        {
            get { return Entity != null ? Entity.Currency : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        this.AddConditionalIsDirty();
                        this.OnCurrencyChanged();
                    }
                    this.RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// The StartDate validation rule also reads ExpiryDate. OnStartDateChanged fires only when
        /// the value differs.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity == null ? null : Entity.StartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        this.AddConditionalIsDirty();
                        this.OnStartDateChanged();
                    }
                    this.RaisePropertyChanged(() => StartDate);
                }

            }
        }

        /// <summary>
        /// The StartDate rule compares against this value. No validation rule is registered on
        /// ExpiryDate itself.
        /// </summary>
        public DateTime? ExpiryDate
        {
            get { return Entity == null ? null : Entity.ExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpiryDate, value))
                    {
                        Entity.ExpiryDate = value;
                        this.AddConditionalIsDirty();
                        this.OnExpiryDateChanged();
                    }
                    this.RaisePropertyChanged(() => ExpiryDate);
                }

            }
        }

        /// <summary>
        /// The value is a nullable enum, so object.Equals compares the boxed values. Null and any
        /// set rating count as different.
        /// </summary>
        public SupplierRating? SupplierRating
        {
            get { return Entity == null ? null : Entity.SupplierRating; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierRating, value))
                    {
                        Entity.SupplierRating = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SupplierRating);
                }

            }
        }

        /// <summary>
        /// This ID is one of the four values that must be non-empty before the supplier-exists
        /// check calls the service.
        /// </summary>
        public string SparePartID
        {
            get { return Entity != null ? Entity.SparePartID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SparePartID, value))
                    {
                        Entity.SparePartID = value;
                        this.AddConditionalIsDirty();
                        this.OnSparePartIDChanged();
                    }
                    this.RaisePropertyChanged(() => SparePartID);
                }

            }
        }

        /// <summary>
        /// PortID is optional for the supplier-exists check. A null or empty value is sent as an
        /// empty string.
        /// </summary>
        public string PortID
        {
            get { return Entity != null ? Entity.PortID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortID, value))
                    {
                        Entity.PortID = value;
                        this.AddConditionalIsDirty();
                        this.OnPortIDChanged();
                    }
                    this.RaisePropertyChanged(() => PortID);
                }

            }
        }

        public DateTime? CatalogStartDate
        {
            get { return Entity == null ? null : Entity.CatalogStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogStartDate, value))
                    {
                        Entity.CatalogStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatalogStartDate);
                }

            }
        }

        public DateTime? CatalogEndDate
        {
            get { return Entity == null ? null : Entity.CatalogEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogEndDate, value))
                    {
                        Entity.CatalogEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CatalogEndDate);
                }

            }
        }

        /// <summary>
        /// This value is required both by the "Quality is mandatory." rule and by the
        /// supplier-exists check. Whitespace-only fails the rule, but the check only rejects null
        /// or empty.
        /// </summary>
        public string PatIdQuality
        {
            get { return Entity != null ? Entity.PatIdQuality : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PatIdQuality, value))
                    {
                        Entity.PatIdQuality = value;
                        this.AddConditionalIsDirty();
                        this.OnPatIdQualityChanged();
                    }
                    this.RaisePropertyChanged(() => PatIdQuality);
                }

            }
        }

        public string QualityDescription
        {
            get { return Entity != null ? Entity.QualityDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QualityDescription, value))
                    {
                        Entity.QualityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => QualityDescription);
                }

            }
        }

        /// <summary>
        /// MappedOfficeMessage treats null and false alike, as "not all offices".
        /// </summary>
        public bool? IsReplicateAllOffice
        {
            get { return Entity == null ? null : Entity.IsReplicateAllOffice; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsReplicateAllOffice, value))
                    {
                        Entity.IsReplicateAllOffice = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsReplicateAllOffice);
                }
            }
        }

        /// <summary>
        /// The getter returns 0 when there is no entity, so the office message reads "0 Office(s)"
        /// in that case.
        /// </summary>
        public int MappedOfficeCount
        {
            get { return Entity != null ? Entity.MappedOfficeCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MappedOfficeCount, value))
                    {
                        Entity.MappedOfficeCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MappedOfficeCount);
                }
            }
        }


        #endregion


        #endregion
        #region Method(s)

        #region Override


        #endregion

        private void OnInitialised()
        {
            this.AddValidationRules();

            // GetValueOrDefault maps a null IsReplicateAllOffice to false. The backing field is
            // set directly, so change notification is raised by hand on the next line.
            this._isApplicableForAllOffice = IsReplicateAllOffice.GetValueOrDefault();
            this.RaisePropertyChanged(() => IsApplicableForAllOffice);
        }

        #region Computed Property(s)






        /// <summary>
        /// The rating bands are: 0 to 1 maps to LowRed, above 1 to 2.5 to HighOrange, and above 2.5
        /// to 5 to Black. Anything else, including negatives, values over 5 and NaN, maps to
        /// Expire. For example, 0 (no responses) gives LowRed, 2.5 gives HighOrange and 2.6 gives
        /// Black.
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {
                if (AverageRating >= 0 && AverageRating <= 1)
                {
                    return KPI.LowRed;
                }
                else if (AverageRating > 1 && AverageRating <= 2.5)
                {
                    return KPI.HighOrange;
                }
                else if (AverageRating > 2.5 && AverageRating <= 5)
                {
                    return KPI.Black;
                }
                else
                {
                    return KPI.Expire;
                }
            }
        }

        /// <summary>
        /// When IsReplicateAllOffice is false or null with MappedOfficeCount 3, this yields "3
        /// Office(s)". When it is true, the count is ignored.
        /// </summary>
        public string MappedOfficeMessage
        {
            get
            {
                if (IsReplicateAllOffice == false || IsReplicateAllOffice == null)
                {
                    return $"{MappedOfficeCount} {"Office(s)"}";
                }
                else
                {
                    return "All Offices";
                }
            }
        }

        public RelayCommand GetRatingsBreakdownCommand
        {
            get
            {
                // The command is created on first access, and it has no can-execute predicate.
                // Because Cleanup nulls the field, a later access builds a new command.
                return _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new RelayCommand(this.GetRatingsBreakdown));
            }
        }
        #endregion







        /// <summary>
        /// The owner's callback runs first, and then the base class refreshes its own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (RaiseCommandChange != null)
                RaiseCommandChange();
            base.RaiseCommandChanges();
        }


        /// <summary>
        /// The method resets IsSupplierExists to false first. If CompanyId, Currency, SparePartID
        /// or PatIdQuality is null or empty, it stays false and no request is made.
        /// </summary>
        private async Task CheckSupplierExistsForCatalogueAsync()
        {
            this.IsSupplierExists = false;
            if (!string.IsNullOrEmpty(CompanyId) && !string.IsNullOrEmpty(Currency) && !string.IsNullOrEmpty(SparePartID) && !string.IsNullOrEmpty(PatIdQuality))
            {

                AttachCatalogueSupplier checkSupplierExistsForCatalogRequest = new AttachCatalogueSupplier() { CurrencyId = Currency, PortId = !string.IsNullOrEmpty(PortID) ? PortID : string.Empty, CatalogueId = this.CatalogueId, CompanyId = this.CompanyId, SparePartId = this.SparePartID, CatalogueSupplierId = CatalogSupplierId, PatIdQuality = PatIdQuality };

                // The current cancellation token is released and a new one created before each
                // request, and that new token is passed to the service call.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                try
                {
                    // A cancelled request is swallowed, so IsSupplierExists keeps the false set
                    // above and no alert appears. Other exceptions propagate out of the returned
                    // task.
                    IsSupplierExists = await VMService.DataService.PurchasingDataserviceAPI.CheckSupplierExistsForCatalogue(checkSupplierExistsForCatalogRequest, cancelToken);
                }
                catch (OperationCanceledException) { }

                if (IsSupplierExists)
                {
                    // The alert is shown only when the service answered true for this combination
                    // of company, currency, spare part, quality, port, catalogue and catalogue
                    // supplier.
                    VMService.DialogService.Alert("Supplier already exists.");
                }
            }
        }
        /// <summary>
        /// Each rule returns an error message when invalid and null when valid.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => StartDate, () =>
            {
                // If StartDate is the 10th and ExpiryDate is the 5th, the "greater than" message
                // is returned. With no ExpiryDate, only the mandatory check applies.
                if (StartDate == null)
                    return "Start date is mandatory.";
                else if (ExpiryDate != null && StartDate > ExpiryDate)
                    return "Start date cannot be greater than Expiry date.";
                else
                    return null;
            });

            AddPropertyValidation(() => SelectedCurrency, () =>
            {
                if (SelectedCurrency == null)
                {
                    return "Currency is mandatory.";
                }
                else
                    return null;
            });



            AddPropertyValidation(() => PatIdQuality, () =>
            {
                if (string.IsNullOrWhiteSpace(PatIdQuality))
                {
                    return "Quality is mandatory.";
                }
                else
                    return null;
            });
        }

        /// <summary>
        /// The call is fire-and-forget. A null or whitespace CompanyId does nothing, and the task
        /// is discarded, so exceptions other than cancellation are not observed here.
        /// </summary>
        public void GetRatingsBreakdown()
        {
            if (!string.IsNullOrWhiteSpace(CompanyId))
            {
                var _ = GetRatingsBreakdownAsync();
            }
        }

        /// <summary>
        /// Retrieves the ratings breakdown asynchronous.
        /// </summary>
        /// <returns>System.Threading.Tasks.Task.</returns>
        private async Task GetRatingsBreakdownAsync()
        {
            // The busy counter is added before the fetch, and the finally block removes it even
            // when the fetch is cancelled or throws.
            this.AddIsBusy();
            try
            {
                RatingsBreakdown = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(CompanyId);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // If the fetch is cancelled, RatingsBreakdown keeps its earlier value, and the average
            // below is recomputed from that.
            if (RatingsBreakdown != null)
            {
                // This is a weighted average over four star levels, so it can never exceed 4. For
                // example, three two-star and one four-star give a score of 3×2 + 4 = 10 over 4
                // responses, which is 2.5, shown as HighOrange.
                double scoretotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar * 2 + RatingsBreakdown.ThreeStar * 3 + RatingsBreakdown.FourStar * 4;
                double responsetotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar + RatingsBreakdown.ThreeStar + RatingsBreakdown.FourStar;
                // Zero responses give 0 rather than a division by zero, which
                // RatingWarningTypeColor shows as LowRed. The result is rounded to one decimal
                // place.
                AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
            }
        }

        /// <summary>
        /// Cleanup nulls the cached ratings, the command, the callback and both selections. The
        /// port lookup is cleaned up itself before it is released, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (RatingsBreakdown != null)
            {
                RatingsBreakdown = null;
            }
            _getRatingsBreakdownCommand = null;

            if (this.RaiseCommandChange != null)
            {
                this.RaiseCommandChange = null;
            }

            if (SelectedCurrency != null)
            {
                this.SelectedCurrency = null;
            }
            if (SelectedSparePartType != null)
            {
                this.SelectedSparePartType = null;
            }

            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }

            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// These are partial hook declarations. If no body is supplied, the calls in the setters
        /// are removed by the compiler and have no effect.
        /// </summary>
        partial void OnCountryChanged();
        partial void OnCurrencyChanged();
        partial void OnStartDateChanged();
        partial void OnExpiryDateChanged();
        partial void OnSparePartIDChanged();
        partial void OnPortIDChanged();
        partial void OnPatIdQualityChanged();

        /// <summary>
        /// Like the other field-backed properties below, this one raises notification on every set,
        /// even when the value is unchanged, and never marks the wrapper dirty.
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

        public SparePartType SelectedSparePartType
        {
            get { return _selectedSparePartType; }
            set
            {
                _selectedSparePartType = value;
                RaisePropertyChanged(() => SelectedSparePartType);
            }
        }

        public CmpCurrDetail SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                _selectedCurrency = value;
                RaisePropertyChanged(() => SelectedCurrency);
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

        /// <summary>
        /// This flag is stored only in the wrapper. Setting it does not change IsReplicateAllOffice
        /// on the entity.
        /// </summary>
        public bool IsApplicableForAllOffice
        {
            get { return _isApplicableForAllOffice; }
            set
            {
                _isApplicableForAllOffice = value;
                RaisePropertyChanged(() => IsApplicableForAllOffice);
            }
        }
    }
}
