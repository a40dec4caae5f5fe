/*
 * Wraps a supplier-catalogue entity for binding and adds a supplier rating view on top of it. The
 * pass-through properties read and write the wrapped Entity, and they mark the wrapper dirty only
 * when a value actually changes. GetRatingsBreakdownCommand calls GetRatingsBreakdown, which
 * starts a background fetch of the star counts for the entity's CmpId. The result goes into
 * RatingsBreakdown and is reduced to AverageRating, and RatingWarningTypeColor maps that average
 * to a KPI colour. Cleanup drops the breakdown and the command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CatalogueSupplierDetailViewModel : BaseEntityWrapper<CatalogueSupplierDetail>, IDragData
    {
        /// <summary>
        /// Last breakdown fetched from the purchasing data service; it stays null until a fetch
        /// returns a value.
        /// </summary>
        private SupplierRatingBreakdown _ratingsBreakdown;
        /// <summary>
        /// Starts at 0, which RatingWarningTypeColor maps to Nocolor until a breakdown has been
        /// averaged.
        /// </summary>
        private double _averageRating = 0;
        private RelayCommand _getRatingsBreakdownCommand;
        /// <summary>
        /// With no Entity the getter yields null and the setter does nothing, not even a change
        /// notification. With an Entity, an equal value still raises PropertyChanged but skips
        /// AddConditionalIsDirty.
        /// </summary>
        public string CatId
        {
            get { return this.Entity != null ? this.Entity.CatId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatId, value))
                    {
                        this.Entity.CatId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CatId);
                }
            }
        }
        public string CmpId
        {
            get { return this.Entity != null ? this.Entity.CmpId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpId);
                }
            }
        }
        public string CompanyCmpName
        {
            get { return this.Entity != null ? this.Entity.CompanyCmpName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompanyCmpName, value))
                    {
                        this.Entity.CompanyCmpName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyCmpName);
                }
            }
        }
        public string CompanyCntId
        {
            get { return this.Entity != null ? this.Entity.CompanyCntId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompanyCntId, value))
                    {
                        this.Entity.CompanyCntId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyCntId);
                }
            }
        }
        public string CsId
        {
            get { return this.Entity != null ? this.Entity.CsId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CsId, value))
                    {
                        this.Entity.CsId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CsId);
                }
            }
        }
        /// <summary>
        /// object.Equals on the boxed nullable enum treats two nulls as equal, so clearing an
        /// already empty rating neither dirties the wrapper nor touches the entity.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Common.SupplierRating? SupplierAssessmentAvRating
        {
            get { return this.Entity != null ? this.Entity.SupplierAssessmentAvRating : default(EvraTo.DataServices.Shared.Enumerations.Common.SupplierRating?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierAssessmentAvRating, value))
                    {
                        this.Entity.SupplierAssessmentAvRating = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierAssessmentAvRating);
                }
            }
        }

        /// <summary>
        /// Bands the average: 0 through 1 gives Nocolor, above 1 through 2.5 gives Red, and above
        /// 2.5 through 5 gives Green. Anything outside 0 to 5 falls through to Yellow. For example,
        /// an average of 2.5 is Red and 2.6 is Green.
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {

                if (AverageRating >= 0 && AverageRating <= 1)
                {
                    return KPI.Nocolor;
                }
                else if (AverageRating > 1 && AverageRating <= 2.5)
                {
                    return KPI.Red;
                }
                else if (AverageRating > 2.5 && AverageRating <= 5)
                {
                    return KPI.Green;
                }

                return KPI.Yellow;
            }
        }

        /// <summary>
        /// Unlike CompanyCmpName, which returns null without an Entity, this read-only form returns
        /// an empty string.
        /// </summary>
        public string CompanyName
        {
            get
            {
                return (this.Entity != null) ? this.Entity.CompanyCmpName : "";
            }
        }

        public RelayCommand GetRatingsBreakdownCommand
        {
            get
            {
                // Created on first access and reused afterwards; after Cleanup clears the field,
                // the next access builds a fresh command.
                return _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new RelayCommand(GetRatingsBreakdown));
            }
        }

        public void GetRatingsBreakdown()
        {
            // The fetch needs a non-blank CmpId, so for a wrapper without an entity or company id
            // the command does nothing.
            if (this.Entity != null && !string.IsNullOrWhiteSpace(this.Entity.CmpId))
            {
                // The task is not awaited, so the command returns at once and the rating fields
                // update later, when the fetch completes.
                var t = GetRatingsBreakdownAsync();
            }
        }

        private async Task GetRatingsBreakdownAsync()
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
            // released whether the call succeeds, is cancelled or throws.
            this.AddIsBusy();
            try
            {
                // On cancellation this assignment never happens, so RatingsBreakdown keeps its
                // earlier value and the averaging below runs on that earlier breakdown, if there
                // was one.
                RatingsBreakdown = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(this.Entity.CmpId);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            if (RatingsBreakdown != null)
            {
                // Weighted sum of stars over the OneStar to FourStar counts. For example, OneStar
                // 1, TwoStar 1 and FourStar 1 give 1 + 2 + 4 = 7 over 3 responses, which is 2.33
                // and rounds to 2.3, shown as Red.
                double scoretotal = (RatingsBreakdown.OneStar + (RatingsBreakdown.TwoStar * 2) + (RatingsBreakdown.ThreeStar * 3) + (RatingsBreakdown.FourStar * 4));
                double responsetotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar + RatingsBreakdown.ThreeStar + RatingsBreakdown.FourStar;

                // Zero responses would divide by zero, so the average is set to 0 instead. When
                // the breakdown is null, AverageRating keeps its previous value.
                AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
            }
        }

        public override void Cleanup()
        {
            // Assigns the backing field directly, so no change notification is raised during
            // teardown.
            if (_ratingsBreakdown != null)
            {
                _ratingsBreakdown = null;
            }
            _getRatingsBreakdownCommand = null;
            base.Cleanup();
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
    }
}
