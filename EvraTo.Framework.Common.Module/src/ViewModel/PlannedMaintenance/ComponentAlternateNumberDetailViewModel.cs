/*
 * Wraps a ComponentAlternateNumberDetail entity for editing as one alternate part number of a
 * component. Five properties read and write straight through to the entity: each setter does
 * nothing without an entity, passes the value through a partial Changing hook, marks the wrapper
 * dirty and calls the Changed hook only on a real change, and always raises a property
 * notification. AlternateNumberType is kept in step with the chosen lookup item, and IsDuplicate
 * feeds the validation rule on AlternateNumberId. Validation rules are registered at construction,
 * and Cleanup releases the lookup and the owner's callback.
 */
#region Using Directives

using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class ComponentAlternateNumberDetailViewModel : BaseEntityWrapper<ComponentAlternateNumberDetail>
    {
        #region Field Members

        //Event to notify any property change in this object
        private Action _valueChanged;

        /// <summary>
        /// Display name of the alternate number type, set from SelectedAlternativeNumber.
        /// </summary>
        private string _alternateNumberType;
        private MaintenanceAttributeLookupViewModel _selectedAlternativeNumber;
        /// <summary>
        /// Set from outside; the AlternateNumberId rule reports it only when the id is not blank.
        /// </summary>
        private bool _isDuplicate;

        #endregion Field Members

        #region Properties

        //Either these properties or entity should be defined to maintain the outgoing model object

        public string VadId
        {
            get { return Entity != null ? Entity.VadId : null; }
            set
            {
                // Without an entity the value is discarded and no notification is raised; the same
                // holds for each entity-backed setter below.
                if (Entity != null)
                {
                    // The partial hook may rewrite the value before it is compared; if it has no
                    // implementation the call is removed at compile time.
                    OnVadIdChanging(ref value);

                    // object.Equals also handles null, so going from null to null counts as no
                    // change and leaves the dirty flag alone.
                    if (!object.Equals(Entity.VadId, value))
                    {
                        Entity.VadId = value;
                        AddConditionalIsDirty();
                        OnVadIdChanged();
                    }

                    // Raised even when nothing changed, so bindings re-read a value the Changing
                    // hook may have altered.
                    RaisePropertyChanged(() => VadId);
                }
            }
        }

        public string PtrId
        {
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    OnPtrIdChanging(ref value);

                    // Same pattern as VadId: dirty flag and Changed hook only on a real change.
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                        OnPtrIdChanged();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string AlternateNumberId
        {
            get { return Entity != null ? Entity.AlternateNumberId : null; }
            set
            {
                if (Entity != null)
                {
                    OnAlternateNumberIdChanging(ref value);

                    // A change here is checked by the blank and duplicate rule registered in
                    // CreateValidations.
                    if (!object.Equals(Entity.AlternateNumberId, value))
                    {
                        Entity.AlternateNumberId = value;
                        AddConditionalIsDirty();
                        OnAlternateNumberIdChanged();
                    }

                    RaisePropertyChanged(() => AlternateNumberId);
                }
            }
        }

        public string AlternateNumber
        {
            get { return Entity != null ? Entity.AlternateNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnAlternateNumberChanging(ref value);

                    // Checked by the non-blank rule registered in CreateValidations.
                    if (!object.Equals(Entity.AlternateNumber, value))
                    {
                        Entity.AlternateNumber = value;
                        AddConditionalIsDirty();
                        OnAlternateNumberChanged();
                    }

                    RaisePropertyChanged(() => AlternateNumber);
                }
            }
        }

        public bool Deleted
        {
            // Reads as false when there is no entity.
            get { return Entity != null ? Entity.Deleted : false; }
            set
            {
                if (Entity != null)
                {
                    OnDeletedChanging(ref value);

                    if (!object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                        OnDeletedChanged();
                    }

                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        public string AlternateNumberType
        {
            get
            {
                return _alternateNumberType;
            }
            set
            {
                Set(() => AlternateNumberType, ref _alternateNumberType, value);
            }
        }

        /// <summary>
        /// Gets / sets SelectedAlternativeNumber
        /// </summary>
        public MaintenanceAttributeLookupViewModel SelectedAlternativeNumber
        {
            get
            {
                return _selectedAlternativeNumber;
            }
            set
            {
                // For example, choosing a lookup whose AttributeName is "X" sets
                // AlternateNumberType to "X", and clearing the selection sets it to null.
                if (Set(() => SelectedAlternativeNumber, ref _selectedAlternativeNumber, value))
                {
                    AlternateNumberType = SelectedAlternativeNumber != null ? SelectedAlternativeNumber.AttributeName : null;
                }
            }
        }

        public bool IsDuplicate
        {
            get
            {
                return _isDuplicate;
            }
            set
            {
                Set(() => IsDuplicate, ref _isDuplicate, value);
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Wraps an alternate number whose changes are reported to the given action.
        /// </summary>
        public ComponentAlternateNumberDetailViewModel(ComponentAlternateNumberDetail entity, INavigationContext context, Action valueChanged)
            : base(entity, context, false, true, true)
        {
            // Keeps the owner's callback, which RaiseValueChanged invokes.
            _valueChanged = valueChanged;
            OnCreated();

            // Runs after the callback is stored so that the validation rules exist once
            // construction ends.
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new empty entity and passes the caller's isStartMarkingDirty through to the
        /// base.
        /// </summary>
        public ComponentAlternateNumberDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentAlternateNumberDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();

            OnInitialised();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Calls the stored callback if one was given; the second constructor leaves it null.
        /// </summary>
        private void RaiseValueChanged()
        {
            if (_valueChanged != null)
            {
                _valueChanged();
            }
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void CreateValidations()
        {
            // A blank id wins over a duplicate, so a blank duplicate shows only the blank message;
            // an empty string means the value is valid.
            AddPropertyValidation(() => AlternateNumberId, () => string.IsNullOrWhiteSpace(AlternateNumberId) ? "Alternative part type cannot be blank." : IsDuplicate ? "Alternate part type already exists." : string.Empty);
            AddPropertyValidation(() => AlternateNumber, () => string.IsNullOrWhiteSpace(AlternateNumber) ? "Alternative part value cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Cleans up the selected lookup and drops the callback so this wrapper no longer holds the
        /// owner's delegate.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedAlternativeNumber != null)
            {
                _selectedAlternativeNumber.Cleanup();
                _selectedAlternativeNumber = null;
            }

            _valueChanged = null;

            base.Cleanup();
        }

        #endregion Methods
        /// <summary>
        /// Optional hooks used by the setters; any that are not implemented are removed along with
        /// their calls.
        /// </summary>
        partial void OnVadIdChanging(ref string value);
        partial void OnVadIdChanged();
        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanged();
        partial void OnAlternateNumberIdChanging(ref string value);
        partial void OnAlternateNumberIdChanged();
        partial void OnAlternateNumberChanging(ref string value);
        partial void OnAlternateNumberChanged();
        partial void OnDeletedChanging(ref bool value);
        partial void OnDeletedChanged();
    }
}
