/*
 * Exposes a MocTaskDocumentChecklist as bindable properties, each written straight into the entity
 * and marked dirty through AddConditionalIsDirty when the value differs. Changes to
 * ChecklistStatusId and IsRequired also go through their change hooks to RaiseExternalChanges; the
 * other stored fields only mark the row dirty. IsDuplicate and SelectedType are held in view-model
 * fields rather than on the entity. Every constructor that takes a navigation context ends in
 * OnInitialised, which registers validations.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;




namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
	/// <summary>
	/// Wraps a MocTaskDocumentChecklist and writes each property through to Entity. With no Entity,
	/// getters return null or false and setters do nothing, not even raise PropertyChanged.
	/// </summary>
	public partial class MocTaskDocumentChecklistViewModel: BaseEntityWrapper<MocTaskDocumentChecklist>		
	{
        public bool IsDuplicate
        {
            get => _isDuplicate;
            // View-only flag, not stored on the entity. Cleared whenever a new non-null type is
            // selected.
            set => Set(() => IsDuplicate, ref _isDuplicate, value);
        }
        public MOCAttributeLookup SelectedType
        {
            get { return _selectedType; }
            set
            {
                // Only a real change copies the lookup into the entity; SetSelectedType shows a
                // type without that copy.
                if (Set(() => SelectedType, ref _selectedType, value))
                    OnSelectedTypeChanged();
            }
        }
		public string ChecklistStatusId
		{
			get
			{
				return (Entity != null) ? this.Entity.ChecklistStatusId : null;
			}
			set
			{
				if (Entity != null)
				{
					// Dirty marking and the change hook run only for a different value;
					// PropertyChanged below is raised even for an equal one. Every property below
					// follows this pattern.
					if (!object.Equals(this.Entity.ChecklistStatusId, value))
					{
						this.Entity.ChecklistStatusId = value;
						this.AddConditionalIsDirty();
						OnChecklistStatusIdChanged();
					}
					RaisePropertyChanged(() => ChecklistStatusId);
				}
			}
		}
		/// <summary>
		/// Unlike ChecklistStatusId, a change here calls no hook, so only the dirty state records
		/// it. VesId, MtdId, MoaIdChecklist, ChecklistDescription, Description, IsDeleted and
		/// ChecklistDctId behave the same way.
		/// </summary>
		public string MtcId
		{
			get
			{
				return (Entity != null) ? this.Entity.MtcId : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(this.Entity.MtcId, value))
					{
						this.Entity.MtcId = value;
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MtcId);
				}
			}
		}
		public string VesId
		{
			get
			{
				return (Entity != null) ? this.Entity.VesId : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(this.Entity.VesId, value))
					{
						this.Entity.VesId = value;
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}
		public string MtdId
		{
			get
			{
				return (Entity != null) ? this.Entity.MtdId : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(this.Entity.MtdId, value))
					{
						this.Entity.MtdId = value;
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MtdId);
				}
			}
		}
		public string MoaIdChecklist
		{
			get
			{
				return (Entity != null) ? this.Entity.MoaIdChecklist : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(this.Entity.MoaIdChecklist, value))
					{
						this.Entity.MoaIdChecklist = value;
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MoaIdChecklist);
				}
			}
		}
		public string ChecklistDescription
		{
			get
			{
				return (Entity != null) ? this.Entity.ChecklistDescription : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(this.Entity.ChecklistDescription, value))
					{
						this.Entity.ChecklistDescription = value;
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ChecklistDescription);
				}
			}
		}
		public string Description
		{
			get
			{
				return (Entity != null) ? this.Entity.Description : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(this.Entity.Description, value))
					{
						this.Entity.Description = value;
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Description);
				}
			}
		}
		public bool IsRequired
		{
			get
			{
				// With no entity this returns false, so a binding reads an unticked box rather
				// than failing.
				return (Entity != null) ? this.Entity.IsRequired : default(bool);
			}
			set
			{
				if (Entity != null)
				{
					// object.Equals boxes both bools and compares their values, so assigning the
					// current value (true over true) skips the dirty mark and the hook.
					if (!object.Equals(this.Entity.IsRequired, value))
					{
						this.Entity.IsRequired = value;
						this.AddConditionalIsDirty();
						OnIsRequiredChanged();
					}
					RaisePropertyChanged(() => IsRequired);
				}
			}
		}
		public bool IsDeleted
		{
			get
			{
				return (Entity != null) ? this.Entity.IsDeleted : default(bool);
			}
			set
			{
				if (Entity != null)
				{
					// Setting this only flags the entity as deleted; it does not notify the owner
					// the way IsRequired does.
					if (!object.Equals(this.Entity.IsDeleted, value))
					{
						this.Entity.IsDeleted = value;
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}
		public string ChecklistDctId
		{
			get
			{
				return (Entity != null) ? this.Entity.ChecklistDctId : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(this.Entity.ChecklistDctId, value))
					{
						this.Entity.ChecklistDctId = value;
						this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ChecklistDctId);
				}
			}
		}

        /// <summary>
        /// Chains to the three-argument constructor with true, so OnInitialised runs exactly once,
        /// in that constructor.
        /// </summary>
        public MocTaskDocumentChecklistViewModel(MocTaskDocumentChecklist entity, INavigationContext context)
           : this(entity, context, true) { }

        /// <summary>
        /// Wraps an existing entity; the new-entity constructor passes true where this one passes
        /// false.
        /// </summary>
        public MocTaskDocumentChecklistViewModel(MocTaskDocumentChecklist entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Chains to the new-entity constructor with true, which builds the empty entity.
        /// </summary>
        public MocTaskDocumentChecklistViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// A fresh, empty MocTaskDocumentChecklist is passed to the base, so Entity is never null
        /// here and every setter writes through from the start.
        /// </summary>
        public MocTaskDocumentChecklistViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new MocTaskDocumentChecklist(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Registers no validations.
        /// </summary>
        public MocTaskDocumentChecklistViewModel()
        { }

        /// <summary>
        /// Runs after the base constructor has stored the entity, so any validations created here
        /// can read Entity.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }
        /// <summary>
        /// Called only from the IsRequired setter after the new value is stored and marked dirty,
        /// so whatever handles the external change already sees the updated entity.
        /// </summary>
        private void OnIsRequiredChanged()
        {
            RaiseExternalChanges();
        }
		/// <summary>
		/// Same order as OnIsRequiredChanged: the new status is stored and marked dirty before the
		/// owner hears of it.
		/// </summary>
		private void OnChecklistStatusIdChanged()
		{
			RaiseExternalChanges();
        }
	}
}
