#region using...
    using GalaSoft.MvvmLight;
    using System;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
#endregion
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	/// <summary>
	/// ViewModelBase for VesLeavingMgmtOpenContractDetailsResponse
	/// </summary>
	public partial class VesLeavingMgmtOpenContractDetailsResponseViewModel : BaseEntityWrapper<VesLeavingMgmtOpenContractDetailsResponse>
	{
		#region Properties
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.Product  
		///</summary>
		public System.String Product
		{
			// The getter returns null when no entity is wrapped, and the setter is then a no-op.
			// The record is marked dirty only on a real change, but the notification is raised on
			// every set.
			get { return this.Entity == null ? null : this.Entity.Product; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.Product, value))
					{	
						this.Entity.Product = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => Product);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.ContractNumber  
		///</summary>
		public System.String ContractNumber
		{
			get { return this.Entity == null ? null : this.Entity.ContractNumber; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.ContractNumber, value))
					{	
						this.Entity.ContractNumber = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => ContractNumber);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.ContractLength  
		///</summary>
		public System.Int32 ContractLength
		{
			// Returns 0 when no entity is wrapped.
			get { return this.Entity == null ? 0 : this.Entity.ContractLength; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.ContractLength, value))
					{	
						this.Entity.ContractLength = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => ContractLength);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.SupplierName  
		///</summary>
		public System.String SupplierName
		{
			get { return this.Entity == null ? null : this.Entity.SupplierName; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.SupplierName, value))
					{	
						this.Entity.SupplierName = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => SupplierName);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.AccountCode  
		///</summary>
		public System.String AccountCode
		{
			get { return this.Entity == null ? null : this.Entity.AccountCode; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.AccountCode, value))
					{	
						this.Entity.AccountCode = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => AccountCode);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.Currency  
		///</summary>
		public System.String Currency
		{
			get { return this.Entity == null ? null : this.Entity.Currency; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.Currency, value))
					{	
						this.Entity.Currency = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => Currency);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.VCS_ID  
		///</summary>
		public System.String VCS_ID
		{
			get { return this.Entity == null ? null : this.Entity.VCS_ID; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.VCS_ID, value))
					{	
						this.Entity.VCS_ID = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => VCS_ID);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.COY_ID  
		///</summary>
		public System.String COY_ID
		{
			get { return this.Entity == null ? null : this.Entity.COY_ID; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.COY_ID, value))
					{	
						this.Entity.COY_ID = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => COY_ID);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.OrderNo  
		///</summary>
		public System.String OrderNo
		{
			get { return this.Entity == null ? null : this.Entity.OrderNo; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.OrderNo, value))
					{	
						this.Entity.OrderNo = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => OrderNo);	
				}
			}
		}
				
		/// <summary>
		/// ViewModel wrapper property for VesLeavingMgmtOpenContractDetailsResponse.Acc_Desc  
		///</summary>
		public System.String Acc_Desc
		{
			get { return this.Entity == null ? null : this.Entity.Acc_Desc; }
			set 
			{
				if (this.Entity != null)
				{	
					if (!Equals(this.Entity.Acc_Desc, value))
					{	
						this.Entity.Acc_Desc = value;
						AddConditionalIsDirty();	
					}

					RaisePropertyChanged(() => Acc_Desc);	
				}
			}
		}

	#endregion
	
		#region Constructor
            /// <summary>
            /// Initializes a new instance for the <see cref="VesLeavingMgmtOpenContractDetailsResponseViewModel"/> class.
            /// </summary>
            /// <param name="entity">Underlying model.</param>
            /// <param name="context">Data context for the model.</param>
            public VesLeavingMgmtOpenContractDetailsResponseViewModel(VesLeavingMgmtOpenContractDetailsResponse entity, INavigationContext context) : this(entity, context, true){ }

            /// <summary>
            /// Initializes a new instance for the <see cref="VesLeavingMgmtOpenContractDetailsResponseViewModel"/> class.
            /// </summary>
            /// <param name="entity">Underlying model.</param>
            /// <param name="context">Data context for the model.</param>
            /// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
            public VesLeavingMgmtOpenContractDetailsResponseViewModel(VesLeavingMgmtOpenContractDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
            {
				
            }
            /// <summary>
            /// Initializes a new instance for the <see cref="VesLeavingMgmtOpenContractDetailsResponseViewModel"/> class.
            /// </summary>
            /// <param name="context">Data context for the model.</param>
            public VesLeavingMgmtOpenContractDetailsResponseViewModel(INavigationContext context) : this(context, true){ }

            /// <summary>
            /// Initializes a new instance for the <see cref="VesLeavingMgmtOpenContractDetailsResponseViewModel"/> class.
            /// </summary>
            /// <param name="context">Data context for the model.</param>
            /// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
            public VesLeavingMgmtOpenContractDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesLeavingMgmtOpenContractDetailsResponse(), context, true, isStartMarkingDirty)
            {
				
            }
            /// <summary>
            /// This constructor wraps no entity, so every getter returns its default and every
            /// setter is a no-op.
            /// </summary>
            public VesLeavingMgmtOpenContractDetailsResponseViewModel() : base() {}
	#endregion
	}
}
