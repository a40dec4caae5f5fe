using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Model;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Reports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps a supplier detail record. It also holds data loaded on demand: the rating breakdown
    /// with its average and warning colour, and the company details.
    /// </summary>
    public class ComponentSupplierDetailResponseViewModel : BaseEntityWrapper<ComponentSupplierDetailResponse>
    {
        private bool _isDeleted;
        private EvraTo.Contracts.Custom.Common.SupplierRatingBreakdown _ratingsBreakdown;
        private double _averageRating;
        private CompanyEntityDetails _company;
        private CompanyEntityDetailsViewModel _companySDocDetail;
        private RelayCommand _getRatingsBreakdownCommand;
        private RelayCommand<string> _getCompanyDetailCommand;

        public string Cad_AttributeValue
        {
            get { return this.Entity?.Cad_AttributeValue; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Cad_AttributeValue, value))
                    {
                        this.Entity.Cad_AttributeValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Cad_AttributeValue);
                }
            }
        }

        public string Mla_Id_Attribute
        {
            get { return this.Entity?.Mla_Id_Attribute; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Mla_Id_Attribute, value))
                    {
                        this.Entity.Mla_Id_Attribute = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Mla_Id_Attribute);
                }
            }
        }

        public string CadId
        {
            get { return this.Entity?.CadId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CadId, value))
                    {
                        this.Entity.CadId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CadId);
                }
            }
        }

        public string VlkId
        {
            get { return this.Entity?.VlkId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VlkId, value))
                    {
                        this.Entity.VlkId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VlkId);
                }
            }
        }

        public string Av_Rating
        {
            get { return this.Entity?.Av_Rating; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Av_Rating, value))
                    {
                        this.Entity.Av_Rating = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Av_Rating);
                }
            }
        }

        public string Name
        {
            get { return this.Entity?.Name; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }

        public string CntId
        {
            get { return this.Entity?.CntId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntId, value))
                    {
                        this.Entity.CntId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CntId);
                }
            }
        }

        public string Town
        {
            get { return this.Entity?.Town; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Town, value))
                    {
                        this.Entity.Town = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Town);
                }
            }
        }

        /// <summary>
        /// Held on the wrapper only and never written to the entity.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => this.IsDeleted, ref _isDeleted, value); }
        }

        /// <summary>
        /// Maps the Av_Rating key to a SupplierRating through EnumsHelper. The result is null when
        /// Av_Rating is null or no member parses.
        /// </summary>
        public SupplierRating? SupplierRatings
        {
            get
            {
                SupplierRating? supplierRating = null;

                if (Entity.Av_Rating != null)
                {
                    if (Enum.TryParse(EnumsHelper.GetEnumItemFromKeyValue(typeof(SupplierRating), Entity.Av_Rating), out SupplierRating value))
                        return value;
                }

                return supplierRating;
            }
        }

        /// <summary>
        /// This is the numeric value of the mapped enum member, or 0 when nothing maps.
        /// </summary>
        public int Rating
        {
            get { return this.SupplierRatings.HasValue ? (int)this.SupplierRatings.Value : 0; }
        }

        public EvraTo.Contracts.Custom.Common.SupplierRatingBreakdown RatingsBreakdown
        {
            get { return _ratingsBreakdown; }
            set { Set(() => this.RatingsBreakdown, ref _ratingsBreakdown, value); }
        }

        /// <summary>
        /// RatingWarningTypeColor is derived from this value. Its notification is raised only when
        /// Set reports an actual change.
        /// </summary>
        public double AverageRating
        {
            get { return _averageRating; }
            set
            {
                if (Set(() => this.AverageRating, ref _averageRating, value))
                    RaisePropertyChanged(() => RatingWarningTypeColor);
            }
        }

        /// <summary>
        /// The bands are 0 to 1 Insufficient, above 1 up to 2.5 Low, and above 2.5 up to 5 Normal.
        /// Example: 2.5 gives Low and 2.6 gives Normal. Negative values, values above 5 and NaN all
        /// fall through to NoCallInMassiveDialog.
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {
                if (this.AverageRating >= 0 && this.AverageRating <= 1)
                    return KPI.Insufficient;
                else if (this.AverageRating > 1 && this.AverageRating <= 2.5)
                    return KPI.Low;
                else if (this.AverageRating > 2.5 && this.AverageRating <= 5)
                    return KPI.Normal;
                else
                    return KPI.NoCallInMassiveDialog;
            }
        }

        public CompanyEntityDetails Company
        {
            get { return _company; }
            set { Set(() => this.Company, ref _company, value); }
        }

        public CompanyEntityDetailsViewModel CompanySDocDetail
        {
            get { return this._companySDocDetail; }
            set { Set(() => CompanySDocDetail, ref _companySDocDetail, value); }
        }

        /// <summary>
        /// Created on first use and then reused, so bindings always see the same command instance.
        /// </summary>
        public RelayCommand GetRatingsBreakdownCommand
        {
            get
            {
                return this._getRatingsBreakdownCommand ?? (this._getRatingsBreakdownCommand = new RelayCommand(this.GetRatingsBreakdown));
            }
        }

        public RelayCommand<string> GetCompanyDetailCommand
        {
            get
            {
                return this._getCompanyDetailCommand ?? (this._getCompanyDetailCommand = new RelayCommand<string>(this.GetCompanyDetail));
            }
        }

        public ComponentSupplierDetailResponseViewModel(ComponentSupplierDetailResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        public ComponentSupplierDetailResponseViewModel(ComponentSupplierDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public ComponentSupplierDetailResponseViewModel(INavigationContext context)
            : this(context, true) { }

        public ComponentSupplierDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentSupplierDetailResponse(), context, true, isStartMarkingDirty, true) { }

        public ComponentSupplierDetailResponseViewModel() { }

        /// <summary>
        /// Loads the breakdown for Cad_AttributeValue and then recomputes AverageRating from it.
        /// The busy count is released in finally even if the request throws.
        /// </summary>
        public async void GetRatingsBreakdown()
        {
            this.AddIsBusy();
            // A default token can never be cancelled. The catch below therefore only sees
            // cancellation raised inside the service call.
            System.Threading.CancellationToken token = new System.Threading.CancellationToken();
            try
            {
                this.RatingsBreakdown = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(this.Entity.Cad_AttributeValue, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // If the request was cancelled, RatingsBreakdown keeps its earlier value, and the
            // average is recomputed from that value.
            if (this.RatingsBreakdown != null)
            {
                // This is a weighted mean over one to four stars, so the result never exceeds 4.
                // Example: one two-star and two three-star give 8 / 3, rounded to 2.7, which is
                // Normal. The totals are doubles, so the division is not integer division.
                double scoretotal = this.RatingsBreakdown.OneStar + (this.RatingsBreakdown.TwoStar * 2) + (this.RatingsBreakdown.ThreeStar * 3) + (this.RatingsBreakdown.FourStar * 4);
                double responsetotal = this.RatingsBreakdown.OneStar  + this.RatingsBreakdown.TwoStar  + this.RatingsBreakdown.ThreeStar  + this.RatingsBreakdown.FourStar;
                // With no responses the average is 0 rather than a division by zero, which gives
                // Insufficient.
                this.AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
            }
        }

        /// <summary>
        /// Blank ids are ignored. The returned task is not awaited, so the load carries on after
        /// this method returns.
        /// </summary>
        private void GetCompanyDetail(string companyId)
        {
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                var task = this.GetCompanyDetailId(companyId);
            }
        }

        /// <summary>
        /// Loads only once. When CompanySDocDetail already exists the call does nothing, even for a
        /// different companyId.
        /// </summary>
        private async Task GetCompanyDetailId(string companyId)
        {
            if (this.CompanySDocDetail == null)
            {
                // Cleared before the request so the previous company is not shown while loading.
                this.Company = null;
                this.AddIsBusy();
                // Replaces the wrapper's current cancellation token before the new request starts.
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();
                try
                {
                    this.Company = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // When the service returns null or the call is cancelled, an empty details view
                // model is still assigned. Later calls then do nothing.
                if (this.Company != null)
                {
                    this.CompanySDocDetail = new CompanyEntityDetailsViewModel(this.Company, this.NavigationContext);
                }
                else
                {
                    this.CompanySDocDetail = new CompanyEntityDetailsViewModel(this.NavigationContext);
                }
            }
        }
    }
}
