/*
 * Wraps a supplier-details entity so a view can bind to it, and adds a supplier rating summary.
 * Each pass-through property reads from the wrapped entity and, on write, runs a partial changing
 * hook, updates the entity and marks the wrapper dirty only when the value differs, runs the
 * changed hook, and then raises a change notification. Separately, the command fetches a rating
 * breakdown from the purchasing data service for the entity's CompanyId. It derives AverageRating
 * from that breakdown, and the AverageRating setter refreshes the KPI colour. Cleanup clears the
 * breakdown and the cached command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSComponent
{
    public partial class ComponentSupplierDetailsViewModel : BaseEntityWrapper<ComponentSupplierDetails>
    {
        /// <summary>
        /// This reads the entity without a null check, unlike the other properties, and casts the
        /// rating enum to int, giving 0 when no rating is set.
        /// </summary>
        public int Rating
        {
            // The SupplierRating setter raises a notification only for SupplierRating, so a
            // binding on Rating is not told when the underlying rating changes.
            get => Entity.SupplierRating.HasValue ? (int)Entity.SupplierRating.Value : 0;
        }

        /// <summary>
        /// Written by GetRatingsBreakdown and set back to null by Cleanup; it is view-only state
        /// and is never copied into the entity.
        /// </summary>
        private SupplierRatingBreakdown _ratingsBreakdown;
        public SupplierRatingBreakdown RatingsBreakdown
        {
            get
            {
                return _ratingsBreakdown;
            }
            set
            {
                // Setting the breakdown here does not recompute AverageRating; the average is
                // derived only at the end of GetRatingsBreakdown, so a breakdown assigned from
                // elsewhere leaves the average and colour stale.
                Set(() => RatingsBreakdown, ref _ratingsBreakdown, value);
            }
        }

        /// <summary>
        /// Starts at 0, so until a breakdown has been fetched the colour getter falls in its first
        /// band and reports Alert_Critical.
        /// </summary>
        private double _averageRating;
        public double AverageRating
        {
            get
            {
                // Holds the value rounded to one decimal place by GetRatingsBreakdown, or whatever
                // a caller assigned through the public setter.
                return this._averageRating;
            }

            set
            {
                // The colour depends on AverageRating, so it is raised only when Set reports that
                // the average actually changed.
                if(Set(() => AverageRating, ref _averageRating, value))
                {
                    RaisePropertyChanged(() => RatingWarningTypeColor);
                }
            }
        }

        /// <summary>
        /// The bands are 0 to 1 critical, above 1 to 2.5 warning, above 2.5 to 5 positive, and
        /// anything else no colour. For example 2.5 is a warning and 2.6 is positive.
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {
                // A breakdown with no responses gives an average of 0, which falls in the critical
                // band.
                if (AverageRating >= 0 && AverageRating <= 1)
                {
                    return KPI.Alert_Critical;
                }
                else if (AverageRating > 1 && AverageRating <= 2.5)
                {
                   return KPI.Alert_Warning;
                }
                else if (AverageRating > 2.5 && AverageRating <= 5)
                {
                    return KPI.Positive;
                }
                else
                {
                    // Averages computed from a breakdown are 0 or lie between 1 and 4, so only a
                    // value assigned from elsewhere reaches this branch: a negative number,
                    // anything above 5, or NaN, for which every comparison above is false.
                    return KPI.NoColor;
                }
            }
        }

        private bool _isDeleted;
        /// <summary>
        /// Held only in the view model, so changing it neither writes to the entity nor marks the
        /// wrapper dirty; it notifies only when the value differs.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }

        /// <summary>
        /// The rating breakdown request is keyed on this value, so it should hold the supplier's
        /// company before the fetch command runs.
        /// </summary>
        public string CompanyId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CompanyId;
            }
            set
            {
                if (Entity == null)
                    return;

                // The changing hook receives the value by reference, so it may rewrite it before
                // the comparison below.
                OnCompanyIdChanging(ref value);

                // The entity is written, marked dirty and the changed hook is called only when the
                // value differs; property changed is raised regardless.
                if ( !System.Object.Equals(Entity.CompanyId, value) )
                {
                    Entity.CompanyId = value;
                    AddConditionalIsDirty();
                    OnCompanyIdChanged();
                }

                RaisePropertyChanged(() => CompanyId);
            }
        }

        public string CompanyName
        {
            get
            {
                return Entity == null ? default(string) : Entity.CompanyName;
            }
            set
            {
                if (Entity == null)
                    return;

                OnCompanyNameChanging(ref value);

                if ( !System.Object.Equals(Entity.CompanyName, value) )
                {
                    Entity.CompanyName = value;
                    AddConditionalIsDirty();
                    OnCompanyNameChanged();
                }

                RaisePropertyChanged(() => CompanyName);
            }
        }

        public string Address
        {
            get
            {
                return Entity == null ? default(string) : Entity.Address;
            }
            set
            {
                if (Entity == null)
                    return;

                OnAddressChanging(ref value);

                if ( !System.Object.Equals(Entity.Address, value) )
                {
                    Entity.Address = value;
                    AddConditionalIsDirty();
                    OnAddressChanged();
                }

                RaisePropertyChanged(() => Address);
            }
        }

        public string Country
        {
            get
            {
                return Entity == null ? default(string) : Entity.Country;
            }
            set
            {
                if (Entity == null)
                    return;

                OnCountryChanging(ref value);

                if ( !System.Object.Equals(Entity.Country, value) )
                {
                    Entity.Country = value;
                    AddConditionalIsDirty();
                    OnCountryChanged();
                }

                RaisePropertyChanged(() => Country);
            }
        }

        public string State
        {
            get
            {
                return Entity == null ? default(string) : Entity.State;
            }
            set
            {
                if (Entity == null)
                    return;

                OnStateChanging(ref value);

                if ( !System.Object.Equals(Entity.State, value) )
                {
                    Entity.State = value;
                    AddConditionalIsDirty();
                    OnStateChanged();
                }

                RaisePropertyChanged(() => State);
            }
        }

        public string Town
        {
            get
            {
                return Entity == null ? default(string) : Entity.Town;
            }
            set
            {
                if (Entity == null)
                    return;

                OnTownChanging(ref value);

                if ( !System.Object.Equals(Entity.Town, value) )
                {
                    Entity.Town = value;
                    AddConditionalIsDirty();
                    OnTownChanged();
                }

                RaisePropertyChanged(() => Town);
            }
        }

        public string CountryId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CountryId;
            }
            set
            {
                if (Entity == null)
                    return;

                OnCountryIdChanging(ref value);

                if ( !System.Object.Equals(Entity.CountryId, value) )
                {
                    Entity.CountryId = value;
                    AddConditionalIsDirty();
                    OnCountryIdChanged();
                }

                RaisePropertyChanged(() => CountryId);
            }
        }

        /// <summary>
        /// The rating is nullable, and null means no rating was recorded.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Common.SupplierRating? SupplierRating
        {
            get
            {
                // Null comes back both when no entity is wrapped and when the entity has no
                // rating, and callers cannot tell these cases apart here.
                return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Common.SupplierRating?) : Entity.SupplierRating;
            }
            set
            {
                if (Entity == null)
                    return;

                OnSupplierRatingChanging(ref value);

                // The nullable enum is compared through object equality, so two nulls count as
                // equal and nothing is marked dirty when null is written over null.
                if ( !System.Object.Equals(Entity.SupplierRating, value) )
                {
                    Entity.SupplierRating = value;
                    AddConditionalIsDirty();
                    OnSupplierRatingChanged();
                }

                RaisePropertyChanged(() => SupplierRating);
            }
        }

        public string MlaIdAttribute
        {
            get
            {
                return Entity == null ? default(string) : Entity.MlaIdAttribute;
            }
            set
            {
                if (Entity == null)
                    return;

                OnMlaIdAttributeChanging(ref value);

                if ( !System.Object.Equals(Entity.MlaIdAttribute, value) )
                {
                    Entity.MlaIdAttribute = value;
                    AddConditionalIsDirty();
                    OnMlaIdAttributeChanged();
                }

                RaisePropertyChanged(() => MlaIdAttribute);
            }
        }

        public string CadId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CadId;
            }
            set
            {
                if (Entity == null)
                    return;

                OnCadIdChanging(ref value);

                if ( !System.Object.Equals(Entity.CadId, value) )
                {
                    Entity.CadId = value;
                    AddConditionalIsDirty();
                    OnCadIdChanged();
                }

                RaisePropertyChanged(() => CadId);
            }
        }

        public string Email
        {
            get
            {
                return Entity == null ? default(string) : Entity.Email;
            }
            set
            {
                if (Entity == null)
                    return;
                
                OnEmailChanging(ref value);

                if ( !System.Object.Equals(Entity.Email, value) )
                {
                    Entity.Email = value;
                    AddConditionalIsDirty();
                    OnEmailChanged();
                }

                RaisePropertyChanged(() => Email);
            }
        }

        public string Fax
        {
            get
            {
                return Entity == null ? default(string) : Entity.Fax;
            }
            set
            {
                if (Entity == null)
                    return;

                OnFaxChanging(ref value);

                if ( !System.Object.Equals(Entity.Fax, value) )
                {
                    Entity.Fax = value;
                    AddConditionalIsDirty();
                    OnFaxChanged();
                }

                RaisePropertyChanged(() => Fax);
            }
        }

        public string Telephone
        {
            get
            {
                return Entity == null ? default(string) : Entity.Telephone;
            }
            set
            {
                if (Entity == null)
                    return;

                OnTelephoneChanging(ref value);

                if ( !System.Object.Equals(Entity.Telephone, value) )
                {
                    Entity.Telephone = value;
                    AddConditionalIsDirty();
                    OnTelephoneChanged();
                }

                RaisePropertyChanged(() => Telephone);
            }
        }

        public string WebAddress
        {
            get
            {
                return Entity == null ? default(string) : Entity.WebAddress;
            }
            set
            {
                if (Entity == null)
                    return;

                OnWebAddressChanging(ref value);

                if ( !System.Object.Equals(Entity.WebAddress, value) )
                {
                    Entity.WebAddress = value;
                    AddConditionalIsDirty();
                    OnWebAddressChanged();
                }

                RaisePropertyChanged(() => WebAddress);
            }
        }

        public string PostCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.PostCode;
            }
            set
            {
                if (Entity == null)
                    return;

                OnPostCodeChanging(ref value);

                if ( !System.Object.Equals(Entity.PostCode, value) )
                {
                    Entity.PostCode = value;
                    AddConditionalIsDirty();
                    OnPostCodeChanged();
                }

                RaisePropertyChanged(() => PostCode);
            }
        }

        /// <summary>
        /// Existing entities are wrapped with marking dirty switched on by default.
        /// </summary>
        public ComponentSupplierDetailsViewModel(ComponentSupplierDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Both hooks run here in the same order as in the new-entity constructor. The
        /// existing-entity constructor of ComponentAlternativeNumberResponseViewModel calls only
        /// the initialised hook.
        /// </summary>
        public ComponentSupplierDetailsViewModel(ComponentSupplierDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Every instance wraps a new empty ComponentSupplierDetails; isStartMarkingDirty is passed
        /// through to the base.
        /// </summary>
        public ComponentSupplierDetailsViewModel(INavigationContext context,
                bool isStartMarkingDirty) 
                    : base(new ComponentSupplierDetails(), 
                        context, 
                        true,
                        isStartMarkingDirty,
                        true)
        {            
            // These hooks run after the base constructor has already taken the new entity.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Created lazily on the first read of the command property and kept until Cleanup drops
        /// it.
        /// </summary>
        private RelayCommand _getRatingsBreakdownCommand;
        /// <summary>
        /// Executing the command returns as soon as the fetch reaches its first await. A second
        /// execution while one is pending starts an overlapping fetch, and the two writes to
        /// RatingsBreakdown land in whichever order they complete.
        /// </summary>
        public RelayCommand GetRatingsBreakdownCommand =>
                                _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new RelayCommand(()=>GetRatingsBreakdown()));

        /// <summary>
        /// This is async void, so callers cannot await it, and an exception other than cancellation
        /// escapes to the caller's context. The busy count is still released by the finally block.
        /// </summary>
        public async void GetRatingsBreakdown()
        {
            // Each call adds one busy count, and the finally block below removes exactly one, so
            // overlapping calls keep the view busy until the last of them ends.
            AddIsBusy();
            // The default token never cancels, so the cancellation catch below only handles
            // cancellation raised by the service itself.
            CancellationToken token = default;
            try
            {
                // The request uses Entity.CompanyId, so the wrapped entity must already be set.
                RatingsBreakdown = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(Entity.CompanyId, token);
            }
            catch(OperationCanceledException) { }
            finally
            {
                // The busy count is released before the average is computed, so the view may leave
                // its busy state just before the new average and colour appear.
                RemoveIsBusy();
            }

            // If the fetch is cancelled, RatingsBreakdown keeps its earlier value, and the average
            // is worked out again from that value.
            if(RatingsBreakdown != null)
            {
                // Stars are weighted 1 to 4. For example, counts of 1, 0, 2 and 1 give a score of
                // 1 + 6 + 4 = 11 over 4 responses, so the average is 2.75 and rounds to 2.8.
                double scoretotal = RatingsBreakdown.OneStar + (RatingsBreakdown.TwoStar * 2) + (RatingsBreakdown.ThreeStar * 3) + (RatingsBreakdown.FourStar * 4);
                // Both totals are held as double, so the division below keeps its fraction. Counts
                // of 1, 1, 1 and 1 give 10 over 4, an average of 2.5, which lands in the warning
                // band. Counts of 0, 1, 0 and 1 give 6 over 2, an average of 3, which is positive.
                // Math.Round without a mode rounds a midpoint to even, so an exact 2.25 becomes
                // 2.2.
                double responsetotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar + RatingsBreakdown.ThreeStar + RatingsBreakdown.FourStar;
                // The guard avoids a division by zero when there are no responses, and the result
                // is rounded to one decimal place.
                AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
            }
        }

        #region dispose logic        
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            // Writing null through the property raises a change notification for bindings.
            // AverageRating and its colour keep their last values.
            if(RatingsBreakdown != null)
            {
                RatingsBreakdown = null;
            }

            // Dropping the cached command means the next read of the property creates a new one.
            if(_getRatingsBreakdownCommand != null)
            {
                // After this, reading GetRatingsBreakdownCommand builds a fresh command, so
                // anything still holding the old instance keeps a separate object.
                _getRatingsBreakdownCommand = null;
            }
            //Always cleanup parent class to avoid memory leak
            base.Cleanup();
        }
        #endregion dispose logic
        /// <summary>
        /// Each hook below is a partial method; when no implementing declaration exists, its calls
        /// are removed, and the value passed by reference reaches the setter unchanged.
        /// </summary>
        partial void OnCompanyIdChanging(ref string value);
        partial void OnCompanyIdChanged();
        partial void OnCompanyNameChanging(ref string value);
        partial void OnCompanyNameChanged();
        partial void OnAddressChanging(ref string value);
        partial void OnAddressChanged();
        partial void OnCountryChanging(ref string value);
        partial void OnCountryChanged();
        partial void OnStateChanging(ref string value);
        partial void OnStateChanged();
        partial void OnTownChanging(ref string value);
        partial void OnTownChanged();
        partial void OnCountryIdChanging(ref string value);
        partial void OnCountryIdChanged();
        partial void OnSupplierRatingChanging(ref EvraTo.DataServices.Shared.Enumerations.Common.SupplierRating? value);
        partial void OnSupplierRatingChanged();
        partial void OnMlaIdAttributeChanging(ref string value);
        partial void OnMlaIdAttributeChanged();
        partial void OnCadIdChanging(ref string value);
        partial void OnCadIdChanged();
        partial void OnEmailChanging(ref string value);
        partial void OnEmailChanged();
        partial void OnFaxChanging(ref string value);
        partial void OnFaxChanged();
        partial void OnTelephoneChanging(ref string value);
        partial void OnTelephoneChanged();
        partial void OnWebAddressChanging(ref string value);
        partial void OnWebAddressChanged();
        partial void OnPostCodeChanging(ref string value);
        partial void OnPostCodeChanged();
    }
}
