#region using...
    using GalaSoft.MvvmLight;
    using System;
    using System.Collections.Generic;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
#endregion
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	/// <summary>
	/// ViewModelBase for VesProcurementSetupForRequisitionResponse
	/// </summary>
	public class VesProcurementSetupForRequisitionResponseViewModel : BaseEntityWrapper<VesProcurementSetupForRequisitionResponse>
	{
		#region Properties
				
		/// <summary>
		/// ViewModel wrapper property for VesProcurementSetupForRequisitionResponse.SparePartPrefId  
		///</summary>
		public System.String SparePartPrefId
		{
			// The getter returns null when no entity is wrapped, and the setter is then a no-op.
			get { return this.Entity == null ? null : this.Entity.SparePartPrefId; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.SparePartPrefId, value))
					{	
						this.Entity.SparePartPrefId = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => SparePartPrefId);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesProcurementSetupForRequisitionResponse.ConsumablePrefId  
		///</summary>
		public System.String ConsumablePrefId
		{
			get { return this.Entity == null ? null : this.Entity.ConsumablePrefId; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.ConsumablePrefId, value))
					{	
						this.Entity.ConsumablePrefId = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => ConsumablePrefId);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesProcurementSetupForRequisitionResponse.DefaultHomePortResponse  
		///</summary>
		public System.Collections.Generic.List<EvraTo.Framework.Common.Model.Purchasing.DefaultHomePortResponse> DefaultHomePortResponse
		{
			// The entity's own list is returned. Adding or removing items goes around the setter,
			// so the record is neither marked dirty nor notified.
			get { return this.Entity == null ? null : this.Entity.DefaultHomePortResponse; }
			set 
			{
				if (this.Entity != null)
				{	
					// A List compares by reference here. Assigning a different list with the same
					// items still counts as a change and marks the record dirty.
					if (!Equals(this.Entity.DefaultHomePortResponse, value))
					{	
						this.Entity.DefaultHomePortResponse = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => DefaultHomePortResponse);	
				}
			}
		}

	#endregion
	
		#region Constructor
            /// <summary>
            /// Initializes a new instance for the <see cref="VesProcurementSetupForRequisitionResponseViewModel"/> class.
            /// </summary>
            /// <param name="entity">Underlying model.</param>
            /// <param name="context">Data context for the model.</param>
            public VesProcurementSetupForRequisitionResponseViewModel(VesProcurementSetupForRequisitionResponse entity, INavigationContext context) : this(entity, context, true){ }

            /// <summary>
            /// Initializes a new instance for the <see cref="VesProcurementSetupForRequisitionResponseViewModel"/> class.
            /// </summary>
            /// <param name="entity">Underlying model.</param>
            /// <param name="context">Data context for the model.</param>
            /// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
            public VesProcurementSetupForRequisitionResponseViewModel(VesProcurementSetupForRequisitionResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
            {
				
            }
            /// <summary>
            /// Initializes a new instance for the <see cref="VesProcurementSetupForRequisitionResponseViewModel"/> class.
            /// </summary>
            /// <param name="context">Data context for the model.</param>
            public VesProcurementSetupForRequisitionResponseViewModel(INavigationContext context) : this(context, true){ }

            /// <summary>
            /// Initializes a new instance for the <see cref="VesProcurementSetupForRequisitionResponseViewModel"/> class.
            /// </summary>
            /// <param name="context">Data context for the model.</param>
            /// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
            public VesProcurementSetupForRequisitionResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesProcurementSetupForRequisitionResponse(), context, true, isStartMarkingDirty)
            {
				
            }
            /// <summary>
            /// This constructor wraps no entity, so every property reads as null and ignores
            /// writes.
            /// </summary>
            public VesProcurementSetupForRequisitionResponseViewModel() : base() {}
	#endregion
	}
}
