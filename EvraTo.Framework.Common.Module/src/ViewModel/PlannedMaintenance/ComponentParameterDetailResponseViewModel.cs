/*
 * Wraps a ComponentParameterDetailResponse entity for binding. Its five string properties read
 * from and write to that entity, and they return null or ignore writes while no entity is set. A
 * separate nullable double, Value, is held only in this object. Each constructor runs OnCreated
 * and then OnInitialised, which seeds Value from PpvValue for two oil attributes. Edits to Value
 * call RaiseExteralCommandChangesAction, and CreateValidation routes validation of Value through
 * ValidationAction. Cleanup clears both delegates.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
	public partial class ComponentParameterDetailResponseViewModel : BaseEntityWrapper<ComponentParameterDetailResponse>
	{
		/// <summary>
		/// Called only when Value actually changes. It may be null, in which case it is skipped.
		/// </summary>
		public Action RaiseExteralCommandChangesAction;

		/// <summary>
		/// Called with the current Value whenever the rule added by CreateValidation runs. The
		/// lambda calls it without a null check, so it must be assigned before validation runs.
		/// </summary>
		public Func<double?, string> ValidationAction;

		/// <summary>
		/// Backing store for Value. OnInitialised writes it directly so that loading a value does
		/// not mark the object dirty.
		/// </summary>
		private double? _value;

		public string PpvId
		{
			get
			{
				if (base.Entity == null)
				{
					return null;
				}
				return base.Entity.PpvId;
			}
			set
			{
				if (base.Entity != null)
				{
                    // The partial hook may rewrite value by ref before it is compared. If no body
                    // is supplied, the call does nothing.
                    this.OnppvIdChanging(ref value);
					// An unchanged value skips the entity write, dirty marking and Changed hook.
					// The notification on the next lines is still raised either way.
					if (!object.Equals(base.Entity.PpvId, value))
					{
						base.Entity.PpvId = value;
						base.AddConditionalIsDirty();
						this.OnppvIdChanged();
					}
					this.RaisePropertyChanged(() => this.PpvId);
				}
			}
		}

		public string PtrId
		{
			get
			{
				if (base.Entity == null)
				{
					return null;
				}
				return base.Entity.PtrId;
			}
			set
			{
				if (base.Entity != null)
				{
                    this.OnptrIdChanging(ref value);
					if (!object.Equals(base.Entity.PtrId, value))
					{
						base.Entity.PtrId = value;
						base.AddConditionalIsDirty();
						this.OnptrIdChanged();
					}
					this.RaisePropertyChanged(() => this.PtrId);
				}
			}
		}

		public string PpsId
		{
			get
			{
				if (base.Entity == null)
				{
					return null;
				}
				return base.Entity.PpsId;
			}
			set
			{
				if (base.Entity != null)
				{
                    this.OnppsIdChanging(ref value);
					if (!object.Equals(base.Entity.PpsId, value))
					{
						base.Entity.PpsId = value;
						base.AddConditionalIsDirty();
						this.OnppsIdChanged();
					}
					this.RaisePropertyChanged(() => this.PpsId);
				}
			}
		}

		/// <summary>
		/// Raw text that OnInitialised parses into Value when MlaIdSource matches one of the two
		/// oil attributes.
		/// </summary>
		public string PpvValue
		{
			get
			{
				if (base.Entity == null)
				{
					return null;
				}
				return base.Entity.PpvValue;
			}
			set
			{
				if (base.Entity != null)
				{
                    this.OnppvValueChanging(ref value);
					if (!object.Equals(base.Entity.PpvValue, value))
					{
						base.Entity.PpvValue = value;
						base.AddConditionalIsDirty();
						this.OnppvValueChanged();
					}
					this.RaisePropertyChanged(() => this.PpvValue);
				}
			}
		}

		public string MlaIdSource
		{
			get
			{
				if (base.Entity == null)
				{
					return null;
				}
				return base.Entity.MlaIdSource;
			}
			set
			{
				if (base.Entity != null)
				{
                    this.OnmlaIdSourceChanging(ref value);
					if (!object.Equals(base.Entity.MlaIdSource, value))
					{
						base.Entity.MlaIdSource = value;
						base.AddConditionalIsDirty();
						this.OnmlaIdSourceChanged();
					}
					this.RaisePropertyChanged(() => this.MlaIdSource);
				}
			}
		}

		public double? Value
		{
			get
			{
				return _value;
			}
			set
			{
				// Dirty marking and the external action run only when Set reports a change.
				// Assigning the same number does nothing further.
				if (Set(() => Value, ref _value, value))
				{
					AddIsDirty();
					if (RaiseExteralCommandChangesAction != null)
					{
						RaiseExteralCommandChangesAction();
					}
				}
			}
		}

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public ComponentParameterDetailResponseViewModel(ComponentParameterDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the parameterless-entity constructor
        /// below passes true.
        /// </summary>
        public ComponentParameterDetailResponseViewModel(ComponentParameterDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised must follow OnCreated, because it reads PpvValue and MlaIdSource from
            // the entity.
            OnCreated();
            OnInitialised();
        }

		/// <summary>
		/// Starts from a new empty entity, so every string property reads null until it is
		/// assigned.
		/// </summary>
		public ComponentParameterDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new ComponentParameterDetailResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		public void CreateValidation()
		{
			AddPropertyValidation(() => Value, () => ValidationAction(Value));
		}

		private void OnInitialised()
		{
			// Only the SystemOilMaxCapacity and CylinderOilFeedRate keys are parsed. For any other
			// source, Value stays null.
			if (!string.IsNullOrWhiteSpace(PpvValue) && (MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<ViewModel.Data.Enumerations.EquipmentOilAttributes>(ViewModel.Data.Enumerations.EquipmentOilAttributes.SystemOilMaxCapacity) || MlaIdSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<ViewModel.Data.Enumerations.EquipmentOilAttributes>(ViewModel.Data.Enumerations.EquipmentOilAttributes.CylinderOilFeedRate)))
			{
				_value = Convert.ToDouble(PpvValue);
				// The field was set directly, bypassing Set, so the change has to be announced by
				// hand.
				RaisePropertyChanged(() => this.Value);
			}
		}

        public override void Cleanup()
        {
            // Dropping the delegates releases whatever objects they captured before the base
            // cleanup runs.
            ValidationAction = null;
            RaiseExteralCommandChangesAction = null;
            base.Cleanup();
        }
        partial void OnppvIdChanging(ref string value);
        partial void OnppvIdChanged();
        partial void OnptrIdChanging(ref string value);
        partial void OnptrIdChanged();
        partial void OnppsIdChanging(ref string value);
        partial void OnppsIdChanged();
        partial void OnppvValueChanging(ref string value);
        partial void OnppvValueChanged();
        partial void OnmlaIdSourceChanging(ref string value);
        partial void OnmlaIdSourceChanged();
    }
}
