using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;


namespace EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer
{
	/// <summary>
	/// ViewModel wrapper for 'EPermitVersionHistoryDetail' Entity.
	/// </summary>
	public partial class EPermitVersionHistoryDetailViewModel : BaseEntityWrapper<EPermitVersionHistoryDetail>
    	{
				/// <summary>
		/// Gets or sets the EpmId.
		/// </summary>
		public string EpmId
		{
			// Returns null while no entity is attached, so bound views show an empty field instead
			// of throwing.
			get { return this.Entity?.EpmId; }
			set
			{
				// Without an entity the assignment is dropped silently: nothing is stored, nothing
				// is marked dirty and no change notification is raised.
				if (this.Entity != null)
				{
					// The hook takes the value by reference so it can rewrite it before the
					// comparison. Whatever it leaves in value is what gets compared and stored.
					OnEpmIdChanging(ref value);
					// Writing back the value already held, including null over null, leaves the
					// record unchanged and does not mark it dirty.
					if (!Object.Equals(this.Entity.EpmId, value))
					{
						this.Entity.EpmId = value;
						// This runs before the changed hook, so the hook already sees the record
						// as modified.
						AddConditionalIsDirty();
						OnEpmIdChanged();
					}
			
					// Raised even when the value was unchanged, so a view gets refreshed after the
					// changing hook has replaced what the user typed.
					RaisePropertyChanged<string>(() => this.EpmId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the ParentEpmId.
		/// </summary>
		public string ParentEpmId
		{
			get { return this.Entity?.ParentEpmId; }
			set
			{
				if (this.Entity != null)
				{
					OnParentEpmIdChanging(ref value);
					if (!Object.Equals(this.Entity.ParentEpmId, value))
					{
						this.Entity.ParentEpmId = value;
						AddConditionalIsDirty();
						OnParentEpmIdChanged();
					}
			
					RaisePropertyChanged<string>(() => this.ParentEpmId);
				}
			}
		}

		/// <summary>
		/// Gets or sets the EpmName.
		/// </summary>
		public string EpmName
		{
			get { return this.Entity?.EpmName; }
			set
			{
				if (this.Entity != null)
				{
					OnEpmNameChanging(ref value);
					if (!Object.Equals(this.Entity.EpmName, value))
					{
						this.Entity.EpmName = value;
						AddConditionalIsDirty();
						OnEpmNameChanged();
					}
			
					RaisePropertyChanged<string>(() => this.EpmName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Version.
		/// </summary>
		public string Version
		{
			get { return this.Entity?.Version; }
			set
			{
				if (this.Entity != null)
				{
					OnVersionChanging(ref value);
					if (!Object.Equals(this.Entity.Version, value))
					{
						this.Entity.Version = value;
						AddConditionalIsDirty();
						OnVersionChanged();
					}
			
					RaisePropertyChanged<string>(() => this.Version);
				}
			}
		}

		/// <summary>
		/// Gets or sets the CreatedBy.
		/// </summary>
		public string CreatedBy
		{
			get { return this.Entity?.CreatedBy; }
			set
			{
				if (this.Entity != null)
				{
					OnCreatedByChanging(ref value);
					if (!Object.Equals(this.Entity.CreatedBy, value))
					{
						this.Entity.CreatedBy = value;
						AddConditionalIsDirty();
						OnCreatedByChanged();
					}
			
					RaisePropertyChanged<string>(() => this.CreatedBy);
				}
			}
		}




		/// <summary>
		/// Initializes a new instance of the <see cref="EPermitVersionHistoryDetailViewModel"/> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
        public EPermitVersionHistoryDetailViewModel(EPermitVersionHistoryDetail entity, INavigationContext context) 
            : this(entity, context, true)
        {
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="EPermitVersionHistoryDetailViewModel"/> class.
		/// </summary>
		/// <param name="entity">The entity.</param>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public EPermitVersionHistoryDetailViewModel(EPermitVersionHistoryDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			// The entity passed in is wrapped as given. Only the initialised hook runs here, and
			// the created hook is skipped.
			OnInitialised();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="EPermitVersionHistoryDetailViewModel"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		public EPermitVersionHistoryDetailViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="EPermitVersionHistoryDetailViewModel"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public EPermitVersionHistoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EPermitVersionHistoryDetail(), context, true, isStartMarkingDirty, true)
        {
			// Runs only when a new empty entity is built for this wrapper. The parameterless
			// constructor calls neither hook and attaches no entity, so every setter is ignored
			// until one is set.
			OnCreated();
			OnInitialised();
		}

        
        /// <summary>
        /// Initializes a new instance of the <see cref="EPermitVersionHistoryDetailViewModel"/> class.
        /// </summary>
        public EPermitVersionHistoryDetailViewModel() 
        {
        }


		/// <summary>
		/// Executed when this instance is created.
		/// </summary>
		private void OnCreated() { }
		
		/// <summary>
		/// Called when this instance is initialized.
		/// </summary>
		private void OnInitialised() { }

		/// <summary>
		/// Called when [EpmId changing].
		/// </summary>
		/// <param name="value">The value.</param>
		private void OnEpmIdChanging(ref string value) { }
		
		/// <summary>
		/// Called when [EpmId changed].
		/// </summary>
		private void OnEpmIdChanged() { }
		/// <summary>
		/// Called when [ParentEpmId changing].
		/// </summary>
		/// <param name="value">The value.</param>
		private void OnParentEpmIdChanging(ref string value) { }
		
		/// <summary>
		/// Called when [ParentEpmId changed].
		/// </summary>
		private void OnParentEpmIdChanged() { }
		/// <summary>
		/// Called when [EpmName changing].
		/// </summary>
		/// <param name="value">The value.</param>
		private void OnEpmNameChanging(ref string value) { }
		
		/// <summary>
		/// Called when [EpmName changed].
		/// </summary>
		private void OnEpmNameChanged() { }
		/// <summary>
		/// Called when [Version changing].
		/// </summary>
		/// <param name="value">The value.</param>
		private void OnVersionChanging(ref string value) { }
		
		/// <summary>
		/// Called when [Version changed].
		/// </summary>
		private void OnVersionChanged() { }
		/// <summary>
		/// Called when [CreatedBy changing].
		/// </summary>
		/// <param name="value">The value.</param>
		private void OnCreatedByChanging(ref string value) { }
		
		/// <summary>
		/// Called when [CreatedBy changed].
		/// </summary>
		private void OnCreatedByChanged() { }
		/// <summary>
		/// Called when [CreatedOn changing].
		/// </summary>
		/// <param name="value">The value.</param>
		private void OnCreatedOnChanging(ref DateTime? value) { }
		
		/// <summary>
		/// Called when [CreatedOn changed].
		/// </summary>
		private void OnCreatedOnChanged() { }
    }
}
