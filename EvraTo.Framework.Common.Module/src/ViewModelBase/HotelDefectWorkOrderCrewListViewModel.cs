/*
 * Wraps a crew-list record so a view can bind to it. Each entity-backed property reads through to
 * Entity. A set with no entity does nothing; otherwise it writes and marks the record dirty only
 * on a real change, and always raises PropertyChanged. Both constructors finish with
 * OnInitialised, which enables crew selection and composes the display name from the last and
 * first names. CrewName, IsCrewSelectionEnable, IsCrewRemoveCheck and IsReportWorkDone are held
 * only in backing fields. Setting them never writes to the entity or marks it dirty. ManHours also
 * calls the partial OnManHoursChanged hook, which has no effect unless another part of the class
 * implements it.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectWorkOrderCrewListViewModel : BaseEntityWrapper<HotelDefectWorkOrderCrewList>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectWorkOrderCrewListViewModel(HotelDefectWorkOrderCrewList entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // OnInitialised runs after the base constructor has stored the entity, so the name
            // getters read the wrapped record. CrewName is built only here, so later changes to
            // CrewFirstName or CrewLastName do not update it.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HotelDefectWorkOrderCrewListViewModel(HotelDefectWorkOrderCrewList entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Initialisation is the same as in the two-argument constructor; only the arguments
            // passed to the base differ.
            OnInitialised();
        }

        /// <summary>
        /// Optional callback a container can set; RaiseExternalChanges invokes it only when
        /// assigned.
        /// </summary>
        public Action ExternalChanges;
        private bool _isReportWorkDone;
        private bool _isSelected;

        /// <summary>
        /// Backing field for CrewName. It is first filled by OnInitialised and afterwards changes
        /// only through the CrewName setter.
        /// </summary>
        private string _crewName;
        private bool _isCrewSelectionEnable;
        private bool _isCrewRemoveCheck;

        #region Properties

        /// <summary>
        /// Man hours is the only property with an extra change hook.
        /// </summary>
        public decimal? ManHours
        {
            // Reads as null when there is no entity, because the default of decimal? is null.
            get { return this.Entity == null ? default : this.Entity.ManHours; }
            set
            {
                // With no entity the assigned value is dropped silently and no notification is
                // raised.
                if (this.Entity != null)
                {
                    // Decimal equality compares numeric value and ignores scale. Setting 1.00 over
                    // a stored 1.0 is not a change: it does not mark the record dirty or call the
                    // hook.
                    if (!Object.Equals(this.Entity.ManHours, value))
                    {
                        // Null and a value are different here, so clearing the hours also counts
                        // as a change.
                        this.Entity.ManHours = value;
                        this.AddConditionalIsDirty();
                        // Called after the entity is updated and marked dirty but before the
                        // notification, so the hook sees the new value.
                        OnManHoursChanged();
                    }
                    // Raised on every set while an entity exists, even when the value did not
                    // change, so bindings refresh each time.
                    this.RaisePropertyChanged(() => this.ManHours);
                }
            }
        }
        /// <summary>
        /// Like every string property below, this compares with ordinal, case-sensitive string
        /// equality. "ab" versus "AB", or an added trailing space, counts as a change and marks the
        /// record dirty.
        /// </summary>
        public string ResponsibleRankShortCode
        {
            get { return this.Entity != null ? this.Entity.ResponsibleRankShortCode : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResponsibleRankShortCode, value))
                    {
                        this.Entity.ResponsibleRankShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResponsibleRankShortCode);
                }
            }
        }
        /// <summary>
        /// Setting an identifier here only changes this wrapper's record; nothing in this class
        /// looks up or checks related data.
        /// </summary>
        public string HdcId
        {
            get { return this.Entity != null ? this.Entity.HdcId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.HdcId, value))
                    {
                        this.Entity.HdcId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HdcId);
                }
            }
        }
        public string HdwId
        {
            get { return this.Entity != null ? this.Entity.HdwId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.HdwId, value))
                    {
                        this.Entity.HdwId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HdwId);
                }
            }
        }
        public string DepId
        {
            get { return this.Entity != null ? this.Entity.DepId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DepId, value))
                    {
                        this.Entity.DepId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepId);
                }
            }
        }
        public string DepartmentShortCode
        {
            get { return this.Entity != null ? this.Entity.DepartmentShortCode : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DepartmentShortCode, value))
                    {
                        this.Entity.DepartmentShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }
        public string DepartmentName
        {
            get { return this.Entity != null ? this.Entity.DepartmentName : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DepartmentName, value))
                    {
                        this.Entity.DepartmentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }
        /// <summary>
        /// Changing the first or last name after construction leaves CrewName showing the old
        /// combined value.
        /// </summary>
        public string CrewFirstName
        {
            get { return this.Entity != null ? this.Entity.CrewFirstName : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }
        public string CrewLastName
        {
            get { return this.Entity != null ? this.Entity.CrewLastName : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }
        public string CrewId
        {
            get { return this.Entity != null ? this.Entity.CrewId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }
        public string ResponsibleRankId
        {
            get { return this.Entity != null ? this.Entity.ResponsibleRankId : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResponsibleRankId, value))
                    {
                        this.Entity.ResponsibleRankId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResponsibleRankId);
                }
            }
        }
        public string ResponsibleRank
        {
            get { return this.Entity != null ? this.Entity.ResponsibleRank : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ResponsibleRank, value))
                    {
                        this.Entity.ResponsibleRank = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ResponsibleRank);
                }
            }
        }
        /// <summary>
        /// Reads as false when there is no entity. Setting it only flags the record and dirty
        /// state; nothing here removes the row.
        /// </summary>
        public bool IsDeleted
        {
            get { return this.Entity != null ? this.Entity.IsDeleted : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }
        #endregion

        /// <summary>
        /// The callback runs synchronously, so any exception it throws reaches whoever called this
        /// method.
        /// </summary>
        private void RaiseExternalChanges()
        {
            // A null check is needed because no subscriber is required; invoking an unassigned
            // delegate would throw.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Builds the display name as "Last First", dropping empty parts, so neither name ever
        /// leaves a stray space.
        /// </summary>
        private void OnInitialised()
        {
            // This is set to true whenever a wrapper is created. A container can later turn
            // selection off through the property.
            IsCrewSelectionEnable = true;
            // This resets the name first, so running it again rebuilds the value instead of
            // appending to it.
            CrewName = "";
            // Each assignment to CrewName raises a notification, so building the name can raise up
            // to four in a row. Whitespace-only parts count as missing. For example, last name
            // "Smith" and first name "John" give "Smith John".
            if (!string.IsNullOrWhiteSpace(this.CrewLastName)) { CrewName = CrewName + this.CrewLastName; }
            // The separator is added only when both parts are present. For example, "Smith" with
            // an empty first name gives "Smith", not "Smith ".
            if (!string.IsNullOrWhiteSpace(CrewLastName) && !string.IsNullOrWhiteSpace(CrewFirstName)) { CrewName = CrewName + " "; }
            // With only a first name, for example "John", the result is "John" with no leading
            // space. If both parts are blank, CrewName stays empty.
            if (!string.IsNullOrWhiteSpace(CrewFirstName)) { CrewName = CrewName + CrewFirstName; }
        }
        /// <summary>
        /// Declared with no body here. Unless another part of the class implements it, the call in
        /// the ManHours setter does nothing.
        /// </summary>
        partial void OnManHoursChanged();

        public string CrewName
        {
            get { return _crewName; }
            set
            {
                // Stores the value and notifies on every set, even the same value again. The
                // entity and dirty state are never touched.
                _crewName = value;
                RaisePropertyChanged(() => CrewName);
            }
        }

        public bool IsCrewSelectionEnable
        {
            get { return _isCrewSelectionEnable; }
            set
            {
                // Like CrewName, this is view state only. It is not persisted and does not mark
                // the record dirty.
                _isCrewSelectionEnable = value;
                RaisePropertyChanged(() => IsCrewSelectionEnable);
            }
        }

        /// <summary>
        /// Backing field for IsCrewRemoveCheck, changed only through MvvmLight's Set.
        /// </summary>
        private bool _isCrewRemoveCheckValue;

        /// <summary>
        /// Whether the crew member is checked for removal.
        /// </summary>
        public bool IsCrewRemoveCheck
        {
            get { return _isCrewRemoveCheckValue; }
            // MvvmLight's Set compares with the default equality comparer. It assigns and raises
            // PropertyChanged only when the value actually changes, unlike the entity-backed
            // setters above.
            set { Set(() => IsCrewRemoveCheck, ref _isCrewRemoveCheckValue, value); }
        }

        private bool _isReportWorkDoneValue;

        /// <summary>
        /// Whether the crew member is listed in a work done report.
        /// </summary>
        public bool IsReportWorkDone
        {
            get { return _isReportWorkDoneValue; }
            // Uses the same Set pattern as IsCrewRemoveCheck: a notification only on a real
            // change, with no dirty marking and nothing written to the entity.
            set { Set(() => IsReportWorkDone, ref _isReportWorkDoneValue, value); }
        }
    }
}
