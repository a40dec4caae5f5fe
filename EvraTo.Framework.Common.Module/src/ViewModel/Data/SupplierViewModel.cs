/*
 * Presents a company record as a supplier choice, adding preference and selection flags, an
 * assessment-based rating and a star-rating breakdown with a colour category. The constructor
 * fixes the selection flag, works out the Belvito flag from the company's service entries and,
 * when asked, starts loading the assessment in the background. The breakdown is loaded on demand
 * through GetRatingsBreakdownCommand, which writes the breakdown and a rounded average onto the
 * supplier passed in. Changing AverageRating re-raises the colour category, and Cleanup releases
 * the breakdown, command and assessment.
 */
using System;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
using GalaSoft.MvvmLight.Command;
using SupplierAssessmentViewModel = EvraTo.Framework.Common.Module.ViewModel.Purchasing.SupplierAssessmentViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Wraps a company as a supplier, carrying its assessment, star-rating breakdown and a flag for
    /// the Belvito company type.
    /// </summary>
    public class SupplierViewModel : BaseWrapper<CompanyInfoDetail>
    {
        private SupplierAssessmentViewModel _supplierAssessment;
        /// <summary>
        /// Fixed at construction; the matching property has no setter.
        /// </summary>
        private readonly bool _isSelectedSupplier;
        private bool _isPrefered;
        private bool _isBelvito;
        private SupplierRatingBreakdown _ratingsBreakdown;
        private double _averageRating;
        /// <summary>
        /// Gets or sets the supplier assessment.
        /// </summary>
        /// <value>
        /// The supplier assessment.
        /// </value>
        public SupplierAssessmentViewModel SupplierAssessment
        {
            get { return _supplierAssessment; }
            set
            {
                // Set returns true only when the value changes, so Rating and CompanyName are
                // re-announced only then.
                if (Set(() => SupplierAssessment, ref _supplierAssessment, value))
                {
                    RaisePropertyChanged(() => Rating);
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public string ProcurementType => Entity.ProcurementType;

        public bool IsSelectedSupplier => _isSelectedSupplier;

        public bool IsPrefered
        {
            get => _isPrefered;
            set => Set(() => IsPrefered, ref _isPrefered, value);
        }
        public bool IsBelvito
        {
            get => _isBelvito;
            set => Set(() => IsBelvito, ref _isBelvito, value);
        }

        /// <summary>
        /// Without an assessment the rating reads as 0.
        /// </summary>
        public int Rating => SupplierAssessment != null ? SupplierAssessment.Rating : 0;
        /// <summary>
        /// Gives an empty string instead of null when there is no entity or no name.
        /// </summary>
        public string CompanyName => Entity?.CmpName != null ? Entity.CmpName : "";

        public SupplierRatingBreakdown RatingsBreakdown
        {
            get => _ratingsBreakdown;
            set => Set(() => RatingsBreakdown, ref _ratingsBreakdown, value);
        }

        public double AverageRating
        {
            get => _averageRating;
            set
            {
                // The colour category is derived from AverageRating, so it is re-announced
                // whenever the average changes.
                if (Set(() => AverageRating, ref _averageRating, value))
                    RaisePropertyChanged(() => RatingWarningTypeColor);
            }
        }
        /// <summary>
        /// Bands: 0 to 1 is Error, above 1 up to 2.5 is Warning, above 2.5 up to 5 is Standard, and
        /// anything else, such as a negative value or one above 5, is New. For example 2.5 gives
        /// Warning and 2.6 gives Standard.
        /// </summary>
        public KPI RatingWarningTypeColor
        {
            get
            {
                if (AverageRating >= 0 && AverageRating <= 1)
                    return KPI.Error;
                if (AverageRating > 1 && AverageRating <= 2.5)
                    return KPI.Warning;
                if (AverageRating > 2.5 && AverageRating <= 5)
                    return KPI.Standard;
                return KPI.New;
            }
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="SupplierViewModel" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public SupplierViewModel(CompanyInfoDetail entity, INavigationContext context,bool isSelectedSupplier,bool showSupplierAssesment) : base(entity, context)
        {
            _isSelectedSupplier = isSelectedSupplier;
            // True only when one of the company's service entries carries the Belvito type key; a
            // null entity or service list gives false.
            _isBelvito = entity != null && entity.Compservs != null && entity.Compservs.Any() && entity.Compservs.Any(y => y.CmtId == EnumsHelper.GetKeyValue(CompanyTypeEnum.Belvito));
            // GetSupplierAssessment is async void, so the constructor returns before the
            // assessment arrives; the SupplierAssessment setter notifies bindings later.
            if (showSupplierAssesment) { GetSupplierAssessment(); }
        }

        #region Get Supplier Ratings Breakdown
        private RelayCommand<SupplierViewModel> _getRatingsBreakdownCommand;
        /// <summary>
        /// Created on first read and cached until Cleanup clears it.
        /// </summary>
        public RelayCommand<SupplierViewModel> GetRatingsBreakdownCommand => _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new RelayCommand<SupplierViewModel>(GetRatingsBreakdown));
        /// <summary>
        /// Gets the ratings breakdown.
        /// </summary>
        /// <param name="supplier">The supplier.</param>
        public async void GetRatingsBreakdown(SupplierViewModel supplier)
        {
            // Works on the supplier passed as the command parameter, while the busy indicator used
            // is this instance's.
            if (supplier != null)
            {
                AddIsBusy();
                // A default token carries no cancellation request, so nothing here can cancel the
                // fetch.
                CancellationToken token = default(CancellationToken);
                try
                {
                    supplier.RatingsBreakdown = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(supplier.Entity.CmpId, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (supplier.RatingsBreakdown != null)
                {
                    // Weighted average over the one- to four-star counts: OneStar 2, TwoStar 0,
                    // ThreeStar 1 and FourStar 3 give (2 + 0 + 3 + 12) / 6 = 2.83, rounded to 2.8,
                    // which falls in the Standard band. With no responses the average is set to 0
                    // instead of dividing by zero.
                    double scoretotal = (supplier.RatingsBreakdown.OneStar) + (supplier.RatingsBreakdown.TwoStar * 2) + (supplier.RatingsBreakdown.ThreeStar * 3) + (supplier.RatingsBreakdown.FourStar * 4);
                    double responsetotal = (supplier.RatingsBreakdown.OneStar) + (supplier.RatingsBreakdown.TwoStar) + (supplier.RatingsBreakdown.ThreeStar) + (supplier.RatingsBreakdown.FourStar);
                    supplier.AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
                }
            }
        }
        #endregion
       

        private async void GetSupplierAssessment()
        {
            AddIsBusy(); 
            // The previous token is released and a fresh one created before any fetch, and that
            // fresh token is passed to the service call.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CmpId))
            {
                // A rating already on the company record is used directly, building an assessment
                // from it without a service call.
                if (Entity.AvRating != null)
                {
                    SupplierAssessment = new SupplierAssessmentViewModel(new SupplierAssessmentDetails { AvRating = Entity?.AvRating != null ? Entity.AvRating.Value : 0 }, NavigationContext);
                }
                else
                {
                    SupplierAssessmentDetails supplierAssessment = null;
                    try
                    {
                        supplierAssessment = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierAssessmentDetail(Entity.CmpId, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        // do nothing
                    }

                    // If the call was cancelled or returned nothing, the existing assessment is
                    // kept.
                    if (supplierAssessment != null)
                    {
                        SupplierAssessment = new SupplierAssessmentViewModel(supplierAssessment, NavigationContext);
                    }
                }
                // Raised whether or not either branch assigned a new value.
                RaisePropertyChanged(() => SupplierAssessment);
            }
            // Also reached when the entity or its id is missing, balancing the AddIsBusy at the
            // top.
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            if (RatingsBreakdown != null)
            {
                RatingsBreakdown = null;
            }


            if (_getRatingsBreakdownCommand != null)
            {
                _getRatingsBreakdownCommand = null;
            }


            // The assessment is cleaned up before the reference is dropped; assigning null goes
            // through the setter and raises its notifications.
            if (SupplierAssessment != null)
            {
                SupplierAssessment.Cleanup();
                SupplierAssessment = null;
            }
            base.Cleanup();
        }
    }
}
