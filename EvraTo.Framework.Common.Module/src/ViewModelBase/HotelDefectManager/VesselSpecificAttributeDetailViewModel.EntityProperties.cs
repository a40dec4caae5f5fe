/*
 * Binds one vessel-specific attribute detail to the view. Identifier and AttributeValue write
 * through to the entity and report real changes to AddConditionalIsDirty, while SystemAreaName and
 * IsDuplicate are held on the wrapper only. Constructors that take a navigation context call
 * OnInitialised, which registers the AttributeValue rule from CreateValidations, and that rule
 * reads both wrapper-only values.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager {
	using System;
	using EvraTo.Contracts.Custom.Common;
	using EvraTo.Contracts.Custom.HotelDefectManager;
	using EvraTo.Framework.Resource;

	/// <summary>
	/// Wraps one vessel-specific alternate name. IsDuplicate and SystemAreaName are set from
	/// outside, and this class never computes them.
	/// </summary>
	public partial class VesselSpecificAttributeDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Common.VesselSpecificAttributeDetail>
	{
		#region public properties

		public string Identifier
		{
			get
			{
				return Entity != null ? Entity.Identifier : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Identifier, value))
					{
						Entity.Identifier = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Identifier);
				}
			}
		}
		public string AttributeValue
		{
			get
			{
				return Entity != null ? Entity.AttributeValue : null;
			}
			set
			{
				if (Entity != null)
				{
					// The comparison here is ordinal and case-sensitive, so changing "Deck" to
					// "deck" reports a change, even though the AttributeValue rule itself ignores
					// case.
					if (!object.Equals(Entity.AttributeValue, value))
					{
						Entity.AttributeValue = value; AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.AttributeValue);
				}
			}
		}

        public string SystemAreaName
        {
            get { return _systemAreaName; }
            set
            {
                // Set stores the name and notifies only when it differs. A blank or null name
                // turns off the same-name check in the AttributeValue rule.
                Set(() => this.SystemAreaName, ref this._systemAreaName, value);
            }
        }

        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set
            {
                // Setting this flag runs no rule here; the AttributeValue rule reads it each time
                // that rule is evaluated, and it only matters while AttributeValue is not blank.
                Set(() => this.IsDuplicate , ref this._isDuplicate, value);
            }
        }

    	#endregion public properties

        public VesselSpecificAttributeDetailViewModel(EvraTo.Contracts.Custom.Common.VesselSpecificAttributeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: this(entity, context, true)
		{
		}

		public VesselSpecificAttributeDetailViewModel(EvraTo.Contracts.Custom.Common.VesselSpecificAttributeDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty)
		{
			this.OnInitialised();
		}

		public VesselSpecificAttributeDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true)
		{ }

		/// <summary>
		/// Validation is registered here and on the existing-entity path. The parameterless
		/// constructor registers none.
		/// </summary>
		public VesselSpecificAttributeDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
			: base(new EvraTo.Contracts.Custom.Common.VesselSpecificAttributeDetail(), context, true, isStartMarkingDirty)
		{
			this.OnInitialised();
		}

		public VesselSpecificAttributeDetailViewModel()
		{
		}

		private void OnInitialised()
		{
			CreateValidations();
		}
        #region Cleanup

        /// <summary>
        /// Adds nothing to the base cleanup, so the two wrapper-only fields keep their values.
        /// </summary>
        public override void Cleanup()
        {

            base.Cleanup();
        }
        #endregion
    }
}
