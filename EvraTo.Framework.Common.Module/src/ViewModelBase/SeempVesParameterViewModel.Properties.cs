/*
 * Wraps a SeempVesParameter for editing. Each wrapped property reads from the entity. Its setter
 * writes to the entity and calls AddConditionalIsDirty only when the value differs, but raises a
 * change notification on every set while an entity is attached. With no entity, the getters return
 * null or false and sets are dropped without a notification. ParameterName and IsTrim are kept on
 * the view model itself, and the two validation flags ask caller-supplied delegates. Each
 * constructor that takes a context ends by calling OnInitialised, so CreateValidations runs only
 * after the base constructor has finished.
 */
using System;
using System.Linq.Expressions;
using Unity;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Data;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model over a SeempVesParameter. Adds name, trim flag and two optional validation
    /// switches on top of the wrapped fields.
    /// </summary>
    public partial class SeempVesParameterViewModel : BaseEntityWrapper<SeempVesParameter>
    {

        #region properties
        #region calculated properties
        public string ParameterName
        {
            get { return this._parameterName; }
            // Stored in a backing field rather than on the entity, so changing the name never
            // reaches the entity and never calls AddConditionalIsDirty here.
            set { this.Set(() => this.ParameterName, ref _parameterName, value); }
        }
        public bool IsTrim
        {
            get { return this._isTrim; }
            // Like ParameterName, this flag lives only on the view model and is not copied into
            // the wrapped SeempVesParameter.
            set { this.Set(() => this.IsTrim, ref _isTrim, value); }
        }

        /// <summary>
        /// False when no delegate is assigned. Otherwise the delegate is invoked on every read, so
        /// its answer can change over time.
        /// </summary>
        public bool IsFuelTypeNeedToValidate
        {
            get
            {
                return this.ValidateFuelTypeId != null && this.ValidateFuelTypeId();
            }
        }
        public bool IsParameterValueNeedToValidate
        {
            get
            {
                // Follows the same rule as the fuel-type flag: when ValidateParameterValue is
                // null, the && stops before any call, so an unassigned delegate yields false
                // instead of throwing.
                return this.ValidateParameterValue != null && this.ValidateParameterValue();
            }
        }
        #endregion

        #region wrapped properties
        public string SvpId
        {
            // Reads null while no entity is wrapped; a set in that state is ignored and raises
            // nothing.
            get { return this.Entity != null ? this.Entity.SvpId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Equals on two strings compares their text, so assigning "abc" over "abc"
                    // leaves the dirty state alone but still raises the notification below.
                    if (!Equals(this.Entity.SvpId, value))
                    {
                        this.Entity.SvpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvpId);
                }
            }
        }
        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string ParameterId
        {
            get { return this.Entity != null ? this.Entity.ParameterId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ParameterId, value))
                    {
                        this.Entity.ParameterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterId);
                }
            }
        }
        public string FuelTypeId
        {
            get { return this.Entity != null ? this.Entity.FuelTypeId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FuelTypeId, value))
                    {
                        this.Entity.FuelTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelTypeId);
                }
            }
        }
        public bool IsDeleted
        {
            // With no entity this reads false, so an unwrapped view model reports itself as not
            // deleted.
            get { return this.Entity != null ? this.Entity.IsDeleted : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        #endregion
        #endregion

        #region constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true and otherwise behaves like the three-argument
        /// constructor.
        /// </summary>
        public SeempVesParameterViewModel(SeempVesParameter entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, while the constructors that create a new
        /// SeempVesParameter pass true. That argument is the only difference between the two base
        /// calls.
        /// </summary>
        public SeempVesParameterViewModel(SeempVesParameter entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has finished, so validation setup always
            // follows the base setup.
            this.OnInitialised();
        }

        public SeempVesParameterViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly created, empty SeempVesParameter instead of an entity supplied by the
        /// caller.
        /// </summary>
        public SeempVesParameterViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SeempVesParameter(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Uses the implicit base call and skips OnInitialised, so no entity or context is handed
        /// to the base and no validations are created.
        /// </summary>
        public SeempVesParameterViewModel()
        {
        }

        #endregion

        #region initialization
        /// <summary>
        /// Public and null until a caller assigns them. The validation lambdas read them when
        /// evaluated, so assigning after construction still takes effect.
        /// </summary>
        public Func<bool> ValidateFuelTypeId = null;
        public Func<bool> ValidateParameterValue = null;

        /// <summary>
        /// Called by every constructor except the parameterless one, which therefore registers no
        /// validations.
        /// </summary>
        public void OnInitialised()
        {
            this.CreateValidations();
        }
        #endregion
    }
}
