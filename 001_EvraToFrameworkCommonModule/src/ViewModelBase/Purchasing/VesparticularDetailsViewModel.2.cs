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
using EvraTo.DataServices.Shared.DataContract.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Popups;
using EvraTo.Framework.Common.Model.DTO.Common;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Comparers;
using EvraTo.Framework.Common.Model.DTO.SOA;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	/// <summary>
	/// Wraps a vessel equipment item. MakerDetail and IsMarketPlace are held on this view model,
	/// not on the entity, so setting them never marks the record dirty.
	/// </summary>
	public class VesparticularDetailsViewModel : BaseEntityWrapper<VesparticularDetails>
	{
		public string PtrName
		{
			get { return Entity != null ? Entity.PtrName : null; }
			set
			{
				if (Entity != null)
				{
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
		public DateTime? PtrWarrantyEndDate
		{
			get { return Entity == null ? (DateTime?)null : Entity.PtrWarrantyEndDate; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.PtrWarrantyEndDate, value))
					{
						Entity.PtrWarrantyEndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PtrWarrantyEndDate);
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

		public bool HasNotes
		{
			// Whitespace-only details count as no notes.
			get { return Entity != null && !string.IsNullOrWhiteSpace(Entity.PtrDetails); }
		}

		public string ComponentType
		{
			get
			{
				// A blank or whitespace-only type is returned as null.
				return Entity != null && !string.IsNullOrWhiteSpace(Entity.PptType) ? Entity.PptType : null;
			}
		}

		public string EquipmentCategory
		{
			get
			{
				return Entity != null && Entity.MlaName != null ? Entity.MlaName : null;
			}
		}

		private PpmMakerDetails _makerDetail;
		public PpmMakerDetails MakerDetail
		{
			get
			{
				return _makerDetail;
			}
			set
			{
				Set(() => MakerDetail, ref _makerDetail, value);
			}
		}

		private bool _isMarketPlace;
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

		private GalaSoft.MvvmLight.Command.RelayCommand<string> _getMakerDetailCommand;
		public GalaSoft.MvvmLight.Command.RelayCommand<string> GetMakerDetailCommand
		{
			get
			{
				return _getMakerDetailCommand ?? (_getMakerDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand<string>(GetMakerDetail));
			}
		}

		private void GetMakerDetail(string makerId)
		{
			// A null or blank maker id is ignored and leaves the current MakerDetail as it is.
			if (!string.IsNullOrWhiteSpace(makerId))
			{
				// The returned task is not awaited, so the command returns before the lookup
				// finishes. Busy is cleared inside that task.
				GetMakerDetailById(makerId);
			}

		}

		private async Task GetMakerDetailById(string makerId)
		{
			AddIsBusy();

			try
			{
				// The current token is released before a new one is made, so each lookup runs with
				// its own token.
				ReleaseCurrentCancelationToken();
				CancellationToken cancelToken = CreateCurrentCancelationToken();

				// If the lookup is cancelled, MakerDetail keeps its previous value.
				this.MakerDetail = await VMService.DataService.PurchasingDataserviceAPI.GetMakerDetailById(makerId, cancelToken);
			}
			catch (OperationCanceledException)
			{

			}
			RemoveIsBusy();
		}

		private bool CheckIsMarketPlace(VesparticularDetails entity)
		{
			if (entity != null)
			{
				// Only the first mapping is examined. A first mapping with an empty VpmId gives
				// false even when later mappings have one. No mappings, or a null list, also give
				// false.
				if (entity.VesParticularCatalogueMappings != null && entity.VesParticularCatalogueMappings.Any() && entity.VesParticularCatalogueMappings != null)
				{
					var vpmId = entity.VesParticularCatalogueMappings.Select(x => x.VpmId).FirstOrDefault();
					if (!string.IsNullOrEmpty(vpmId))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Only this constructor sets an empty MakerDetail and computes IsMarketPlace. It runs
		/// after the chained constructor has stored the entity. The other constructors leave
		/// MakerDetail null and IsMarketPlace false.
		/// </summary>
		public VesparticularDetailsViewModel(VesparticularDetails entity, INavigationContext context)
							: this(entity, context, true)
		{
			this.MakerDetail = new PpmMakerDetails();
			IsMarketPlace = CheckIsMarketPlace(entity);
		}

		public VesparticularDetailsViewModel(VesparticularDetails entity, INavigationContext context, bool isStartMarkingDirty)
							: base(entity, context, intitializeIsDirty: false, isStartMarkingDirty: isStartMarkingDirty, checkRequired: true)
		{			
		}

		public VesparticularDetailsViewModel(INavigationContext context)
							: this(context, true)
		{
		}

		public VesparticularDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
							: base(new VesparticularDetails(), context, integrateEntityCompositions: true, isStartMarkingDirty: isStartMarkingDirty, checkRequired: true)
		{
		}

		public VesparticularDetailsViewModel()
		{
		}

		/// <summary>
		/// Setting MakerDetail to null raises a change. A later read of GetMakerDetailCommand
		/// builds a new command.
		/// </summary>
		public override void Cleanup()
		{
			if (MakerDetail != null)
			{
				MakerDetail = null;
			}
			if (_getMakerDetailCommand != null)
			{
				_getMakerDetailCommand = null;
			}
			base.Cleanup();
		}
	}
}
