using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.IO;
using System.Diagnostics;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// View Model class of the FundReqNOIDocumentDetails entity.
    /// </summary>
    public partial class FundReqNOIDocumentDetailsViewModel : BaseEntityWrapper<FundReqNOIDocumentDetails>
    {
        #region Code Generated Properties
		/// <summary>
		/// Property representing the FrdId entity property
		/// </summary>
		public string FrdId
		{
			// Held on the view model only. Unlike the entity-backed properties below, a change
			// here never reaches the entity and never marks it dirty. Set raises a notification
			// only when the value differs.
			get { return this._frdId; }			
			set 
			{ 
				Set(() => FrdId, ref this._frdId, value);
			}			
		}
		
		
		/// <summary>
		/// Property representing the EttId entity property
		/// </summary>
		public string EttId
		{
			// With no entity the getter yields null and the setter does nothing, not even a change
			// notification.
			get { return this.Entity != null ? this.Entity.EttId : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					// Dirty is marked only on a real change as judged by object.Equals, so a
					// string going from null to empty still counts as a change.
					if (!object.Equals(this.Entity.EttId, value))
					{
						this.Entity.EttId = value;
						this.AddConditionalIsDirty();
					}
					// Raised even when the value is unchanged, so bindings refresh on every
					// assignment.
					this.RaisePropertyChanged(() => EttId);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the CoyId entity property
		/// </summary>
		public string CoyId
		{
			get { return this.Entity != null ? this.Entity.CoyId : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CoyId, value))
					{
						this.Entity.CoyId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CoyId);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the VesselName entity property
		/// </summary>
		public string VesselName
		{
			get { return this.Entity != null ? this.Entity.VesselName : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.VesselName, value))
					{
						this.Entity.VesselName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => VesselName);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the FileName entity property
		/// </summary>
		public string FileName
		{
			get { return this.Entity != null ? this.Entity.FileName : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FileName, value))
					{
						this.Entity.FileName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => FileName);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the CreatedBy entity property
		/// </summary>
		public string CreatedBy
		{
			get { return this.Entity != null ? this.Entity.CreatedBy : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CreatedBy, value))
					{
						this.Entity.CreatedBy = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CreatedBy);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the UpdatedBy entity property
		/// </summary>
		public string UpdatedBy
		{
			get { return this.Entity != null ? this.Entity.UpdatedBy : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.UpdatedBy, value))
					{
						this.Entity.UpdatedBy = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => UpdatedBy);
				}
			}			
		}
		
		
		/// <summary>
		/// Property representing the EtxId entity property
		/// </summary>
		public string EtxId
		{
			get { return this.Entity != null ? this.Entity.EtxId : null; }			
			set 
			{ 
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.EtxId, value))
					{
						this.Entity.EtxId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => EtxId);
				}
			}			
		}

		#endregion
		#region Fields

		#endregion

		#region Properties

		/// <summary>
		/// Property to hold the Date part of UpdatedOn
		/// </summary>
		public DateTime? UpdatedOnDate
		{
			get { return _updatedOnDate; }
			set { Set(() => UpdatedOnDate, ref _updatedOnDate, value); }
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqNOIDocumentDetailsViewModel"/> class.
		/// </summary>
		/// <param name="entity">The Model.</param>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		public FundReqNOIDocumentDetailsViewModel(FundReqNOIDocumentDetails entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqNOIDocumentDetailsViewModel"/> class.
		/// </summary>
		/// <param name="entity">The datamodel.</param>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public FundReqNOIDocumentDetailsViewModel(FundReqNOIDocumentDetails entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			// Runs after the base constructor has attached the entity, so UpdatedOnDate is derived
			// from the entity's stored UpdatedOn.
			OnInitialised();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqNOIDocumentDetailsViewModel"/> class.
		/// </summary>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		public FundReqNOIDocumentDetailsViewModel(INavigationContext context)
			: this(context, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FundReqNOIDocumentDetailsViewModel"/> class.
		/// </summary>
		/// <param name="context">The context to pass default view behaviour, view state.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
		public FundReqNOIDocumentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new FundReqNOIDocumentDetails(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
		{
			OnInitialised();
		}

		/// <summary>
		/// This constructor skips OnInitialised, so UpdatedOnDate stays null.
		/// </summary>
		public FundReqNOIDocumentDetailsViewModel()
		{
		}

		#endregion
		#region Private Handlers
		#endregion
		#region Commands
		#endregion
		#region Private Methods

		#endregion
	}
}
