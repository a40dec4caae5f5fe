/*
 * Wraps a component supplier record for the UI. It turns the stored average-rating key into a
 * SupplierRating and a number, and loads a star-count breakdown on demand. The breakdown gives a
 * one-decimal average, which selects a KPI colour band. It also loads a company record by id,
 * once, into a CompanyEntityDetailsViewModel. Commands are created on first access and then
 * reused.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// View model for ComponentSupplierDetailResponse
    /// </summary>
    public partial class ComponentSupplierDetailResponseViewModel : BaseEntityWrapper<ComponentSupplierDetailResponse>
    {
        #region MVVM Vars

        private bool _isDeleted;
        private EvraTo.Contracts.Custom.Common.SupplierRatingBreakdown _ratingsBreakdown;
        private double _averageRating;

        /// <summary>
        /// Company is the fetched record. _companySDocDetail is the view model built from it, and
        /// it stays null until the first load finishes.
        /// </summary>
        private CompanyEntityDetails _company;
        private CompanyEntityDetailsViewModel _companySDocDetail;

        private RelayCommand _getRatingsBreakdownCommand;
        private RelayCommand<string> _getCompanyDetailCommand;

        #endregion

        /// <summary>
        /// Gets the Avrage rating property.
        /// </summary>
        public SupplierRating? SupplierRatings
        {
            get
            {
                // Av_Rating holds a key. EnumsHelper maps it to a SupplierRating item name before
                // parsing. A missing key or an unknown one gives null.
                if (this.Entity.Av_Rating != null)
                {
                    if (Enum.TryParse(EnumsHelper.GetEnumItemFromKeyValue(typeof(SupplierRating), this.Entity.Av_Rating), out SupplierRating enu))
                    {
                        return enu;
                    }
                }
                return null;
            }
        }

        /// <summary>
        ///  Gets the Rating property.
        /// </summary>
        public int Rating
        {
            // No rating maps to 0, so bindings always get a number.
            get { return this.SupplierRatings.HasValue ? (int)this.SupplierRatings.Value : 0; }
        }

        /// <summary>
        /// Gets the RatingWarningType property
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {
                // Bands: [0, 1] Critical, (1, 2.5] Warning, (2.5, 5] Good. Anything else, such as
                // a negative value, a value above 5 or NaN, gives NotMonitored. Example: 2.5 is
                // Warning and 2.6 is Good.
                if (this.AverageRating >= 0 && this.AverageRating <= 1)
                {
                    return KPI.Critical;
                }
                else if (this.AverageRating > 1 && this.AverageRating <= 2.5)
                {
                    return KPI.Warning;
                }
                else if (this.AverageRating > 2.5 && this.AverageRating <= 5)
                {
                    return KPI.Good;
                }
                else
                {
                    return KPI.NotMonitored;
                }
            }
        }

        /// <summary>
        /// Gets the GetRatingsBreakdownCommand command
        /// </summary>
        public RelayCommand GetRatingsBreakdownCommand
        {
            // Built once and then returned on every later access, so bindings keep the same
            // instance.
            get { return this._getRatingsBreakdownCommand ?? (this._getRatingsBreakdownCommand = new RelayCommand(this.GetRatingsBreakdown)); }
        }

        /// <summary>
        /// Gets the GetCompanyDetailCommand command
        /// </summary>
        public RelayCommand<string> GetCompanyDetailCommand
        {
            get { return this._getCompanyDetailCommand ?? (this._getCompanyDetailCommand = new RelayCommand<string>(this.GetCompanyDetail)); }
        }

        #region MVVM Methods

        /// <summary>
        /// Method to carry out GetRatingsBreakdownAsync opertaion
        /// </summary>
        public async void GetRatingsBreakdown()
        {
            // start busy
            this.AddIsBusy();
            // This token is created here and never cancelled, so the call can only stop by
            // finishing or by throwing.
            var token = new CancellationToken();
            try
            {
                // The breakdown is keyed by the entity's Cad_AttributeValue. On cancellation the
                // earlier RatingsBreakdown stays as it was.
                this.RatingsBreakdown = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(this.Entity.Cad_AttributeValue, token);
            }
            catch (OperationCanceledException)
            {
                // ignored - cancel
            }
            finally { this.RemoveIsBusy(); }

            if (this.RatingsBreakdown != null)
            {
                // Weighted mean of the one- to four-star counts. Example: 2 one-star and 3
                // four-star votes give 2 + 12 = 14 over 5 = 2.8, which falls in the Good band.
                double scoretotal = this.RatingsBreakdown.OneStar + (this.RatingsBreakdown.TwoStar * 2) + (this.RatingsBreakdown.ThreeStar * 3) + (this.RatingsBreakdown.FourStar * 4);
                double responsetotal = this.RatingsBreakdown.OneStar + this.RatingsBreakdown.TwoStar + this.RatingsBreakdown.ThreeStar + this.RatingsBreakdown.FourStar;
                // With zero responses the average is 0, which falls in the Critical band.
                // Math.Round rounds to one decimal using its default midpoint rule.
                this.AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
            }
        }

        /// <summary>
        /// Method to load company detail
        /// </summary>
        private async Task GetCompanyDetailId(string companyId)
        {
            // Loads only when no detail view model exists yet, so repeated requests reuse the
            // first result.
            if (this.CompanySDocDetail == null)
            {
                if (this.CompanySDocDetail != null)
                {
                    this.CompanySDocDetail.Cleanup();
                    this.CompanySDocDetail = null;
                }

                // Cleared first, so a cancelled or failed fetch leaves Company null instead of
                // keeping an old record.
                this.Company = null;

                // show busy
                this.AddIsBusy();

                // cancel any current upadte operations
                this.ReleaseCurrentCancelationToken();
                // Releasing the shared token before creating a new one cancels any load still
                // running for this view model.
                var cancelToken = this.CreateCurrentCancelationToken();

                try
                {
                    this.Company = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // ignored - cancel
                }
                finally { this.RemoveIsBusy(); }

                // init company view model
                if (this.Company != null)
                {
                    // The detail view model shares this view model's NavigationContext.
                    this.CompanySDocDetail = new CompanyEntityDetailsViewModel(this.Company, this.NavigationContext);
                }
                else
                {
                    // When no company arrives, an empty detail view model is still created, so
                    // views bound to CompanySDocDetail always get an object after the load.
                    this.CompanySDocDetail = new CompanyEntityDetailsViewModel(this.NavigationContext);
                }



            }
        }

        #endregion
    }
}
