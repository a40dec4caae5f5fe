/*
 * Presents a vessel product's supplier company: its name, its stored rating, and whether it offers
 * the master refurbish service. On demand it loads the star-count breakdown for CmpId and reduces
 * it to a one-decimal average that selects a KPI band. Cleanup drops the loaded breakdown and the
 * cached command before the base cleanup runs.
 */
using System;
using System.Linq;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// View model for VesselProductAccountDetails
    /// </summary>
    public partial class VesselProductAccountDetailsViewModel : BaseEntityWrapper<VesselProductAccountDetails>
    {
        #region MVVM Vars

        private EvraTo.Contracts.Custom.Common.SupplierRatingBreakdown _ratingsBreakdown;
        private double _averageRating;
        private RelayCommand _getRatingsBreakdownCommand;

        #endregion

        #region Public Properties

        /// <summary>
        ///  Gets the CompanyName property.
        /// </summary>
        public string CompanyName
        {
            // Returns an empty string rather than null when no company is attached, so text
            // bindings show nothing.
            get { return this.Company != null ? this.Company.CmpName : ""; }
        }

        /// <summary>
        ///  Gets the Rating property.
        /// </summary>
        public int Rating
        {
            // A company without an AvRating value, or no company at all, reads as 0.
            get { return this.Company != null && this.Company.AvRating.HasValue ? this.Company.AvRating.Value : 0; }
        }

        /// <summary>
        ///  Get belvito for supplier tag
        /// </summary>
        public bool IsBelvito
        {
            // True only when at least one company service's CmtId equals the key of
            // CompanyTypeEnum.MasterRefurbishService. A null or empty service list gives false.
            get { return (this.Company != null && this.Company.Compservs != null && this.Company.Compservs.Any() && (this.Company.Compservs.Any(x => x.CmtId == EnumsHelper.GetKeyValue(CompanyTypeEnum.MasterRefurbishService)))); }
        }

        /// <summary>
        /// Gets the GetRatingsBreakdownCommand command
        /// </summary>
        public RelayCommand GetRatingsBreakdownCommand
        {
            // Created lazily and cached until Cleanup clears the field. The next access after
            // Cleanup builds a new command.
            get { return this._getRatingsBreakdownCommand ?? (this._getRatingsBreakdownCommand = new RelayCommand(this.GetRatingsBreakdown)); }
        }

        /// <summary>
        /// Same bands as the supplier view: [0, 1] Critical, (1, 2.5] Warning, (2.5, 5] Good,
        /// otherwise NotMonitored. An average of 0 from an empty breakdown therefore reads as
        /// Critical.
        /// </summary>
        private KPI RatingWarningTypeColor
        {
            get
            {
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

        #endregion

        #region MVVM Methods

        /// <summary>
        /// Method to carry out GetRatingsBreakdownAsync opertaion
        /// </summary>
        private async void GetRatingsBreakdown()
        {
            // start busy
            this.AddIsBusy();
            // A fresh token that nothing cancels, so the request runs until it returns or throws.
            var token = new CancellationToken();
            try
            {
                // Keyed by the company id. On cancellation RatingsBreakdown keeps its previous
                // value, and the average below is computed from that.
                this.RatingsBreakdown = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(this.CmpId, token);
            }
            catch (OperationCanceledException)
            {
                // ignored - cancel
            }
            finally { this.RemoveIsBusy(); }

            if (this.RatingsBreakdown != null)
            {
                // Each count is weighted by its star number. Example: 1 two-star and 1 three-star
                // vote give 5 over 2 = 2.5, which is Warning.
                double scoretotal = this.RatingsBreakdown.OneStar + (this.RatingsBreakdown.TwoStar * 2) + (this.RatingsBreakdown.ThreeStar * 3) + (this.RatingsBreakdown.FourStar * 4);
                double responsetotal = this.RatingsBreakdown.OneStar + this.RatingsBreakdown.TwoStar + this.RatingsBreakdown.ThreeStar + this.RatingsBreakdown.FourStar;
                // The check for a positive total avoids dividing by zero. Zero responses give an
                // average of 0.
                this.AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
            }
        }

        #endregion

        /// <summary>
        /// Clears the loaded data and the command before the base cleanup, so a reused instance
        /// fetches again through a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (this.RatingsBreakdown != null)
            {
                this.RatingsBreakdown = null;
            }

            if (this._getRatingsBreakdownCommand != null)
            {
                this._getRatingsBreakdownCommand = null;
            }

            base.Cleanup();
        }
    }
}
