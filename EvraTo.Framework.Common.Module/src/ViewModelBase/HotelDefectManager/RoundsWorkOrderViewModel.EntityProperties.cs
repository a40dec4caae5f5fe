/*
 * Binds one rounds work order entity to the view. Each string property reads from the wrapped
 * entity and writes through to it, reports real changes to AddConditionalIsDirty, and raises a
 * change notice on every assignment made while an entity is present. Remark edits, selection
 * changes and Validate all recompute one flag, IsErrorTraingleVisible, through
 * SwitchErrorTraingleVisibility, which combines the validated flag, the selection and the trimmed
 * remark length. After that flag is updated, a remark edit is passed on through ExternalChanges
 * and a selection change through OnSelected. Constructors that take a navigation context register
 * the remark rule before the object is used.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager {
	using System;
	using EvraTo.Contracts.Custom;
	using EvraTo.Contracts.Custom.HotelDefectManager;

	/// <summary>
	/// Wraps one RoundsWorkOrder row. A remark is required only while the row is selected. The
	/// error triangle appears only after Validate has been called at least once.
	/// </summary>
	public partial class RoundsWorkOrderViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.HotelDefectManager.RoundsWorkOrder> 
	{
        /// <summary>
        /// Stays false until Validate runs, which keeps the triangle hidden on rows the user has
        /// not yet tried to save.
        /// </summary>
        bool _isSWOValidated = false;
		#region public properties

		public string HdwId
		{
			get
			{
				return Entity != null ? Entity.HdwId : null;
			}
			set
			{
				// HdwId and HrwId call no Changing or Changed hooks, so a write only stores the
				// value, reports it and notifies; nothing else in the class reacts to them.
				if (Entity != null)
				{
					if (!object.Equals(Entity.HdwId, value))
					{
						Entity.HdwId = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.HdwId);
				}
			}
		}
		public string HrwId
		{
			get
			{
				return Entity != null ? Entity.HrwId : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.HrwId, value))
					{
						Entity.HrwId = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.HrwId);
				}
			}
		}
		public string Remarks
		{
			get
			{
				return Entity != null ? Entity.Remarks : null;
			}
			set
			{
				if (Entity != null)
				{
					// The hook gets the value by ref and could replace it before the comparison;
					// as written it leaves it untouched, so the value that is compared and stored
					// is the one assigned.
					OnRemarksChanging(ref value);
					if (!object.Equals(Entity.Remarks, value))
					{
						Entity.Remarks = value; AddConditionalIsDirty();
						// Runs only when the stored remark actually changed, so the triangle
						// update and ExternalChanges fire only then.
						OnRemarksChanged();
					}
					// This is raised after OnRemarksChanged, so ExternalChanges handlers and the
					// triangle notice both run before the view is told that Remarks changed.
					RaisePropertyChanged(() => this.Remarks);
				}
			}
		}
		public string SystemArea
		{
			get
			{
				return Entity != null ? Entity.SystemArea : null;
			}
			set
			{
				if (Entity != null)
				{
					// The other string properties share this shape, but their hooks are empty, so
					// they behave like HdwId apart from the calls into those hooks.
					OnSystemAreaChanging(ref value);
					if (!object.Equals(Entity.SystemArea, value))
					{
						Entity.SystemArea = value; AddConditionalIsDirty();
						OnSystemAreaChanged();
					}
					RaisePropertyChanged(() => this.SystemArea);
				}
			}
		}
		public string ComponentId
		{
			get
			{
				return Entity != null ? Entity.ComponentId : null;
			}
			set
			{
				if (Entity != null)
				{
					OnComponentIdChanging(ref value);
					if (!object.Equals(Entity.ComponentId, value))
					{
						Entity.ComponentId = value; AddConditionalIsDirty();
						OnComponentIdChanged();
					}
					RaisePropertyChanged(() => this.ComponentId);
				}
			}
		}
		public string ComponentName
		{
			get
			{
				return Entity != null ? Entity.ComponentName : null;
			}
			set
			{
				if (Entity != null)
				{
					OnComponentNameChanging(ref value);
					if (!object.Equals(Entity.ComponentName, value))
					{
						Entity.ComponentName = value; AddConditionalIsDirty();
						OnComponentNameChanged();
					}
					RaisePropertyChanged(() => this.ComponentName);
				}
			}
		}
		public string Position
		{
			get
			{
				return Entity != null ? Entity.Position : null;
			}
			set
			{
				if (Entity != null)
				{
					OnPositionChanging(ref value);
					if (!object.Equals(Entity.Position, value))
					{
						Entity.Position = value; AddConditionalIsDirty();
						OnPositionChanged();
					}
					RaisePropertyChanged(() => this.Position);
				}
			}
		}
		public string Maker
		{
			get
			{
				return Entity != null ? Entity.Maker : null;
			}
			set
			{
				if (Entity != null)
				{
					OnMakerChanging(ref value);
					if (!object.Equals(Entity.Maker, value))
					{
						Entity.Maker = value; AddConditionalIsDirty();
						OnMakerChanged();
					}
					RaisePropertyChanged(() => this.Maker);
				}
			}
		}
		public string Model
		{
			get
			{
				return Entity != null ? Entity.Model : null;
			}
			set
			{
				if (Entity != null)
				{
					OnModelChanging(ref value);
					if (!object.Equals(Entity.Model, value))
					{
						Entity.Model = value; AddConditionalIsDirty();
						OnModelChanged();
					}
					RaisePropertyChanged(() => this.Model);
				}
			}
		}
		public string Designer
		{
			get
			{
				return Entity != null ? Entity.Designer : null;
			}
			set
			{
				if (Entity != null)
				{
					OnDesignerChanging(ref value);
					if (!object.Equals(Entity.Designer, value))
					{
						Entity.Designer = value; AddConditionalIsDirty();
						OnDesignerChanged();
					}
					RaisePropertyChanged(() => this.Designer);
				}
			}
		}
		public bool IsSelected
		{
			// The backing field lives in the other part of this class and starts false, so a new
			// row is unselected and its remark passes the rule until it is selected.
			get { return _isSelected; }
			set
			{
				// MVVM Light's Set returns true only when the value changed, after raising
				// PropertyChanged. Re-selecting an already selected row therefore triggers
				// nothing.
				if(Set(() => this.IsSelected, ref _isSelected, value))
				{
					OnIsSelectedChanged();
				}
			}
		}
		public bool? IsErrorTraingleVisible
		{
			get { return _isErrorTraingleVisible; }
			set
			{
				// This stays null until SwitchErrorTraingleVisibility first runs, after which that
				// method stores true or false; Set raises a notice only when the newly computed
				// result differs from the stored one.
				Set(() => this.IsErrorTraingleVisible, ref _isErrorTraingleVisible, value);
			}
		}

		#endregion public properties
		
		/// <summary>
		/// Forwards with isStartMarkingDirty set to true.
		/// </summary>
		public RoundsWorkOrderViewModel(EvraTo.Contracts.Custom.HotelDefectManager.RoundsWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: this(entity, context, true)
		{
		}

		public RoundsWorkOrderViewModel(EvraTo.Contracts.Custom.HotelDefectManager.RoundsWorkOrder entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty)
		{
			// Validation is registered on both the existing-entity and new-entity paths. The
			// parameterless constructor registers none.
			this.OnInitialised();
		}

		public RoundsWorkOrderViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true)
		{ }

		/// <summary>
		/// Wraps a freshly built empty entity and passes true as the base's third argument, where
		/// the existing-entity constructor passes false.
		/// </summary>
		public RoundsWorkOrderViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(new EvraTo.Contracts.Custom.HotelDefectManager.RoundsWorkOrder(), context, true, isStartMarkingDirty)
		{
			// Runs only on the new-entity path, before OnInitialised registers the remark rule;
			// the method body is empty.
			this.OnCreated();
			this.OnInitialised();
		}

		public RoundsWorkOrderViewModel()
		{
		}

		private void OnCreated()
		{ }

		private void OnInitialised()
		{
		    // The rule reads IsSelected each time it runs, so the same registration lets a row's
		    // remark pass while it is unselected and fail once it is selected.
		    CreateValidation();
		}

		/// <summary>
		/// The WorkDoneDate hooks and the DueDate pair below are called by the date properties
		/// declared in the other part of this class.
		/// </summary>
		private void OnWorkDoneDateChanging(ref DateTime? value)
		{ }
		
		private void OnWorkDoneDateChanged()
		{ }
		
		private void OnComponentNameChanging(ref string value)
		{ }
		
		private void OnComponentNameChanged()
		{ }
		
		private void OnComponentIdChanging(ref string value)
		{ }
		
		private void OnComponentIdChanged()
		{ }
		
		private void OnSystemAreaChanging(ref string value)
		{ }
		
		private void OnSystemAreaChanged()
		{ }
		
		private void OnRemarksChanging(ref string value)
		{ }
		
		private void OnRemarksChanged()
		{
            // The triangle is updated first so that ExternalChanges handlers read the current
            // flag. For example, on a selected row after Validate, changing the remark from "abcd"
            // to "ab" sets the flag to true before any listener runs.
            SwitchErrorTraingleVisibility();
            RaiseExternalChanges();
		    
		}
		
		private void OnPositionChanged()
		{ }
		
		private void OnPositionChanging(ref string value)
		{ }
		
		private void OnModelChanged()
		{ }
		
		private void OnModelChanging(ref string value)
		{ }
		
		private void OnDesignerChanged()
		{ }
		
		private void OnDesignerChanging(ref string value)
		{ }
		
		private void OnMakerChanged()
		{ }
		
		private void OnMakerChanging(ref string value)
		{ }
		
		private void OnDueDateChanged()
		{ }
		
		private void OnDueDateChanging(ref DateTime? value)
		{ }

        private void OnIsSelectedChanged()
		{
		    // This is reached only when IsSelected actually changes. Deselecting a row hides the
		    // triangle, because the computed flag requires selection.
		    RaiseSelectionChanged();
		}

        /// <summary>
        /// The flag is set before base.Validate so the triangle reflects this check and every later
        /// one. The return value is the base result alone.
        /// </summary>
        public override bool Validate()
        {
            // Until this line runs, the triangle stays hidden even on a selected row with an empty
            // remark. From here on, every actual remark change or selection change recomputes it,
            // e.g. a selected row whose remark is "  abcd " (length 4 after trimming) shows no
            // triangle.
            _isSWOValidated = true;
            SwitchErrorTraingleVisibility();
            return base.Validate();
        }
	}
}
