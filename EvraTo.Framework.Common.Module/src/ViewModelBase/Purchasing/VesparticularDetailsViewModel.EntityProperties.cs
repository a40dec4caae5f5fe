/*
 * Wraps a VesparticularDetails entity for binding. Six string properties pass through to Entity,
 * while MakerDetail and IsMarketPlace are held on the wrapper in its own backing fields. The
 * pass-through setters share one pattern: they ignore the value when Entity is null, mark dirty
 * only on a real change, and then raise a notification. Only the two-argument entity constructor
 * sets MakerDetail to an empty PpmMakerDetails and computes IsMarketPlace through
 * CheckIsMarketPlace; the other constructors do not assign either. GetMakerDetail guards
 * GetMakerDetailById against blank ids.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using System.Linq;
using EvraTo.Framework.Common.Model.Purchasing;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	public partial class VesparticularDetailsViewModel : BaseEntityWrapper<VesparticularDetails>
	{
		public string PtrName
		{
			get { return Entity != null ? Entity.PtrName : null; }
			set
			{
				if (Entity != null)
				{
					// Changing PtrName from "A" to "B" stores "B" and calls AddConditionalIsDirty.
					// Setting "A" over "A" skips the dirty call but still raises the PtrName
					// notification.
					if (!object.Equals(Entity.PtrName, value))
					{
						Entity.PtrName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PtrName);
				}
			}
		}
		public string PtrType
		{
			get { return Entity != null ? Entity.PtrType : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PtrType, value))
					{
						Entity.PtrType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PtrType);
				}
			}
		}
		public string PtrSerNo
		{
			get { return Entity != null ? Entity.PtrSerNo : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PtrSerNo, value))
					{
						Entity.PtrSerNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PtrSerNo);
				}
			}
		}
		public string PtrDetails
		{
			get { return Entity != null ? Entity.PtrDetails : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PtrDetails, value))
					{
						Entity.PtrDetails = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PtrDetails);
				}
			}
		}
		public string PpmmakerCmpName
		{
			get { return Entity != null ? Entity.PpmmakerCmpName : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PpmmakerCmpName, value))
					{
						Entity.PpmmakerCmpName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PpmmakerCmpName);
				}
			}
		}
		public string PtrId
		{
			get { return Entity != null ? Entity.PtrId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PtrId, value))
					{
						Entity.PtrId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PtrId);
				}
			}
		}
		public PpmMakerDetails MakerDetail
		{
			get
			{
				return _makerDetail;
			}
			set
			{
				// This value is kept on the wrapper rather than in VesparticularDetails, so it is
				// not written into the entity and does not call AddConditionalIsDirty.
				Set(() => MakerDetail, ref _makerDetail, value);
			}
		}
		public bool IsMarketPlace
		{
			get
			{
				return _isMarketPlace;
			}
			set
			{
				Set(() => IsMarketPlace, ref _isMarketPlace, value);
			}
		}

		private void GetMakerDetail(string makerId)
		{
			// Null, empty and whitespace-only ids such as "  " return without calling
			// GetMakerDetailById.
			if (!string.IsNullOrWhiteSpace(makerId))
			{
				GetMakerDetailById(makerId);
			}

		}
		public VesparticularDetailsViewModel(VesparticularDetails entity, INavigationContext context)
							: this(entity, context, true)
		{
			// These assignments run after the chained constructor has passed entity to the base,
			// so CheckIsMarketPlace receives the same entity that was passed in here.
			this.MakerDetail = new PpmMakerDetails();
			IsMarketPlace = CheckIsMarketPlace(entity);
		}

		public VesparticularDetailsViewModel(VesparticularDetails entity, INavigationContext context, bool isStartMarkingDirty)
							: base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{			
		}

		public VesparticularDetailsViewModel(INavigationContext context)
							: this(context, true)
		{
		}

		/// <summary>
		/// Wraps a new, empty VesparticularDetails with isNew set to true; MakerDetail and
		/// IsMarketPlace are not assigned on this path.
		/// </summary>
		public VesparticularDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
							: base(new VesparticularDetails(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
		}

		public VesparticularDetailsViewModel()
		{
		}
	}
}
