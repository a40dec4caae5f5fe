/*
 * Wraps a MachineryDischargeDetail entity so a form can bind to it. The entity-backed properties
 * write straight through to the entity. They call AddConditionalIsDirty only when the stored value
 * really changes, and they raise change notification whenever an entity is present. The form-bind
 * properties keep child view models and form state in their own fields through Set, and
 * IsInternalTransfer copies its nullable choice into the entity's IsInternal flag once
 * _isInitialise is set. Each constructor except the parameterless one hands an entity to the base
 * and then calls OnInitialised.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region MachineryDischargeDetailViewModel
    public partial class MachineryDischargeDetailViewModel : BaseEntityWrapper<MachineryDischargeDetail>
    {
        /// <summary>
        /// Lets the caller choose edit mode directly. The other constructors fix that flag: false
        /// for an existing entity and true for a freshly created one.
        /// </summary>
        public MachineryDischargeDetailViewModel(bool isEditMode, MachineryDischargeDetail entity,
            INavigationContext context, bool isStartMarkingDirty = true) : base(entity, context, isEditMode, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        #region Entity Fields

        public WasteDischargeDetail WasteDischargeDetail
        {
            get { return this.Entity?.WasteDischargeDetail; }
            // With no entity the assignment is dropped and no notification is raised. With an
            // equal value, dirty marking is skipped but PropertyChanged still fires.
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WasteDischargeDetail, value))
                    {
                        this.Entity.WasteDischargeDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }
        public OilRecord OilRecord
        {
            get { return this.Entity?.OilRecord; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OilRecord, value))
                    {
                        this.Entity.OilRecord = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OilRecord);
                }
            }
        }
        public bool IsInternal
        {
            // A missing entity reads as false, because the non-nullable bool cannot carry null.
            get { return this.Entity?.IsInternal ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares the boxed bools by value, so setting true over true
                    // does not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.IsInternal, value))
                    {
                        this.Entity.IsInternal = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsInternal);
                }
            }
        }
        public InternalWasteDischarge InternalWasteDischarge
        {
            get { return this.Entity?.InternalWasteDischarge; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InternalWasteDischarge, value))
                    {
                        this.Entity.InternalWasteDischarge = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InternalWasteDischarge);
                }
            }
        }
        public bool IsAutoApproved
        {
            get { return this.Entity?.IsAutoApproved ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAutoApproved, value))
                    {
                        this.Entity.IsAutoApproved = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsAutoApproved);
                }
            }
        }
        public string VoyId
        {
            get { return this.Entity?.VoyId; }
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare by content here, and two nulls count as equal. Reassigning
                    // the same voyage id therefore leaves dirty state untouched.
                    if (!object.Equals(this.Entity.VoyId, value))
                    {
                        this.Entity.VoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VoyId);
                }
            }
        }

        #endregion
        #region - Form bind Fields -
        /// <summary>
        /// These properties never touch the entity or dirty state. Set only stores the value and
        /// notifies bindings.
        /// </summary>
        public WasteDischargeDetailViewModel WasteDischarge
        {
            get { return _wasteDischarge; }
            set { Set(() => WasteDischarge, ref _wasteDischarge, value); }
        }
        public OilRecordViewModel OilRecordDetail
        {
            get { return _oilRecordDetail; }
            set { Set(() => OilRecordDetail, ref _oilRecordDetail, value); }
        }
        public InternalWasteDischargeViewModel InternalWasteDetail
        {
            get { return _internalWasteDetail; }
            set { Set(() => InternalWasteDetail, ref _internalWasteDetail, value); }
        }
        public bool? IsInternalTransfer
        {
            get { return _isInternalTransfer; }
            set
            {
                // The entity is updated only when Set reports a change and initialisation has
                // finished. Values assigned earlier are just stored, for example while the form is
                // being populated.
                if (Set(() => IsInternalTransfer, ref _isInternalTransfer, value) && _isInitialise)
                {
                    // The wrapper is marked dirty here even when IsInternal already matches,
                    // because the IsInternal setter skips dirty marking for an equal value.
                    AddConditionalIsDirty();
                    if (value != null)
                    {
                        IsInternal = value.Value;
                    }
                    else
                    {
                        // Clearing the choice to null stores false in the entity. A later read of
                        // IsInternal therefore cannot tell an unanswered question from an explicit
                        // No.
                        IsInternal = default;
                    }
                }
            }
        }

        private bool IsInternalWasteValidate
        {
            // Returns false when no validation delegate is assigned; otherwise it returns the
            // delegate's result.
            get { return ValidateInternalWasteDetail != null && ValidateInternalWasteDetail(); }
        }
        public bool IsVoyIdApplicable { get => _isVoyIdApplicable; set => Set(() => IsVoyIdApplicable, ref _isVoyIdApplicable, value); }
        #endregion

        #region - Common -

        /// <summary>
        /// Defaults isStartMarkingDirty to true and opens the existing entity with edit mode off.
        /// </summary>
        public MachineryDischargeDetailViewModel(MachineryDischargeDetail entity, INavigationContext context) : this(entity, context, true) { }
        public MachineryDischargeDetailViewModel(MachineryDischargeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        public MachineryDischargeDetailViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Builds a new empty MachineryDischargeDetail and opens it in edit mode.
        /// </summary>
        public MachineryDischargeDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MachineryDischargeDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Passes no entity or flags to the base and skips OnInitialised. If Entity stays null, the
        /// entity-backed getters return null or false and their setters do nothing.
        /// </summary>
        public MachineryDischargeDetailViewModel() { }

#pragma warning disable CS0114 // Member hides inherited member; missing override keyword
#pragma warning restore CS0114 // Member hides inherited member; missing override keyword
        #endregion

    }
    #endregion
}
