/*
 * Exposes an AlternativePartNumber entity through bindable properties. Each setter writes to
 * Entity and marks the wrapper dirty only on a real change, and it raises PropertyChanged whenever
 * an entity is present. MlaId is the only property with a follow-up: a change clears IsDuplicate
 * and revalidates. Constructors that take a context run OnInitialised to build validations, and
 * the shorter overloads default isStartMarkingDirty to true.
 */
#region Directives

using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	#region AlternativePartNumberViewModel

	public partial class AlternativePartNumberViewModel : BaseEntityWrapper<AlternativePartNumber>
	{
		#region Properties

		/// <summary>
		/// Sets and gets the ApnId property.
		/// </summary>
		public String ApnId
		{
			get { return Entity != null ? Entity.ApnId : default(String); }
			set
			{
				if (Entity != null)
				{
					// object.Equals compares the strings by content and treats two nulls as equal,
					// so a repeated value neither writes nor marks dirty.
					if (!object.Equals(Entity.ApnId, value))
					{
						Entity.ApnId = value;
						AddIsDirty();
					}
					RaisePropertyChanged(() => ApnId);
				}
			}
		}

		/// <summary>
		/// Sets and gets the MlaId property.
		/// </summary>
		public String MlaId
		{
			get { return Entity != null ? Entity.MlaId : default(String); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.MlaId, value))
					{
						Entity.MlaId = value;
						AddIsDirty();
						// Runs only after the new MlaId is stored, so the validation in
						// OnMlaIdChanged sees the new value.
						OnMlaIdChanged();
					}
					RaisePropertyChanged(() => MlaId);
				}
			}
		}

		/// <summary>
		/// Sets and gets the VivId property.
		/// </summary>
		public String VivId
		{
			get { return Entity != null ? Entity.VivId : default(String); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VivId, value))
					{
						Entity.VivId = value;
						AddIsDirty();
					}
					RaisePropertyChanged(() => VivId);
				}
			}
		}

		/// <summary>
		/// Sets and gets the ApnValue property.
		/// </summary>
		public String ApnValue
		{
			get { return Entity != null ? Entity.ApnValue : default(String); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ApnValue, value))
					{
						Entity.ApnValue = value;
						AddIsDirty();
					}
					RaisePropertyChanged(() => ApnValue);
				}
			}
		}

		/// <summary>
		/// Sets and gets the MlaName property.
		/// </summary>
		public String MlaName
		{
			get { return Entity != null ? Entity.MlaName : default(String); }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.MlaName, value))
					{
						Entity.MlaName = value;
						AddIsDirty();
					}
					RaisePropertyChanged(() => MlaName);
				}
			}
		}

		/// <summary>
		/// A view-model-only flag that is not part of the entity; Set raises its notification.
		/// </summary>
		public bool IsDuplicate
		{
			get { return _isDuplicate; }
			set { Set(() => IsDuplicate, ref _isDuplicate, value); }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Chains with isStartMarkingDirty true, the same as calling the three-argument overload
		/// with true.
		/// </summary>
		public AlternativePartNumberViewModel(AlternativePartNumber entity, INavigationContext context)
			: this(entity, context, true)
		{
		}

		public AlternativePartNumberViewModel(AlternativePartNumber entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public AlternativePartNumberViewModel(INavigationContext context)
			: this(new AlternativePartNumber(), context, true)
		{
		}

		public AlternativePartNumberViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new AlternativePartNumber(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Does not run OnInitialised, so no validations are created, and no entity is supplied.
		/// </summary>
		public AlternativePartNumberViewModel()
		{
		}

		#endregion

		#region On Methods

		private void OnInitialised()
		{
			CreateValidations();
		}

		private void OnMlaIdChanged()
		{
			// The duplicate mark is cleared before Validate, so the validation pass runs with
			// IsDuplicate false.
			IsDuplicate = false;
			this.Validate();
		}

		#endregion
		#region Validation
		#endregion
	}

	#endregion

}
