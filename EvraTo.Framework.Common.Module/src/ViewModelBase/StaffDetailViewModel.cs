/*
 * Wraps a StaffDetail record so a view can bind to its crew, rank, department and acknowledgement
 * fields, passing each read and write through to the wrapped entity. Every property setter follows
 * the same path. A private Changing hook may rewrite the incoming value by reference, and the
 * result is compared with the stored one. Only a real difference is written, followed by
 * AddConditionalIsDirty and the Changed hook, and a property-changed notification is then raised
 * whether or not the value differed. The constructors choose between wrapping a supplied entity
 * and creating a fresh StaffDetail, and every hook method here has an empty body.
 */
using System;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no fields of its own; each property reads and writes through Entity from
    /// BaseEntityWrapper, so this class adds no storage beyond the wrapped StaffDetail.
    /// </summary>
    public class StaffDetailViewModel : BaseEntityWrapper<StaffDetail>
    {
        #region Public Properties
        public string CrwId
        {
            // Returns null instead of throwing when no entity is wrapped, so an empty wrapper
            // reads as null for every string property.
            get { return Entity != null ? Entity.CrwId : null; }
            set
            {
                // With no entity the assignment is dropped silently: nothing is stored, no dirty
                // mark is made and no notification is raised.
                if (Entity != null)
                {
                    // Runs before the comparison because the hook takes the value by reference and
                    // may replace it; the replaced value is what gets compared and stored.
                    OnCrwIdChanging(ref value);
                    // object.Equals compares string contents, so assigning "A" over a stored "A"
                    // skips the write, AddConditionalIsDirty and the Changed hook; null over null
                    // also counts as equal.
                    if (!object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                        OnCrwIdChanged();
                    }
                    // Sits outside the equality check, so a notification is raised on every
                    // assignment while an entity is wrapped, including the unchanged "A" over "A"
                    // case.
                    this.RaisePropertyChanged(() => CrwId);
                }
            }
        }

        /// <summary>
        /// Same setter sequence as CrwId: Changing hook, compare, write with AddConditionalIsDirty
        /// and Changed hook on a difference, then an unconditional notification.
        /// </summary>
        public string CrewForeName
        {
            get { return Entity != null ? Entity.CrewForeName : null; }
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
                    this.RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    OnCrewLastNameChanging(ref value);
                    if (!object.Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                        OnCrewLastNameChanged();
                    }
                    this.RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : null; }
            set
            {
                if (Entity != null)
                {
                    OnRnkIdChanging(ref value);
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                        OnRnkIdChanged();
                    }
                    this.RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnRankShortCodeChanging(ref value);
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                        OnRankShortCodeChanged();
                    }
                    this.RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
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
                    this.RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return Entity != null ? Entity.DepartmentShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    OnDepartmentShortCodeChanging(ref value);
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                        OnDepartmentShortCodeChanged();
                    }
                    this.RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public string DepartmentName
        {
            get { return Entity != null ? Entity.DepartmentName : null; }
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
                    this.RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public bool WorkInstructionUnderstood
        {
            // default here is false, so an empty wrapper reads as not understood, the same as a
            // stored false.
            get { return Entity != null ? Entity.WorkInstructionUnderstood : default; }
            set
            {
                if (Entity != null)
                {
                    OnWorkInstructionUnderstoodChanging(ref value);
                    // object.Equals compares the two boxed bool values, so setting true over true
                    // changes nothing on the entity but still notifies below.
                    if (!object.Equals(Entity.WorkInstructionUnderstood, value))
                    {
                        Entity.WorkInstructionUnderstood = value;
                        AddConditionalIsDirty();
                        OnWorkInstructionUnderstoodChanged();
                    }
                    this.RaisePropertyChanged(() => WorkInstructionUnderstood);
                }
            }
        }

        public bool SatifiedWithPrecautions
        {
            get { return Entity != null ? Entity.SatifiedWithPrecautions : default; }
            set
            {
                if (Entity != null)
                {
                    OnSatifiedWithPrecautionsChanging(ref value);
                    if (!object.Equals(Entity.SatifiedWithPrecautions, value))
                    {
                        Entity.SatifiedWithPrecautions = value;
                        AddConditionalIsDirty();
                        OnSatifiedWithPrecautionsChanged();
                    }
                    this.RaisePropertyChanged(() => SatifiedWithPrecautions);
                }
            }
        }

        public bool MeetingAttended
        {
            get { return Entity != null ? Entity.MeetingAttended : default; }
            set
            {
                if (Entity != null)
                {
                    OnMeetingAttendedChanging(ref value);
                    if (!object.Equals(Entity.MeetingAttended, value))
                    {
                        Entity.MeetingAttended = value;
                        AddConditionalIsDirty();
                        OnMeetingAttendedChanged();
                    }
                    this.RaisePropertyChanged(() => MeetingAttended);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Wraps a supplied entity with isStartMarkingDirty set to true and delegates so the hook
        /// sequence lives in one constructor.
        /// </summary>
        public StaffDetailViewModel(StaffDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>
        /// Passes false as the third base argument where the creating constructor passes true; that
        /// is the only base argument that differs between the two paths, and only OnInitialised
        /// runs here, not OnCreated.
        /// </summary>
        public StaffDetailViewModel(StaffDetail entity, INavigationContext context, bool isStartMarkingDirty)
          : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public StaffDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Builds a new empty StaffDetail for the base to wrap, then calls OnCreated before
        /// OnInitialised, so creation-specific work would run ahead of the shared initialisation.
        /// </summary>
        public StaffDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
          : base(new StaffDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Calls neither hook and leaves Entity to the base parameterless constructor; while no
        /// entity is present, every getter reads as null or false and every setter does nothing.
        /// </summary>
        public StaffDetailViewModel()
        {
        }
        /// <summary>
        /// Reached only through the context-only constructor chain, that is, for a newly built
        /// StaffDetail.
        /// </summary>
        private void OnCreated()
        {
        }
        private void OnInitialised()
        {
        }
        #endregion

        #region On Changing/Ed Methods
        #region CrwId
        /// <summary>
        /// Changing hooks receive the incoming value by reference before the equality check, and
        /// Changed hooks run only after a real write; with these empty bodies setters store the
        /// value exactly as assigned.
        /// </summary>
        private void OnCrwIdChanging(ref string value) { }
        private void OnCrwIdChanged() { }
        #endregion

        #region CrewForeName
        private void OnCrewForeNameChanging(ref string value) { }
        private void OnCrewForeNameChanged() { }
        #endregion

        #region CrewLastName
        private void OnCrewLastNameChanging(ref string value) { }
        private void OnCrewLastNameChanged() { }
        #endregion

        #region RnkId
        private void OnRnkIdChanging(ref string value) { }
        private void OnRnkIdChanged() { }
        #endregion

        #region RankShortCode
        private void OnRankShortCodeChanging(ref string value) { }
        private void OnRankShortCodeChanged() { }
        #endregion

        #region RankDescription
        private void OnRankDescriptionChanging(ref string value) { }
        private void OnRankDescriptionChanged() { }
        #endregion

        #region DepartmentShortCode
        private void OnDepartmentShortCodeChanging(ref string value) { }
        private void OnDepartmentShortCodeChanged() { }
        #endregion

        #region DepartmentName
        private void OnDepartmentNameChanging(ref string value) { }
        private void OnDepartmentNameChanged() { }
        #endregion

        #region WorkInstructionUnderstood
        /// <summary>
        /// Same role as the string hooks but with ref bool; a value assigned here replaces what the
        /// setter compares and stores.
        /// </summary>
        private void OnWorkInstructionUnderstoodChanging(ref bool value) { }
        private void OnWorkInstructionUnderstoodChanged() { }
        #endregion

        #region SatifiedWithPrecautions
        private void OnSatifiedWithPrecautionsChanging(ref bool value) { }
        private void OnSatifiedWithPrecautionsChanged() { }
        #endregion

        #region MeetingAttended
        private void OnMeetingAttendedChanging(ref bool value) { }
        private void OnMeetingAttendedChanged() { }
        #endregion
        #endregion
    }
}
