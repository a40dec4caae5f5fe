/*
 * Wraps a PTOMTypeDetail entity for editing. Its properties mirror the entity's fields and write
 * back to it. On a real change they mark the wrapper dirty through AddConditionalIsDirty, and they
 * always raise PropertyChanged while an entity is present. The constructors that take a context
 * register one rule requiring a non-blank TypeName.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class PTOMTypeDetailViewModel : Framework.Common.ViewModel.BaseEntityWrapper<PTOMTypeDetail>
    {
		/// <summary>
		/// This constructor registers no validation rule, so the TypeName check applies only to
		/// instances built through the constructors below.
		/// </summary>
		public PTOMTypeDetailViewModel()
		{
		}

		/// <summary>
		/// Creates a fresh PTOMTypeDetail and passes true as the base's third flag, unlike the
		/// entity-taking constructor, which passes false.
		/// </summary>
		public PTOMTypeDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
			: base(new PTOMTypeDetail(), context, true, isStartMarkingDirty, true)
		{
			AddValidationRules();
		}

		public PTOMTypeDetailViewModel(PTOMTypeDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			AddValidationRules();
		}

		/// <summary>
		/// Defaults isStartMarkingDirty to true.
		/// </summary>
		public PTOMTypeDetailViewModel(PTOMTypeDetail entity, Services.INavigationContext context)
			: this(entity, context, true)
		{
		}

		#region Properties
		public int MappedSystemAreaCount
		{
			get { return Entity != null ? Entity.MappedSystemAreaCount : default(int); }
			set
			{
				if (Entity != null)
				{
					// The ints are boxed and compared by value, so setting 2 over 2 is not a
					// change.
					if(!object.Equals(Entity.MappedSystemAreaCount, value))
					{
						Entity.MappedSystemAreaCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>MappedSystemAreaCount);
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

		public string TypeId
		{
			get { return Entity != null ? Entity.TypeId : null; }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.TypeId, value))
					{
						Entity.TypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>TypeId);
				}
			}
		}

		public string TypeName
		{
			get { return Entity != null ? Entity.TypeName : null; }
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.TypeName, value))
					{
						Entity.TypeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=>TypeName);
				}
			}
		}

		#endregion Properties

		#region Methods

		private void AddValidationRules()
		{
			// Yields the message for a null, empty or whitespace-only TypeName, and null
			// otherwise.
			ValidationRules.Add(ObservableObject.GetPropertyName(() => TypeName), () =>
			{
				return string.IsNullOrWhiteSpace(TypeName) ? "Name is mandatory." : null;
			});
		}
		#endregion
	}
}
