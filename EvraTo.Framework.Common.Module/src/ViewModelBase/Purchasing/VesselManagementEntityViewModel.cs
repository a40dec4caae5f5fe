namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	using System;
	using GalaSoft.MvvmLight;
	using EvraTo.Framework.Common.Model.Finance;
	using EvraTo.Framework.Common.Services;
	using EvraTo.Framework.Common.ViewModel;

	/// <summary>
	/// Wraps VesselManagementDetailsResponse. Unlike the other purchasing wrappers, it has no
	/// parameterless constructor, so a navigation context is always required.
	/// </summary>
	public class VesselManagementEntityViewModel : BaseEntityWrapper<VesselManagementDetailsResponse>
	{
		#region Properties

		/// <summary>
		/// ViewModel wrapper property for VesselManagementDetailsResponse.VesselName  
		///</summary>
		public System.String VesselName
		{
			get { return this.Entity == null ? null : this.Entity.VesselName; }
			set
			{
				if (this.Entity != null)
				{
					if (!Equals(this.Entity.VesselName, value))
					{
						this.Entity.VesselName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VesselName);
				}
			}
		}

		/// <summary>
		/// ViewModel wrapper property for VesselManagementDetailsResponse.ManagementType  
		///</summary>
		public System.String ManagementType
		{
			get { return this.Entity == null ? null : this.Entity.ManagementType; }
			set
			{
				if (this.Entity != null)
				{
					if (!Equals(this.Entity.ManagementType, value))
					{
						this.Entity.ManagementType = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ManagementType);
				}
			}
		}

		/// <summary>
		/// ViewModel wrapper property for VesselManagementDetailsResponse.StartDate  
		///</summary>
		public Nullable<System.DateTime> StartDate
		{
			// The result is null both when no entity is wrapped and when the entity has no start
			// date.
			get { return this.Entity == null ? default(Nullable<System.DateTime>) : this.Entity.StartDate; }
			set
			{
				if (this.Entity != null)
				{
					// Two nulls compare equal, so clearing an already empty date neither marks the
					// record dirty nor skips the notification below.
					if (!Equals(this.Entity.StartDate, value))
					{
						this.Entity.StartDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => StartDate);
				}
			}
		}

		/// <summary>
		/// ViewModel wrapper property for VesselManagementDetailsResponse.EndDate  
		///</summary>
		public Nullable<System.DateTime> EndDate
		{
			// The result is null both when no entity is wrapped and when the entity holds no end
			// date.
			get { return this.Entity == null ? default(Nullable<System.DateTime>) : this.Entity.EndDate; }
			set
			{
				if (this.Entity != null)
				{
					// Dates compare by value, so setting the same date again does not mark the
					// record dirty.
					if (!Equals(this.Entity.EndDate, value))
					{
						this.Entity.EndDate = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => EndDate);
				}
			}
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance for the <see cref="VesselManagementEntityViewModel"/> class.
		/// </summary>
		/// <param name="entity">Underlying model.</param>
		/// <param name="context">Data context for the model.</param>
		public VesselManagementEntityViewModel(VesselManagementDetailsResponse entity, INavigationContext context) : this(entity, context, true) { }

		/// <summary>
		/// Initializes a new instance for the <see cref="VesselManagementEntityViewModel"/> class.
		/// </summary>
		/// <param name="entity">Underlying model.</param>
		/// <param name="context">Data context for the model.</param>
		/// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
		public VesselManagementEntityViewModel(VesselManagementDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
		{

		}
		/// <summary>
		/// Initializes a new instance for the <see cref="VesselManagementEntityViewModel"/> class.
		/// </summary>
		/// <param name="context">Data context for the model.</param>
		public VesselManagementEntityViewModel(INavigationContext context) : this(context, true) { }

		/// <summary>
		/// Initializes a new instance for the <see cref="VesselManagementEntityViewModel"/> class.
		/// </summary>
		/// <param name="context">Data context for the model.</param>
		/// <param name="isStartMarkingDirty">isStartMarkingDirty</param>
		public VesselManagementEntityViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselManagementDetailsResponse(), context, true, isStartMarkingDirty)
		{

		}
		#endregion
	}
}
