/*
 * Wraps an InternalTransferViewDetailsResponse that aggregates a waste discharge detail, an oil
 * record and an internal waste discharge, and gives each its own child view model. Construction
 * runs OnInitialised, which builds the children. Where a sub-entity was missing, it stores the
 * child's Entity back into the parent so both refer to the same object. Validate combines the
 * children's results with the base result, and ExecuteSave sends the whole aggregate to the vessel
 * environmental management service. Cleanup tears the children down before the base.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// InternalTransferViewDetailsResponse ViewModel class.
	/// </summary>
	public partial class InternalTransferViewDetailsResponseViewModel : BaseEntityWrapper<InternalTransferViewDetailsResponse>
	{
				#region View Model Fields Variables
		/// <summary>
		/// Backs WasteDischargeDetailModel; it is set during initialisation and cleared in Cleanup.
		/// </summary>
		private WasteDischargeDetailViewModel _wasteDischargeModel;
		
		private OilRecordViewModel _oilRecordModel;

		private InternalWasteDischargeViewModel _internalWasteDischargeModel;
		#endregion
		#region Methods and Operators

		/// <summary>
		/// Each child's Validate runs before the accumulated flag is consulted, so every non-null
		/// child still reports after an earlier one fails. A null child, as after Cleanup, makes
		/// the result false. base.Validate() is also evaluated before valid.
		/// </summary>
		public override bool Validate()
		{
			bool valid = true;

						valid =WasteDischargeDetailModel != null && WasteDischargeDetailModel.Validate() && valid;
			
						valid =OilRecordModel != null && OilRecordModel.Validate() && valid;
			
						valid =InternalWasteDischargeModel != null && InternalWasteDischargeModel.Validate() && valid;
			
			return base.Validate() && valid;
		}

		/// <summary>
		/// Sends the full aggregate, with all three sub-entities, in one call and returns the
		/// service's response unchanged. The true argument is passed as it stands.
		/// </summary>
		protected override async Task<UpdateResponse<InternalTransferViewDetailsResponse>> ExecuteSave(InternalTransferViewDetailsResponse entity, System.Threading.CancellationToken token)
		{
			var response = await VMService.DataService.VesselEnvManService.SaveInternalTransferTemplateDetails(entity, true, token);
			return response;
		}

		/// <summary>
		/// Reads the discharge type from the wrapped Entity, not from the entity argument. When
		/// DischargeType has a value, the text is its EnumsHelper description followed by " created
		/// successfully"; otherwise the message is empty.
		/// </summary>
		protected override string GetSuccessCreateMessage(InternalTransferViewDetailsResponse entity)
		{
			var successMessage = string.Empty;
			if(Entity != null && Entity.WasteDischargeDetail != null && Entity.WasteDischargeDetail.DischargeType.HasValue)
			{
				successMessage = string.Format("{0} created successfully", EnumsHelper.GetDescription(Entity.WasteDischargeDetail.DischargeType.Value));				
			}

			return successMessage;
		}

		/// <summary>
		/// Uses the same lookup as the create message but ends in " updated successfully". With no
		/// discharge type it returns an empty string.
		/// </summary>
		protected override string GetSuccessSaveMessage(InternalTransferViewDetailsResponse entity)
		{
			var successMessage = string.Empty;
			if(Entity != null && Entity.WasteDischargeDetail != null && Entity.WasteDischargeDetail.DischargeType.HasValue)
			{
				successMessage = string.Format("{0} updated successfully", EnumsHelper.GetDescription(Entity.WasteDischargeDetail.DischargeType.Value));
			}

			return successMessage;
		}

		#endregion

				#region Initalise
		private void OnInitialised()
		{
			InitialiseData();
		}

		/// <summary>
		/// The children must exist before the write-back below, because it copies their Entity. The
		/// waste discharge child gets an extra trailing true argument that the other two do not.
		/// </summary>
		private void InitialiseData()
		{
			WasteDischargeDetailModel = WasteDischargeDetail == null ? new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty,true)  : new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty,true);
			OilRecordModel = OilRecord == null ? new OilRecordViewModel( NavigationContext, IsMarkDirty)  : new OilRecordViewModel(OilRecord, NavigationContext, IsMarkDirty);
			InternalWasteDischargeModel = InternalWasteDischarge == null ? new InternalWasteDischargeViewModel( NavigationContext, IsMarkDirty)  : new InternalWasteDischargeViewModel(InternalWasteDischarge, NavigationContext, IsMarkDirty);


						// When a sub-entity was null, the child's Entity is assigned through the
						// property setter. Because the value changes from null, this calls
						// AddConditionalIsDirty. Existing sub-entities are left as they were.
						if (WasteDischargeDetail == null && WasteDischargeDetailModel != null)
			{
				WasteDischargeDetail = WasteDischargeDetailModel.Entity;
			}

						if (OilRecord == null && OilRecordModel != null)
			{
				OilRecord = OilRecordModel.Entity;
			}

						if (InternalWasteDischarge == null && InternalWasteDischargeModel != null)
			{
				InternalWasteDischarge = InternalWasteDischargeModel.Entity;
			}
		}
		#endregion

		#region Properties


		public WasteDischargeDetail WasteDischargeDetail
		{
			get { return Entity == null ? null : Entity.WasteDischargeDetail; }

			set
			{
				if (Entity != null)
				{
                                        if (!Equals(Entity.WasteDischargeDetail, value))
                    {
						Entity.WasteDischargeDetail = value;
                    	AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteDischargeDetail);
				}
			}
		}

		public OilRecord OilRecord
		{
			get { return Entity == null ? null : Entity.OilRecord; }

			set
			{
				if (Entity != null)
				{
                                        if (!Equals(Entity.OilRecord, value))
                    {
						Entity.OilRecord = value;
                    	AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilRecord);
				}
			}
		}

		public InternalWasteDischarge InternalWasteDischarge
		{
			get { return Entity == null ? null : Entity.InternalWasteDischarge; }

			set
			{
				if (Entity != null)
				{
                                        if (!Equals(Entity.InternalWasteDischarge, value))
                    {
						Entity.InternalWasteDischarge = value;
                    	AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InternalWasteDischarge);
				}
			}
		}

		#endregion
		#region Navigation Methods
		/// <summary>
		/// Each child is cleaned up and then set to null through its property, which raises
		/// PropertyChanged, before base.Cleanup runs. After this, Validate returns false.
		/// </summary>
		public override void Cleanup()
		{
						if (WasteDischargeDetailModel != null)
			{
                     WasteDischargeDetailModel.Cleanup();
					WasteDischargeDetailModel = null;
			}

						if (OilRecordModel != null)
			{
                     OilRecordModel.Cleanup();
					OilRecordModel = null;
			}

						if (InternalWasteDischargeModel != null)
			{
                     InternalWasteDischargeModel.Cleanup();
					InternalWasteDischargeModel = null;
			}

			base.Cleanup();
		}
		#endregion

        /// <summary>
        /// The setter stores without an equality check, so assigning the same child again still
        /// raises PropertyChanged. It does not touch the parent's OilRecord.
        /// </summary>
        public OilRecordViewModel OilRecordModel
        {
            get { return _oilRecordModel; }
            set
            {
                _oilRecordModel = value;
                RaisePropertyChanged(() => OilRecordModel);
            }
        }

        public InternalWasteDischargeViewModel InternalWasteDischargeModel
        {
            get { return _internalWasteDischargeModel; }
            set
            {
                _internalWasteDischargeModel = value;
                RaisePropertyChanged(() => InternalWasteDischargeModel);
            }
        }

		public WasteDischargeDetailViewModel WasteDischargeDetailModel
		{
			get { return _wasteDischargeModel; }
			set
			{
				_wasteDischargeModel = value;
				RaisePropertyChanged(() => WasteDischargeDetailModel);
			}
		}


	    /// <summary>
	    /// Creates a new InternalTransferViewDetailsResponse; OnInitialised then builds the child
	    /// view models and fills the sub-entities from them.
	    /// </summary>
	    public InternalTransferViewDetailsResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
	        : base(new InternalTransferViewDetailsResponse(), context, true, isStartMarkingDirty, true)
	    {
	        OnInitialised();
	    }

	    /// <summary>
	    /// Wraps a supplied aggregate. OnInitialised fills any of its null sub-entities from the
	    /// newly built children.
	    /// </summary>
	    public InternalTransferViewDetailsResponseViewModel(InternalTransferViewDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
	        : base(entity, context, isNew)
	    {
	        OnInitialised();
	    }
	}
}
