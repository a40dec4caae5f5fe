/*
 * Wraps a PTOMRoleDetail entity for editing and for drag-and-drop through IDragData. Each
 * entity-backed property stores a changed value, calls AddConditionalIsDirty and raises
 * PropertyChanged, and does nothing while Entity is null. Every constructor registers one rule
 * that rejects a blank RoleName, either directly or through the constructor it chains to.
 * Constructors that take no entity create a new PTOMRoleDetail and pass true as the base's third
 * flag. Those given an entity pass false.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PTOMRoleDetailViewModel : Framework.Common.ViewModel.BaseEntityWrapper<PTOMRoleDetail>, IDragData
    {
        /// <summary>
        /// Used without an entity or navigation context; it relies on the base parameterless
        /// constructor and still registers the RoleName rule.
        /// </summary>
        public PTOMRoleDetailViewModel()
        {
            AddValidationRules();
        }

        public PTOMRoleDetailViewModel(PTOMRoleDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            AddValidationRules();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public PTOMRoleDetailViewModel(PTOMRoleDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public PTOMRoleDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new PTOMRoleDetail(), context, true, isStartMarkingDirty, true)
        {
            AddValidationRules();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public PTOMRoleDetailViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

		#region Declaration 

		private int _totalUserCount;
		private int _totalCategoryCount;

		#endregion

		#region Properties
		public int UserCount
		{
			get { return Entity != null ? Entity.UserCount : default(int); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.UserCount, value))
					{
						Entity.UserCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>UserCount);
				}
			}
		}

		public int CategoryCount
		{
			get { return Entity != null ? Entity.CategoryCount : default(int); }
			set
			{
				if (Entity != null)
				{
					// object.Equals compares the boxed ints by value, so reassigning the same
					// count leaves the dirty state alone.
					if(!object.Equals(Entity.CategoryCount, value))
					{
						Entity.CategoryCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>CategoryCount);
				}
			}
		}

		public bool IsActive
		{
			get { return Entity != null ? Entity.IsActive : default(bool); }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.IsActive, value))
					{
						Entity.IsActive = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>IsActive);
				}
			}
		}

		public string RoleName
		{
			get { return Entity != null ? Entity.RoleName : null; }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.RoleName, value))
					{
						Entity.RoleName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>RoleName);
				}
			}
		}

		public string TroId
		{
			get { return Entity != null ? Entity.TroId : null; }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.TroId, value))
					{
						Entity.TroId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>TroId);
				}
			}
		}

		#endregion Properties

		#region Methods

		private void AddValidationRules()
		{
			// The rule is keyed by the property name taken from the lambda, so renaming RoleName
			// keeps the key in step. It returns the message for a null, empty or whitespace-only
			// name such as "  ", and null when the name is valid.
			ValidationRules.Add(ObservableObject.GetPropertyName(() => RoleName), () =>
			{
				return string.IsNullOrWhiteSpace(RoleName) ? "Role is mandatory." : null;
			});
		}
		#endregion
	}
}
