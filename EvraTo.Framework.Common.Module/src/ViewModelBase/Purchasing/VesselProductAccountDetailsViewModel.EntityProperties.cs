/*
 * Wraps a supplier account for binding. Entity-backed properties copy each value into the wrapped
 * entity and mark the record dirty only on a real change. The rating values live in fields on this
 * view model, and a changed average also raises a notice for the warning colour. Constructors
 * given an entity wrap it as existing, while the context-only ones build a new empty entity
 * flagged as new.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Common;
using System.Linq;
using EvraTo.Framework.Common.Model.Purchasing;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	/// <summary>
	/// Wraps a supplier account. RatingsBreakdown and AverageRating are held on this view model,
	/// not on the entity, so changing them never marks the record dirty.
	/// </summary>
	public partial class VesselProductAccountDetailsViewModel : BaseEntityWrapper<VesselProductAccountDetails>
	{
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
					// RatingWarningTypeColor is not set here; this notice only makes bindings read
					// it again after the average changes.
					RaisePropertyChanged(() => RatingWarningTypeColor);
				}
			}
		}
		public string AccId
		{
			get { return Entity != null ? Entity.AccId : null; }
			// With no entity the value is dropped and nothing is raised. An equal value skips the
			// dirty mark but still raises the notice. The other entity-backed setters below follow
			// the same steps.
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
			// With no entity this reads as false rather than null, because the property is a plain
			// bool.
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

		public CompanyInfoDetail Company
		{
			get { return Entity != null ? Entity.Company : null; }
			set
			{
				if (Entity != null)
				{
					// The check goes through object.Equals, so whether an equal-looking copy
					// counts as a change depends on how CompanyInfoDetail defines equality.
					if (!object.Equals(Entity.Company, value))
					{
						Entity.Company = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Company);
				}
			}
		}

		/// <summary>
		/// Passes true for isStartMarkingDirty and wraps the given entity as an existing record.
		/// </summary>
		public VesselProductAccountDetailsViewModel(VesselProductAccountDetails entity, INavigationContext context)
							: this(entity, context, true)
		{
		}

		public VesselProductAccountDetailsViewModel(VesselProductAccountDetails entity, INavigationContext context, bool isStartMarkingDirty)
							: base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		public VesselProductAccountDetailsViewModel(INavigationContext context)
							: this(context, true)
		{
		}

		/// <summary>
		/// Builds a fresh empty entity, so isNew is true, and validation runs on each property
		/// change.
		/// </summary>
		public VesselProductAccountDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
							: base(new VesselProductAccountDetails(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		/// <summary>
		/// Passes no entity of its own to the base.
		/// </summary>
		public VesselProductAccountDetailsViewModel()
		{
		}
	}
}
