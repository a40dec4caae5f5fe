#region using...
    using GalaSoft.MvvmLight;
    using System;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
#endregion
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	/// <summary>
	/// ViewModelBase for VesInventoryAllocationResponse
	/// </summary>
	public partial class VesInventoryAllocationResponseViewModel : BaseEntityWrapper<VesInventoryAllocationResponse>
	{
		#region Properties
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.vtiId  
		///</summary>
		public System.String vtiId
		{
			// The getter returns null when no entity is wrapped, and the setter then drops the
			// value silently. Every wrapper property below follows this pattern.
			get { return this.Entity == null ? null : this.Entity.vtiId; }
			set 
			{
				if (this.Entity != null)
				{	
					// The record is marked dirty only on a real change. The change notification
					// below is raised even when the same value is set again, so bindings and
					// validation still refresh.
					if (!Equals(this.Entity.vtiId, value))
					{	
						this.Entity.vtiId = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => vtiId);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.vivId  
		///</summary>
		public System.String vivId
		{
			get { return this.Entity == null ? null : this.Entity.vivId; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.vivId, value))
					{	
						this.Entity.vivId = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => vivId);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.vivName  
		///</summary>
		public System.String vivName
		{
			get { return this.Entity == null ? null : this.Entity.vivName; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.vivName, value))
					{	
						this.Entity.vivName = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => vivName);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.vtiQuantity  
		///</summary>
		public System.Int32 vtiQuantity
		{
			get { return this.Entity == null ? 0 : this.Entity.vtiQuantity; }
			set 
			{
				if (this.Entity != null)
				{	
					// This runs before the equality check, so TotalAllocatedQty is recomputed even
					// when the quantity itself is unchanged. Setting the same quantity again after
					// TotalOtherAllocatedQty has moved updates the total.
					OnvtiQuantityChanging(ref value);
					if (!Equals(this.Entity.vtiQuantity, value))
					{	
						this.Entity.vtiQuantity = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => vtiQuantity);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.vesIdSrc  
		///</summary>
		public System.String vesIdSrc
		{
			get { return this.Entity == null ? null : this.Entity.vesIdSrc; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.vesIdSrc, value))
					{	
						this.Entity.vesIdSrc = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => vesIdSrc);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.coyIdSrc  
		///</summary>
		public System.String coyIdSrc
		{
			get { return this.Entity == null ? null : this.Entity.coyIdSrc; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.coyIdSrc, value))
					{	
						this.Entity.coyIdSrc = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => coyIdSrc);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.welnerenIdSrc  
		///</summary>
		public System.String welnerenIdSrc
		{
			get { return this.Entity == null ? null : this.Entity.welnerenIdSrc; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.welnerenIdSrc, value))
					{	
						this.Entity.welnerenIdSrc = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => welnerenIdSrc);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.vesIdDest  
		///</summary>
		public System.String vesIdDest
		{
			get { return this.Entity == null ? null : this.Entity.vesIdDest; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.vesIdDest, value))
					{	
						this.Entity.vesIdDest = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => vesIdDest);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.coyIdDest  
		///</summary>
		public System.String coyIdDest
		{
			get { return this.Entity == null ? null : this.Entity.coyIdDest; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.coyIdDest, value))
					{	
						this.Entity.coyIdDest = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => coyIdDest);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.welnerenIdDest  
		///</summary>
		public System.String welnerenIdDest
		{
			get { return this.Entity == null ? null : this.Entity.welnerenIdDest; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.welnerenIdDest, value))
					{	
						this.Entity.welnerenIdDest = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => welnerenIdDest);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesInventoryAllocationResponse.vesNameDest  
		///</summary>
		public System.String vesNameDest
		{
			get { return this.Entity == null ? null : this.Entity.vesNameDest; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.vesNameDest, value))
					{	
						this.Entity.vesNameDest = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => vesNameDest);	
				}
			}
		}

		/// <summary>
		/// Marks the viewmodel as deleted, ready for persistence to the backend datasource.
		/// </summary>
		public bool IsDeleted
		{
			get { return _isDeleted; }
			set	
			{
				// Only a change to true marks the record dirty. Setting it back to false leaves
				// the dirty state as it was.
				if (Set(() => IsDeleted, ref _isDeleted, value))
				{
					if (value)
					{
						AddIsDirty();
					}
				}
			}
		}

		/// <summary>
		/// Lookup for the destination vessel.
		/// </summary>
		public VesselLookupControlViewModel VesselLookupControl 
		{
			get { return _vesselLookupControl; }
			set	
			{
					Set(() => VesselLookupControl, ref _vesselLookupControl, value);
			}
		}

		/// <summary>
		/// Quantity allocated by the other allocations.
		/// </summary>
		public int TotalOtherAllocatedQty 
		{
			get { return _totalOtherAllocatedQty; }
			set	
			{
					// Setting this does not recompute TotalAllocatedQty. The total is only
					// refreshed when vtiQuantity is set.
					Set(() => TotalOtherAllocatedQty, ref _totalOtherAllocatedQty, value);
			}
		}

		/// <summary>
		/// Total allocated quantity including this allocation.
		/// </summary>
		public int TotalAllocatedQty 
		{
			get { return _totalAllocatedQty; }
			set	
			{
					Set(() => TotalAllocatedQty, ref _totalAllocatedQty, value);
			}
		}

		/// <summary>
		/// Current stock available for allocation.
		/// </summary>
		public int CurrentStock 
		{
			get { return _currentStock; }
			set	
			{
					// The stock check in CreateValidation reads this value, but setting it does
					// not re-run that check by itself.
					Set(() => CurrentStock, ref _currentStock, value);
			}
		}

	#endregion

		#region Constructor
            /// <summary>
            /// Initializes a new instance for the <see cref="VesInventoryAllocationResponseViewModel"/> class.
            /// </summary>
            /// <param name="entity">Underlying model.</param>
            /// <param name="context">Data context for the model.</param>
            public VesInventoryAllocationResponseViewModel(VesInventoryAllocationResponse entity, INavigationContext context) : this(entity, context, true){ }

            /// <summary>
            /// Initializes a new instance for the <see cref="VesInventoryAllocationResponseViewModel"/> class.
            /// </summary>
            /// <param name="entity">Underlying model.</param>
            /// <param name="context">Data context for the model.</param>
            /// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
            public VesInventoryAllocationResponseViewModel(VesInventoryAllocationResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
            {
				OnInitialised();
            }
            /// <summary>
            /// Initializes a new instance for the <see cref="VesInventoryAllocationResponseViewModel"/> class.
            /// </summary>
            /// <param name="context">Data context for the model.</param>
            public VesInventoryAllocationResponseViewModel(INavigationContext context) : this(context, true){ }

            /// <summary>
            /// Initializes a new instance for the <see cref="VesInventoryAllocationResponseViewModel"/> class.
            /// </summary>
            /// <param name="context">Data context for the model.</param>
            /// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
            public VesInventoryAllocationResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesInventoryAllocationResponse(), context, true, isStartMarkingDirty)
            {
				OnInitialised();
            }
            /// <summary>
            /// This constructor skips OnInitialised, so it has no vessel lookup and no validation
            /// rules.
            /// </summary>
            public VesInventoryAllocationResponseViewModel() : base() {}

	#endregion
	}
}
