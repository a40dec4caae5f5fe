using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Main;
using EvraTo.Framework.Common.Model.Common;
using System.Linq;
using EvraTo.DataServices.Shared.DataContract.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Popups;
using EvraTo.Framework.Common.Model.DTO.Common;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Comparers;
using EvraTo.Framework.Common.Model.DTO.SOA;
using EvraTo.Framework.Common.Controls.Common;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	/// <summary>
	/// Wraps a supplier account. RatingsBreakdown and AverageRating are held on this view model,
	/// not on the entity, so changing them never marks the record dirty.
	/// </summary>
	public class VesselProductAccountDetailsViewModel : BaseEntityWrapper<VesselProductAccountDetails>
	{
		private SupplierRatingBreakdown _ratingsBreakdown;
		public SupplierRatingBreakdown RatingsBreakdown
		{
			get
			{
				return _ratingsBreakdown;
			}
			set
			{
				Set(() => RatingsBreakdown, ref _ratingsBreakdown, value);
			}
		}

		private double _averageRating;
		public double AverageRating
		{
			get
			{
				return _averageRating;
			}
			set
			{
				// Set returns true only on a real change, so the colour notification fires only
				// then.
				if(Set(() => AverageRating, ref _averageRating, value))
				{
					RaisePropertyChanged(() => RatingWarningTypeColor);
				}
			}
		}
		public string AccId
		{
			get { return Entity != null ? Entity.AccId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.AccId, value))
					{
						Entity.AccId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccId);
				}
			}
		}
		public string CmpId
		{
			get { return Entity != null ? Entity.CmpId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CmpId, value))
					{
						Entity.CmpId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CmpId);
				}
			}
		}
		public string VesId
		{
			get { return Entity != null ? Entity.VesId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesId, value))
					{
						Entity.VesId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}
		public string CurId
		{
			get { return Entity != null ? Entity.CurId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.CurId, value))
					{
						Entity.CurId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CurId);
				}
			}
		}
		public bool RefetchAfterSave
		{
			get { return Entity != null ? Entity.RefetchAfterSave : false; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RefetchAfterSave, value))
					{
						Entity.RefetchAfterSave = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RefetchAfterSave);
				}
			}
		}

		/// <summary>
		/// Returns an empty string rather than null when there is no company.
		/// </summary>
		public string CompanyName { get { return Company != null ? Company.CmpName : ""; } }

		public int Rating
		{
			get
			{
				if (Company == null || Company.AvRating == null)
					return 0;
				// The cast truncates toward zero, so an average of 3.8 shows as 3. A null average
				// gives 0.
				return (int)Company.AvRating;
			}
		}

		public CompanyInfoDetail Company
		{
			get { return Entity != null ? Entity.Company : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Company, value))
					{
						Entity.Company = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Company);
				}
			}
		}

		public bool IsBelvito
		{
			get
			{
				// True when any of the company's service entries carries the supplier company-type
				// key.
				return Company != null && Company.Compservs != null && Company.Compservs.Any() && Company.Compservs.Any(x => x.CmtId == EnumsHelper.GetKeyValue(CompanyTypeEnum.Supplier));
			}
		}

		private GalaSoft.MvvmLight.Command.RelayCommand _getRatingsBreakdownCommand;
		public GalaSoft.MvvmLight.Command.RelayCommand GetRatingsBreakdownCommand
		{
			get
			{
				return _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GetRatingsBreakdown));
			}
		}

		public VesselProductAccountDetailsViewModel(VesselProductAccountDetails entity, INavigationContext context)
							: this(entity, context, true)
		{
		}

		public VesselProductAccountDetailsViewModel(VesselProductAccountDetails entity, INavigationContext context, bool isStartMarkingDirty)
							: base(entity, context, intitializeIsDirty: false, isStartMarkingDirty: isStartMarkingDirty, checkRequired: true)
		{
		}

		public VesselProductAccountDetailsViewModel(INavigationContext context)
							: this(context, true)
		{
		}

		public VesselProductAccountDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
							: base(new VesselProductAccountDetails(), context, integrateEntityCompositions: true, isStartMarkingDirty: isStartMarkingDirty, checkRequired: true)
		{
		}

		public VesselProductAccountDetailsViewModel()
		{
		}

		/// <summary>
		/// Bands: 0 to 1 is red, above 1 up to 2.5 is orange, above 2.5 up to 5 is green. Negative
		/// values, values above 5 and NaN all fall through to blue.
		/// </summary>
		private KPI RatingWarningTypeColor
		{
			get
			{
				if (AverageRating >= 0 && AverageRating <= 1)
				{
					return KPI.Red;
				}
				else if (AverageRating > 1 && AverageRating <= 2.5)
				{
					return KPI.Orange;
				}
				else if (AverageRating > 2.5 && AverageRating <= 5)
				{
					return KPI.Green;
				}
				else
				{
					return KPI.Blue;
				}
			}
		}

		/// <summary>
		/// Busy is cleared in finally, so it is released even when the call throws. A cancellation
		/// is swallowed and leaves any previous breakdown in place, and the average is then
		/// recomputed from it.
		/// </summary>
		private async void GetRatingsBreakdown()
		{
			AddIsBusy();

			var token = new CancellationToken();

			try
			{
				// ConfigureAwait(true) resumes on the calling context, so the property setters
				// raise their notifications there.
				RatingsBreakdown = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(CmpId, token).ConfigureAwait(true);

			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (RatingsBreakdown != null)
			{
				// Example: 3 two-star and 1 four-star gives a score of 6 + 4 = 10 over 4
				// responses, so 2.5, which is orange.
				double scoretotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar * 2 + RatingsBreakdown.ThreeStar * 3 + RatingsBreakdown.FourStar * 4;
				double responsetotal = RatingsBreakdown.OneStar + RatingsBreakdown.TwoStar + RatingsBreakdown.ThreeStar + RatingsBreakdown.FourStar;
				// With zero responses the average is set to 0, which is red, instead of dividing 0
				// by 0. That division would give NaN, which maps to blue.
				AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
			}
		}

		/// <summary>
		/// Setting the breakdown to null raises a change. A later read of
		/// GetRatingsBreakdownCommand builds a new command.
		/// </summary>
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
			base.Cleanup();
		}
	}
}
