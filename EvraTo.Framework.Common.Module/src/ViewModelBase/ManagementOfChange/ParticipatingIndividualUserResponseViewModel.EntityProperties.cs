/*
 * Wraps a ParticipatingIndividualUserResponse entity for binding, with each entity-backed property
 * reading from and writing to Entity. Constructors pass the entity to the base wrapper and then
 * call OnInitialised once. That call copies AllowDelete into IsEditable and splits ReferenceType
 * into ParticipatingIndividualUserReference entries. IsSelected lives in a backing field, not on
 * the entity, and every request passes through OnIsSelectChanging, which reads _isEditable. An
 * actual change of selection invokes the ExternalChanges delegate. Each setter calls a Changing
 * hook that may rewrite the value by ref and a Changed hook, and every one of these hooks has an
 * empty body here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ManagementOfChange
{
    /// <summary>
    /// Editable wrapper over a ParticipatingIndividualUserResponse entity. Each property forwards
    /// to the entity with change notification and dirty marking. Selection is gated by IsEditable,
    /// which comes from AllowDelete.
    /// </summary>
    public partial class ParticipatingIndividualUserResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.ManagementOfChange.ParticipatingIndividualUserResponse>
    {



        /// <summary>
        /// The setter never calls AddConditionalIsDirty and never writes to Entity, so selection
        /// state is not part of the wrapped entity.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The hook runs before Set, so Set compares the coerced value. Selecting a
                // non-editable entry that is already unselected therefore changes nothing and
                // raises neither IsSelected nor ExternalChanges.
                OnIsSelectChanging(ref value);
                // Worked case: with _isEditable true and _isSelected false, a request for true
                // stays true, Set stores it and returns true, and ExternalChanges fires. With
                // _isEditable false the same request arrives here as false, Set finds no
                // difference and returns false.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Only an actual change reaches the ExternalChanges callback, so setting the
                    // same selection again does not notify the host.
                    OnSelectedpropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gates selection. Setting it to false does not clear a selection that already exists.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                // UpdateIsEditable writes this during initialisation, and it may also be set
                // directly later. OnIsSelectChanging reads the field at the moment of each
                // request, so a later change here affects only future selections.
                Set(() => IsEditable, ref _isEditable, value);
            }
        }

        /// <summary>
        /// This is a plain List, so it raises no notification for items added after it is assigned.
        /// CreateReferenceListing assigns an empty list through this setter first and only then
        /// appends to it.
        /// </summary>
        public List<ParticipatingIndividualUserReference> ReferenceListing
        {
            get { return _referenceListing; }
            set { Set(() => ReferenceListing, ref _referenceListing, value); }
        }

        /// <summary>
        /// All entity-backed properties follow this pattern. With no Entity, the getter returns
        /// null (false for bools) and the setter is ignored without any notification. The Changing
        /// hook may replace the value by ref before comparison. Dirty marking and the Changed hook
        /// run only on a real change, while PropertyChanged is raised on every set.
        /// </summary>
        public string MsaId
        {
            get
            {
                // A wrapper with no Entity reports null here, like every string property in this
                // class.
                return Entity != null ? Entity.MsaId : default(string);
            }
            set
            {
                // The Entity check comes before the Changing hook, so with no entity the hook is
                // never called either.
                if (Entity != null)
                {
                    // The hook runs before the comparison, so whatever value it leaves is the one
                    // that is compared, stored and reported.
                    OnMsaIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so setting null over null does not
                    // mark the entity dirty.
                    if (!object.Equals(Entity.MsaId, value))
                    {
                        Entity.MsaId = value;
                        AddConditionalIsDirty();

                        // The Changed hook runs after the entity already holds the new value and
                        // after AddConditionalIsDirty has been called.
                        OnMsaIdChanged();
                    }

                    RaisePropertyChanged(() => MsaId);
                }
            }
        }

        /// <summary>
        /// MclId and MsaId are the only properties whose hooks are public. All other hooks are
        /// private.
        /// </summary>
        public string MclId
        {
            get
            {
                return Entity != null ? Entity.MclId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnMclIdChanging(ref value);
                    if (!object.Equals(Entity.MclId, value))
                    {
                        Entity.MclId = value;
                        AddConditionalIsDirty();

                        OnMclIdChanged();
                    }

                    RaisePropertyChanged(() => MclId);
                }
            }
        }

        public string TypeId
        {
            get
            {
                return Entity != null ? Entity.TypeId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnTypeIdChanging(ref value);
                    if (!object.Equals(Entity.TypeId, value))
                    {
                        Entity.TypeId = value;
                        AddConditionalIsDirty();

                        OnTypeIdChanged();
                    }

                    RaisePropertyChanged(() => TypeId);
                }
            }
        }

        /// <summary>
        /// Type and TypeId are separate entity fields. Setting either one leaves the other
        /// unchanged.
        /// </summary>
        public string Type
        {
            get
            {
                return Entity != null ? Entity.Type : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnTypeChanging(ref value);
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();

                        OnTypeChanged();
                    }

                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public string UserId
        {
            get
            {
                return Entity != null ? Entity.UserId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnUserIdChanging(ref value);
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();

                        OnUserIdChanged();
                    }

                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        public string ForeName
        {
            get
            {
                return Entity != null ? Entity.ForeName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnForeNameChanging(ref value);
                    if (!object.Equals(Entity.ForeName, value))
                    {
                        Entity.ForeName = value;
                        AddConditionalIsDirty();

                        OnForeNameChanged();
                    }

                    RaisePropertyChanged(() => ForeName);
                }
            }
        }

        public string MiddleName
        {
            get
            {
                return Entity != null ? Entity.MiddleName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnMiddleNameChanging(ref value);
                    if (!object.Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();

                        OnMiddleNameChanged();
                    }

                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }

        public string Surname
        {
            get
            {
                return Entity != null ? Entity.Surname : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnSurnameChanging(ref value);
                    if (!object.Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();

                        OnSurnameChanged();
                    }

                    RaisePropertyChanged(() => Surname);
                }
            }
        }

        public string UserName
        {
            get
            {
                return Entity != null ? Entity.UserName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnUserNameChanging(ref value);
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();

                        OnUserNameChanged();
                    }

                    RaisePropertyChanged(() => UserName);
                }
            }
        }

        public string PositionId
        {
            get
            {
                return Entity != null ? Entity.PositionId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnPositionIdChanging(ref value);
                    if (!object.Equals(Entity.PositionId, value))
                    {
                        Entity.PositionId = value;
                        AddConditionalIsDirty();

                        OnPositionIdChanged();
                    }

                    RaisePropertyChanged(() => PositionId);
                }
            }
        }

        /// <summary>
        /// Position and PositionId are stored independently, and no code here keeps them in step.
        /// </summary>
        public string Position
        {
            get
            {
                return Entity != null ? Entity.Position : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    if (!object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();

                        OnPositionChanged();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string CompanyId
        {
            get
            {
                return Entity != null ? Entity.CompanyId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyIdChanging(ref value);
                    if (!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();

                        OnCompanyIdChanged();
                    }

                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string CompanyName
        {
            get
            {
                return Entity != null ? Entity.CompanyName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyNameChanging(ref value);
                    if (!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();

                        OnCompanyNameChanged();
                    }

                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        /// <summary>
        /// Like the company and position pairs, DepartmentId and Department are written separately,
        /// and neither setter updates the other.
        /// </summary>
        public string DepartmentId
        {
            get
            {
                return Entity != null ? Entity.DepartmentId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentIdChanging(ref value);
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();

                        OnDepartmentIdChanged();
                    }

                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string Department
        {
            get
            {
                return Entity != null ? Entity.Department : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentChanging(ref value);
                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();

                        OnDepartmentChanged();
                    }

                    RaisePropertyChanged(() => Department);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnCrewIdChanging(ref value);
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();

                        OnCrewIdChanged();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // With no Entity this reads false, so a detached wrapper reports itself as not
                // deleted.
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // The boxed bools compare by value, so setting the same flag again does not
                    // mark dirty.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();

                        OnIsDeletedChanged();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Changing this does not touch IsEditable or the current selection.
        /// </summary>
        public bool AllowDelete
        {
            get
            {
                // With no Entity this reads false. UpdateIsEditable copies that value, which
                // leaves such an instance unable to be selected.
                return Entity != null ? Entity.AllowDelete : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    OnAllowDeleteChanging(ref value);
                    if (!object.Equals(Entity.AllowDelete, value))
                    {
                        Entity.AllowDelete = value;
                        AddConditionalIsDirty();

                        OnAllowDeleteChanged();
                    }

                    RaisePropertyChanged(() => AllowDelete);
                }
            }
        }

        /// <summary>
        /// This comma-separated text is read only at initialisation to build ReferenceListing.
        /// </summary>
        public string ReferenceType
        {
            get
            {
                // When this returns null, CreateReferenceListing adds nothing and ReferenceListing
                // stays null.
                return Entity != null ? Entity.ReferenceType : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnReferenceTypeChanging(ref value);
                    if (!object.Equals(Entity.ReferenceType, value))
                    {
                        Entity.ReferenceType = value;
                        AddConditionalIsDirty();

                        OnReferenceTypeChanged();
                    }

                    RaisePropertyChanged(() => ReferenceType);
                }
            }
        }

        /// <summary>
        /// Delegates to the three-argument overload with true, which then passes the given entity
        /// on to the base.
        /// </summary>
        public ParticipatingIndividualUserResponseViewModel(ParticipatingIndividualUserResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. IsEditable and ReferenceListing are derived from its
        /// AllowDelete and ReferenceType here. The shorter overload passes true for
        /// isStartMarkingDirty.
        /// </summary>
        public ParticipatingIndividualUserResponseViewModel(ParticipatingIndividualUserResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor has finished, so AllowDelete and
            // ReferenceType are read through the entity the base received.
            OnInitialised();
        }

        /// <summary>
        /// Delegates to the overload that creates a fresh ParticipatingIndividualUserResponse,
        /// passing true for isStartMarkingDirty.
        /// </summary>
        public ParticipatingIndividualUserResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new entity. OnCreated runs before OnInitialised, so anything it set on the
        /// entity would already be seen when IsEditable and the listing are derived.
        /// </summary>
        public ParticipatingIndividualUserResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ParticipatingIndividualUserResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated has an empty body, so this call currently has no effect. It is the point
            // where defaults could be placed on a new entity before derivation.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation, so IsEditable stays false and ReferenceListing stays null.
        /// Selection is refused for such an instance.
        /// </summary>
        public ParticipatingIndividualUserResponseViewModel()
        {
        }

        /// <summary>
        /// These hooks are public, so other code may call them directly. Being empty, such calls
        /// change nothing.
        /// </summary>
        public void OnMclIdChanging(ref string value)
        {
        }

        public void OnMclIdChanged()
        {
        }

        public void OnMsaIdChanging(ref string value)
        {
        }

        public void OnMsaIdChanged()
        {
        }

        /// <summary>
        /// The private hooks below are all empty. A body assigning to value would replace the
        /// incoming value before the setter compares it with the entity.
        /// </summary>
        private void OnCrewIdChanging(ref string value)
        {
        }

        private void OnCrewIdChanged()
        {
        }

        private void OnDepartmentChanging(ref string value)
        {
        }

        private void OnDepartmentChanged()
        {
        }

        private void OnDepartmentIdChanging(ref string value)
        {
        }

        private void OnDepartmentIdChanged()
        {
        }

        private void OnCompanyNameChanging(ref string value)
        {
        }

        private void OnCompanyNameChanged()
        {
        }

        private void OnCompanyIdChanging(ref string value)
        {
        }

        private void OnCompanyIdChanged()
        {
        }

        private void OnPositionChanging(ref string value)
        {
        }

        private void OnPositionChanged()
        {
        }

        private void OnPositionIdChanging(ref string value)
        {
        }

        private void OnPositionIdChanged()
        {
        }

        private void OnUserNameChanging(ref string value)
        {
        }

        private void OnUserNameChanged()
        {
        }

        private void OnSurnameChanging(ref string value)
        {
        }

        private void OnSurnameChanged()
        {
        }

        private void OnMiddleNameChanging(ref string value)
        {
        }

        private void OnMiddleNameChanged()
        {
        }

        private void OnForeNameChanging(ref string value)
        {
        }

        private void OnForeNameChanged()
        {
        }

        private void OnUserIdChanging(ref string value)
        {
        }

        private void OnUserIdChanged()
        {
        }

        private void OnTypeChanging(ref string value)
        {
        }

        private void OnTypeChanged()
        {
        }

        private void OnTypeIdChanging(ref string value)
        {
        }

        private void OnTypeIdChanged()
        {
        }

        /// <summary>
        /// Called only from the constructor that builds a new entity, between base construction and
        /// OnInitialised.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Runs once from each constructor that takes a context. Later changes to ReferenceType or
        /// AllowDelete neither rebuild the listing nor refresh IsEditable.
        /// </summary>
        private void OnInitialised()
        {
            // The two steps read separate entity values and write separate properties, so neither
            // depends on the other's result.
            UpdateIsEditable();
            // Worked case: a ReferenceType of "Task, Stakeholder" splits into "Task" and "
            // Stakeholder". Trimming gives two references, and their own ReferenceType setters
            // assign the colours #CCE4FC and #FFD4CC.
            CreateReferenceListing();
        }

        private void OnIsDeletedChanging(ref bool value)
        {
        }

        private void OnIsDeletedChanged()
        {
        }

        private void OnReferenceTypeChanging(ref string value)
        {
        }

        private void OnReferenceTypeChanged()
        {
        }

        private void OnAllowDeleteChanging(ref bool value)
        {
        }

        private void OnAllowDeleteChanged()
        {
        }

        /// <summary>
        /// IsEditable takes AllowDelete as read at initialisation only. A later change to
        /// AllowDelete does not reach IsEditable unless IsEditable is set directly.
        /// </summary>
        private void UpdateIsEditable()
        {
            // IsEditable starts false, so Set raises PropertyChanged here only when AllowDelete is
            // true.
            IsEditable = AllowDelete;
        }

        /// <summary>
        /// Coerces the requested selection: a request to select becomes false while the entry is
        /// not editable, so an entry that may not be deleted can never become selected. Deselecting
        /// always passes through unchanged.
        /// </summary>
        private void OnIsSelectChanging(ref bool value)
        {
            // Only a request to select is inspected. A request of false is never altered, so
            // deselecting always reaches Set unchanged.
            if (value)
            {
                // This reads the backing field rather than the IsEditable property, and both
                // return the same value.
                if (!_isEditable)
                    value = false;
            }
        }

        private void OnSelectedpropertyChanged()
        {
            // ExternalChanges is a public delegate field. RaiseExternalChanges invokes it only
            // when it is assigned, so an unassigned host is not an error.
            RaiseExternalChanges();
        }
    }
}
