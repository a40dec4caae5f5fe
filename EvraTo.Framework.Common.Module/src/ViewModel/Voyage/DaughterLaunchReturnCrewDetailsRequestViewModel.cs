/*
 * Wraps one crew details request entity for data binding, passing each property through to a new
 * entity created in the constructor. Every entity-backed setter does nothing while Entity is null.
 * Otherwise it runs the same steps in order: a Changing hook that may rewrite the value, an
 * equality check, the write to the entity, AddConditionalIsDirty, a Changed hook, and then a
 * property-changed notification. IsSelected and IsInViewMode are held in fields rather than on the
 * entity. Callers can attach handlers to the OnSelected and RaiseOnNotesChange delegate fields,
 * and Cleanup clears both before the base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class DaughterLaunchReturnCrewDetailsRequestViewModel : BaseEntityWrapper<DaughterLaunchReturnCrewDetailsRequest>
    {
        #region Fields
        /// <summary>
        /// Backing field for IsSelected. It lives on the view model, not on the entity, so its
        /// value is never written to the request.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Backing field for IsInViewMode. Like _isSelected, it is kept outside the entity.
        /// </summary>
        private bool _isInViewMode;
        #endregion

        #region ----------- PROPERTIES -------------
        /// <inheritdoc />
        public string PdcId
        {
            // Returns null while no entity is attached, so bindings read an empty value instead of
            // failing. The other string getters follow the same rule.
            get { return Entity != null ? Entity.PdcId : null;}
            set
            {
                // When Entity is null, the assignment is dropped without any hook, dirty mark or
                // notification. Every entity-backed setter in the class follows this pattern.
                if (Entity != null)
                {
                    // The Changing hook takes the value by ref, so it can normalise or replace the
                    // incoming value before the comparison below. The comparison then uses the
                    // replaced value.
                    OnPdcIdChanging(ref value);
                    // object.Equals compares strings by value and treats null as equal to null.
                    // Assigning the current value again therefore skips the write, the dirty mark
                    // and the Changed hook.
                    if (!object.Equals(Entity.PdcId, value))
                    {
                        Entity.PdcId = value;
                        // Called only after a real change. An assignment that leaves the value the
                        // same does not reach this line.
                        AddConditionalIsDirty();
                        OnPdcIdChanged();
                    }
                    // Raised on every assignment while an entity is present, even when the value
                    // did not change. Bound controls are refreshed with whatever the Changing hook
                    // left in place.
                    RaisePropertyChanged(() => PdcId);
                }
            }
        }

        /// <inheritdoc />
        public string PdlId
        {
            get { return Entity != null ? Entity.PdlId : null;}
            set
            {
                if (Entity != null)
                {
                    OnPdlIdChanging(ref value);
                    if (!object.Equals(Entity.PdlId, value))
                    {
                        Entity.PdlId = value;
                        AddConditionalIsDirty();
                        OnPdlIdChanged();
                    }
                    RaisePropertyChanged(() => PdlId);
                }
            }
        }

        /// <inheritdoc />
        public string CrewTypeId
        {
            get { return Entity != null ? Entity.CrewTypeId : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewTypeIdChanging(ref value);
                    if (!object.Equals(Entity.CrewTypeId, value))
                    {
                        Entity.CrewTypeId = value;
                        AddConditionalIsDirty();
                        OnCrewTypeIdChanged();
                    }
                    RaisePropertyChanged(() => CrewTypeId);
                }
            }
        }

        /// <inheritdoc />
        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null;}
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

        /// <inheritdoc />
        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null;}
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <inheritdoc />
        public string ThirdPartyIdentityNo
        {
            get { return Entity != null ? Entity.ThirdPartyIdentityNo : null;}
            set
            {
                if (Entity != null)
                {
                    OnThirdPartyIdentityNoChanging(ref value);
                    if (!object.Equals(Entity.ThirdPartyIdentityNo, value))
                    {
                        Entity.ThirdPartyIdentityNo = value;
                        AddConditionalIsDirty();
                        OnThirdPartyIdentityNoChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyIdentityNo);
                }
            }
        }

        /// <inheritdoc />
        public string ThirdPartyName
        {
            get { return Entity != null ? Entity.ThirdPartyName : null;}
            set
            {
                if (Entity != null)
                {
                    OnThirdPartyNameChanging(ref value);
                    if (!object.Equals(Entity.ThirdPartyName, value))
                    {
                        Entity.ThirdPartyName = value;
                        AddConditionalIsDirty();
                        OnThirdPartyNameChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyName);
                }
            }
        }

        /// <inheritdoc />
        public string ThirdPartyCompany
        {
            get { return Entity != null ? Entity.ThirdPartyCompany : null;}
            set
            {
                if (Entity != null)
                {
                    OnThirdPartyCompanyChanging(ref value);
                    if (!object.Equals(Entity.ThirdPartyCompany, value))
                    {
                        Entity.ThirdPartyCompany = value;
                        AddConditionalIsDirty();
                        OnThirdPartyCompanyChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyCompany);
                }
            }
        }

        /// <inheritdoc />
        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null;}
            set
            {
                if (Entity != null)
                {
                    OnNotesChanging(ref value);
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                        // Unlike the other Changed calls, this one has a body in this class. It
                        // invokes the RaiseOnNotesChange delegate, so subscribers hear only about
                        // real changes to Notes.
                        OnNotesChanged();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <inheritdoc />
        public bool IsDeleted
        {
            // When no entity is attached this reads default(bool), which is false. A missing
            // entity therefore looks the same as a row that is not deleted.
            get { return Entity != null ? Entity.IsDeleted : default(bool);}
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // IsDeleted is a bool, so both sides are boxed, and object.Equals compares
                    // them by value. A false-to-false assignment still counts as no change.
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

        /// <inheritdoc />
        public string DaughterVesselId
        {
            get { return Entity != null ? Entity.DaughterVesselId : null;}
            set
            {
                if (Entity != null)
                {
                    OnDaughterVesselIdChanging(ref value);
                    if (!object.Equals(Entity.DaughterVesselId, value))
                    {
                        Entity.DaughterVesselId = value;
                        AddConditionalIsDirty();
                        OnDaughterVesselIdChanged();
                    }
                    RaisePropertyChanged(() => DaughterVesselId);
                }
            }
        }

        /// <inheritdoc />
        public string MotherVesselId
        {
            get { return Entity != null ? Entity.MotherVesselId : null;}
            set
            {
                if (Entity != null)
                {
                    OnMotherVesselIdChanging(ref value);
                    if (!object.Equals(Entity.MotherVesselId, value))
                    {
                        Entity.MotherVesselId = value;
                        AddConditionalIsDirty();
                        OnMotherVesselIdChanged();
                    }
                    RaisePropertyChanged(() => MotherVesselId);
                }
            }
        }

        /// <inheritdoc />
        public string CrewIdTp
        {
            get { return Entity != null ? Entity.CrewIdTp : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewIdTpChanging(ref value);
                    if (!object.Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                        OnCrewIdTpChanged();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        /// <inheritdoc />
        public string ThirdPartyPosition
        {
            get { return Entity != null ? Entity.ThirdPartyPosition : null;}
            set
            {
                if (Entity != null)
                {
                    OnThirdPartyPositionChanging(ref value);
                    if (!object.Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        OnThirdPartyPositionChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyPosition);
                }
            }
        }

        /// <inheritdoc />
        public string DepartmentId
        {
            get { return Entity != null ? Entity.DepartmentId : null;}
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

        /// <inheritdoc />
        public string SetId
        {
            get { return Entity != null ? Entity.SetId : null;}
            set
            {
                if (Entity != null)
                {
                    OnSetIdChanging(ref value);
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                        OnSetIdChanged();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        /// <inheritdoc />
        public string CrewForeName
        {
            get { return Entity != null ? Entity.CrewForeName : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewForeNameChanging(ref value);
                    if (!object.Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                        OnCrewForeNameChanged();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        /// <inheritdoc />
        public string CrewSurName
        {
            get { return Entity != null ? Entity.CrewSurName : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewSurNameChanging(ref value);
                    if (!object.Equals(Entity.CrewSurName, value))
                    {
                        Entity.CrewSurName = value;
                        AddConditionalIsDirty();
                        OnCrewSurNameChanged();
                    }
                    RaisePropertyChanged(() => CrewSurName);
                }
            }
        }

        /// <inheritdoc />
        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null;}
            set
            {
                if (Entity != null)
                {
                    OnCrewMiddleNameChanging(ref value);
                    if (!object.Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                        OnCrewMiddleNameChanged();
                    }
                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        /// <inheritdoc />
        public string CrewName
        {
            get
            {
                // CrewName has its own entity value, like any other field. OnInitialised also
                // assigns it from the name parts, and that assignment goes through the setter
                // below.
                return Entity != null ? Entity.CrewName : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnCrewNameChanging(ref value);
                    if (!object.Equals(Entity.CrewName, value))
                    {
                        // The derived full name from OnInitialised is written here. It is handled
                        // like an edited value, so it passes through AddConditionalIsDirty and the
                        // Changed hook.
                        Entity.CrewName = value;
                        AddConditionalIsDirty();
                        OnCrewNameChanged();
                    }
                    RaisePropertyChanged(() => CrewName);
                }
            }
        }

        /// <inheritdoc />
        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null;}
            set
            {
                if (Entity != null)
                {
                    OnRankDescriptionChanging(ref value);
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                        OnRankDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <inheritdoc />
        public string DepartmentName
        {
            get { return Entity != null ? Entity.DepartmentName : null;}
            set
            {
                if (Entity != null)
                {
                    OnDepartmentNameChanging(ref value);
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                        OnDepartmentNameChanged();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // OnIsSelectedChanged runs only when Set returns true. Reassigning the same
                // selection state does not trigger it.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// A public delegate field rather than an event, so any holder can replace or clear it.
        /// Cleanup sets it to null.
        /// </summary>
        public Action OnSelected;
        /// <summary>
        /// Invokes OnSelected only when a handler is attached. This avoids a null invocation when
        /// no handler is set.
        /// </summary>
        private void RaiseOnSelected()
        {
            if (OnSelected != null)
            {
                OnSelected();
            }
        }

        /// <summary>
        /// Held only in _isInViewMode. It has no Changing or Changed hook and is not stored on
        /// Entity.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }
        #endregion

        #region ----------- CONSTRUCTORS-------------

        /// <summary>
        /// Always starts from a fresh DaughterLaunchReturnCrewDetailsRequest. The caller supplies
        /// isStartMarkingDirty, and the base constructor also receives two fixed true arguments.
        /// </summary>
        public DaughterLaunchReturnCrewDetailsRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DaughterLaunchReturnCrewDetailsRequest(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised. Anything it sets on the entity is therefore
            // visible when CrewName is derived.
            OnCreated();

            // NOTE: Calls the initialised method when its initialised
            OnInitialised();
        }

        #endregion

        #region ------------- METHODS -------------

        /// <summary>
        /// Call after initialised
        /// </summary>
        private void OnInitialised()
        {
            // Derives CrewName only when an entity exists. Without this guard, the CrewName setter
            // would ignore the assignment anyway.
            if (Entity != null)
            {
                // Assigns through the property, not the entity, so the CrewName Changing hook,
                // equality check and notification all apply. If the name parts are blank at this
                // point, CrewName becomes string.Empty.
                CrewName = GetFullName();
            }
        }
        /// <summary>
        /// Builds a surname-first display name from the three name properties. It returns
        /// string.Empty unless both forename and surname contain non-whitespace text.
        /// </summary>
        private string GetFullName()
        {
            // All three parts present gives "surname, forename middle". For example, surname X,
            // forename Y and middle name Z give "X, Y Z".
            if (!string.IsNullOrWhiteSpace(CrewForeName) && !string.IsNullOrWhiteSpace(CrewSurName) && !string.IsNullOrWhiteSpace(CrewMiddleName))
            {
                return CrewSurName + ", " + CrewForeName + " " + CrewMiddleName;
            }
            // When the middle name is null, empty or whitespace, it is left out. Surname X and
            // forename Y give "X, Y".
            if (!string.IsNullOrWhiteSpace(CrewForeName) && !string.IsNullOrWhiteSpace(CrewSurName) && string.IsNullOrWhiteSpace(CrewMiddleName))
            {
                return CrewSurName + ", " + CrewForeName;
            }
            // Reached when the forename or the surname is blank, whatever the middle name holds. A
            // name with only a surname therefore gives string.Empty rather than a partial string.
            return string.Empty;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Public delegate invoked after Notes really changes. It is a field, so assigning it
        /// replaces any earlier handler instead of adding to it.
        /// </summary>
        public Action RaiseOnNotesChange;
        /// <summary>
        /// Runs from the Notes setter after the entity value is written and marked dirty. Handlers
        /// therefore see the new Notes value.
        /// </summary>
        private void OnNotesChanged()
        {
            if (RaiseOnNotesChange != null)
            {
                RaiseOnNotesChange();
            }
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Drops both delegate fields so this view model keeps no handler references. It then
        /// passes control to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OnSelected != null)
            {
                // Clears the selection callback. Once cleared, RaiseOnSelected does nothing.
                OnSelected = null;
            }

            if (RaiseOnNotesChange != null)
            {
                // Clears the notes callback. Later changes to Notes no longer notify any handler.
                RaiseOnNotesChange = null;
            }
            // Runs after the delegates are cleared, so no handler set on this view model is
            // invoked during base cleanup.
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Partial hooks called by the property setters. A hook with no body in the class does
        /// nothing at its call site. Each Changing hook can replace the incoming value through its
        /// ref parameter. There is no partial Changed hook for Notes, because OnNotesChanged has a
        /// body earlier in the class.
        /// </summary>
        partial void OnPdcIdChanging(ref string value);
        partial void OnPdcIdChanged();
        partial void OnPdlIdChanging(ref string value);
        partial void OnPdlIdChanged();
        partial void OnCrewTypeIdChanging(ref string value);
        partial void OnCrewTypeIdChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnThirdPartyIdentityNoChanging(ref string value);
        partial void OnThirdPartyIdentityNoChanged();
        partial void OnThirdPartyNameChanging(ref string value);
        partial void OnThirdPartyNameChanged();
        partial void OnThirdPartyCompanyChanging(ref string value);
        partial void OnThirdPartyCompanyChanged();
        partial void OnNotesChanging(ref string value);
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnDaughterVesselIdChanging(ref string value);
        partial void OnDaughterVesselIdChanged();
        partial void OnMotherVesselIdChanging(ref string value);
        partial void OnMotherVesselIdChanged();
        partial void OnCrewIdTpChanging(ref string value);
        partial void OnCrewIdTpChanged();
        partial void OnThirdPartyPositionChanging(ref string value);
        partial void OnThirdPartyPositionChanged();
        partial void OnDepartmentIdChanging(ref string value);
        partial void OnDepartmentIdChanged();
        partial void OnSetIdChanging(ref string value);
        partial void OnSetIdChanged();
        partial void OnCrewForeNameChanging(ref string value);
        partial void OnCrewForeNameChanged();
        partial void OnCrewSurNameChanging(ref string value);
        partial void OnCrewSurNameChanged();
        partial void OnCrewMiddleNameChanging(ref string value);
        partial void OnCrewMiddleNameChanged();
        partial void OnCrewNameChanging(ref string value);
        partial void OnCrewNameChanged();
        partial void OnRankDescriptionChanging(ref string value);
        partial void OnRankDescriptionChanged();
        partial void OnDepartmentNameChanging(ref string value);
        partial void OnDepartmentNameChanged();
    }
}
