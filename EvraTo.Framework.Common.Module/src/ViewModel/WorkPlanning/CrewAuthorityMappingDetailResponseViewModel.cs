/*
 * Wraps a CrewAuthorityMappingDetailResponse entity as a bindable view model. Each entity property
 * reads through to the entity, falling back to null (or false) when no entity is attached, and
 * writes back to it. Every setter runs a partial Changing hook that may rewrite the value. It then
 * stores the value, marks it dirty and calls the Changed hook only on a real change, and raises
 * PropertyChanged either way. On top of the entity it keeps state of its own: an IsSelected flag
 * that notifies an external callback, and a CrewFullName built once from the name fields during
 * construction.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class CrewAuthorityMappingDetailResponseViewModel : BaseEntityWrapper<CrewAuthorityMappingDetailResponse>
    {
        /// <summary>
        /// Callback invoked from the IsSelected setter when selection actually flips; being a
        /// public delegate field, assigning replaces any earlier handler while += combines them,
        /// and Cleanup sets it back to null.
        /// </summary>
        public Action OnIsSelectedItemChanged;

        /// <summary>
        /// Backing store for IsSelected; it is not part of the entity, so toggling it never touches
        /// entity data or calls AddConditionalIsDirty.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Written only in OnInitialised and never by the name setters, so it reflects the names as
        /// they were at construction; it stays null when both names were blank then.
        /// </summary>
        private string _crewFullName;

        #region Entity members

        /// <summary>
        /// Every entity-backed property below follows this same shape, so a change to the pattern
        /// here should be mirrored in all of them.
        /// </summary>
        public String RankId
        {
            get
            {
                // With no entity attached the wrapper reports null rather than throwing, so
                // bindings can read it before an entity is present.
                return (this.Entity != null ? this.Entity.RankId : null);
            }
            set
            {
                // Writes with no entity are dropped entirely: no hook runs and no PropertyChanged
                // is raised.
                if (this.Entity != null)
                {
                    // The Changing hook gets the value by ref and may replace it, so the equality
                    // check and the store below see the hook's result, not necessarily what the
                    // caller passed.
                    OnRankIdChanging(ref value);
                    // object.Equals handles null on either side, so setting null over null, or the
                    // same text again, skips the store, the dirty mark and the Changed hook.
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        // Dirty tracking runs only after the entity holds the new value and only
                        // on a real change.
                        this.AddConditionalIsDirty();
                        OnRankIdChanged();
                    }

                    // Raised even when the value was unchanged, so bindings re-read the property
                    // on every assignment while an entity is attached.
                    this.RaisePropertyChanged(() => this.RankId);
                }
            }
        }
        public String RankDescription
        {
            get
            { 
                return (this.Entity != null ? this.Entity.RankDescription : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnRankDescriptionChanging(ref value);             
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                        OnRankDescriptionChanged();
                    }

                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }
        public String RankShortCode
        {
            get
            { 
                return (this.Entity != null ? this.Entity.RankShortCode : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnRankShortCodeChanging(ref value);             
                    if (!object.Equals(this.Entity.RankShortCode, value))
                    {
                        this.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                        OnRankShortCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }
        public String DepartmentShortName
        {
            get
            { 
                return (this.Entity != null ? this.Entity.DepartmentShortName : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnDepartmentShortNameChanging(ref value);             
                    if (!object.Equals(this.Entity.DepartmentShortName, value))
                    {
                        this.Entity.DepartmentShortName = value;
                        this.AddConditionalIsDirty();
                        OnDepartmentShortNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.DepartmentShortName);
                }
            }
        }
        public String DepartmentName
        {
            get
            { 
                return (this.Entity != null ? this.Entity.DepartmentName : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnDepartmentNameChanging(ref value);             
                    if (!object.Equals(this.Entity.DepartmentName, value))
                    {
                        this.Entity.DepartmentName = value;
                        this.AddConditionalIsDirty();
                        OnDepartmentNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }
        public String CrewFirstName
        {
            get
            { 
                return (this.Entity != null ? this.Entity.CrewFirstName : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCrewFirstNameChanging(ref value);             
                    if (!object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                        OnCrewFirstNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }
        public String CrewMiddleName
        {
            get
            { 
                return (this.Entity != null ? this.Entity.CrewMiddleName : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCrewMiddleNameChanging(ref value);             
                    if (!object.Equals(this.Entity.CrewMiddleName, value))
                    {
                        this.Entity.CrewMiddleName = value;
                        this.AddConditionalIsDirty();
                        OnCrewMiddleNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }
        public String CrewLastName
        {
            get
            { 
                return (this.Entity != null ? this.Entity.CrewLastName : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCrewLastNameChanging(ref value);             
                    if (!object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                        OnCrewLastNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }
        /// <summary>
        /// For the nullable dates object.Equals compares boxed values: two nulls are equal, a null
        /// and a date are not, and two dates are equal when their DateTime values match, so
        /// reassigning the same moment is not treated as a change.
        /// </summary>
        public DateTime? CrewSignOn
        {
            get
            { 
                return (this.Entity != null ? this.Entity.CrewSignOn : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCrewSignOnChanging(ref value);             
                    if (!object.Equals(this.Entity.CrewSignOn, value))
                    {
                        this.Entity.CrewSignOn = value;
                        this.AddConditionalIsDirty();
                        OnCrewSignOnChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewSignOn);
                }
            }
        }
        public DateTime? CrewDueRelief
        {
            get
            { 
                return (this.Entity != null ? this.Entity.CrewDueRelief : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCrewDueReliefChanging(ref value);             
                    if (!object.Equals(this.Entity.CrewDueRelief, value))
                    {
                        this.Entity.CrewDueRelief = value;
                        this.AddConditionalIsDirty();
                        OnCrewDueReliefChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewDueRelief);
                }
            }
        }
        public String CrewId
        {
            get
            { 
                return (this.Entity != null ? this.Entity.CrewId : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCrewIdChanging(ref value);             
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }
        public String CrewIdTemp
        {
            get
            { 
                return (this.Entity != null ? this.Entity.CrewIdTemp : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCrewIdTempChanging(ref value);             
                    if (!object.Equals(this.Entity.CrewIdTemp, value))
                    {
                        this.Entity.CrewIdTemp = value;
                        this.AddConditionalIsDirty();
                        OnCrewIdTempChanged();
                    }

                    this.RaisePropertyChanged(() => this.CrewIdTemp);
                }
            }
        }
        public String MlaId
        {
            get
            { 
                return (this.Entity != null ? this.Entity.MlaId : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnMlaIdChanging(ref value);             
                    if (!object.Equals(this.Entity.MlaId, value))
                    {
                        this.Entity.MlaId = value;
                        this.AddConditionalIsDirty();
                        OnMlaIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.MlaId);
                }
            }
        }
        public String CamId
        {
            get
            { 
                return (this.Entity != null ? this.Entity.CamId : null);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnCamIdChanging(ref value);             
                    if (!object.Equals(this.Entity.CamId, value))
                    {
                        this.Entity.CamId = value;
                        this.AddConditionalIsDirty();
                        OnCamIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.CamId);
                }
            }
        }
        public bool IsMapped
        {
            get
            { 
                // Unlike the string properties, a missing entity reads as false, so an unattached
                // row shows as not mapped.
                return (this.Entity != null ? this.Entity.IsMapped : false);
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsMappedChanging(ref value);             
                    // Both bools are boxed for object.Equals, but the result is plain value
                    // equality: true over true is not a change.
                    if (!object.Equals(this.Entity.IsMapped, value))
                    {
                        this.Entity.IsMapped = value;
                        this.AddConditionalIsDirty();
                        OnIsMappedChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsMapped);
                }
            }
        }

        #endregion



        #region Wrapper Members

        /// <summary>
        /// Selection lives on the wrapper, not the entity, so changing it does not mark the row
        /// dirty.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set is used as a condition and reports whether it stored a different value, so
                // the callback fires once per real transition and not when the same value is
                // assigned again.
                if (Set(() => this.IsSelected, ref _isSelected, value))
                {
                    // The null-conditional call tolerates having no subscriber, for instance after
                    // Cleanup has cleared the field.
                    this.OnIsSelectedItemChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Read-only, with no setter; OnInitialised forms it and raises its change notification.
        /// </summary>
        public String CrewFullName
        {
            get { return _crewFullName; }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Creates the wrapper around a fresh entity, passing true to the base where the other
        /// constructor passes false, and runs OnCreated before OnInitialised.
        /// </summary>
        public CrewAuthorityMappingDetailResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new CrewAuthorityMappingDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity; OnCreated is not called on this path, only OnInitialised, so
        /// the full name is built from the entity's current names.
        /// </summary>
        public CrewAuthorityMappingDetailResponseViewModel(CrewAuthorityMappingDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion
        #region User Code



        /// <summary>
        /// Builds CrewFullName as "Last, First" when both names are non-blank, otherwise from
        /// whichever one is non-blank: LastName "Doe" and FirstName "Jo" give "Doe, Jo", while
        /// LastName "Doe" with FirstName "  " gives "Doe". Names are read through the wrapper
        /// properties, so a missing entity makes both checks fail and no branch runs, leaving the
        /// field unchanged.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(this.CrewLastName) && !string.IsNullOrWhiteSpace(this.CrewFirstName))
            {
                this._crewFullName = this.CrewLastName + ", " + this.CrewFirstName;
            }
            else if (!string.IsNullOrWhiteSpace(this.CrewLastName))
            {
                this._crewFullName = this.CrewLastName;
            }
            else if (!string.IsNullOrWhiteSpace(this.CrewFirstName))
            {
                this._crewFullName = this.CrewFirstName;
            }

            // Raised unconditionally, since CrewFullName has no setter that could notify bindings.
            this.RaisePropertyChanged(() => this.CrewFullName);
        }
        /// <summary>
        /// Detaches the selection callback so this wrapper no longer holds a reference to the
        /// subscriber, then lets the base class finish its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.OnIsSelectedItemChanged != null)
            {
                this.OnIsSelectedItemChanged = null;
            }
            base.Cleanup();
        }


        #endregion
        /// <summary>
        /// Partial hooks for each entity property; when no implementation exists, calls to them do
        /// nothing. The Changing hooks run before the equality check and can alter the value, while
        /// the Changed hooks run only after a real change has been stored and marked dirty.
        /// </summary>
        partial void OnRankIdChanging(ref String value);
        partial void OnRankIdChanged();
        partial void OnRankDescriptionChanging(ref String value);
        partial void OnRankDescriptionChanged();
        partial void OnRankShortCodeChanging(ref String value);
        partial void OnRankShortCodeChanged();
        partial void OnDepartmentShortNameChanging(ref String value);
        partial void OnDepartmentShortNameChanged();
        partial void OnDepartmentNameChanging(ref String value);
        partial void OnDepartmentNameChanged();
        partial void OnCrewFirstNameChanging(ref String value);
        partial void OnCrewFirstNameChanged();
        partial void OnCrewMiddleNameChanging(ref String value);
        partial void OnCrewMiddleNameChanged();
        partial void OnCrewLastNameChanging(ref String value);
        partial void OnCrewLastNameChanged();
        partial void OnCrewSignOnChanging(ref DateTime? value);
        partial void OnCrewSignOnChanged();
        partial void OnCrewDueReliefChanging(ref DateTime? value);
        partial void OnCrewDueReliefChanged();
        partial void OnCrewIdChanging(ref String value);
        partial void OnCrewIdChanged();
        partial void OnCrewIdTempChanging(ref String value);
        partial void OnCrewIdTempChanged();
        partial void OnMlaIdChanging(ref String value);
        partial void OnMlaIdChanged();
        partial void OnCamIdChanging(ref String value);
        partial void OnCamIdChanged();
        /// <summary>
        /// As with the other properties, the Changing hook runs on every write to an attached
        /// entity, even when the value then turns out to be unchanged.
        /// </summary>
        partial void OnIsMappedChanging(ref bool value);
        partial void OnIsMappedChanged();
    }
}
