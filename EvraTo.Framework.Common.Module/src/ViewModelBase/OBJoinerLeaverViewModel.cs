/*
 * Wraps one crew joiner or leaver row of an onboard crewing list and exposes its entity fields for
 * binding, marking the row dirty when a value changes. OnInitialised prepares the row: it
 * registers for document lists on the MVVM Light messenger under the row's ID, builds display
 * names, rewrites the contract length text, trims the attached documents and then registers the
 * validation rules. The unit code saved there is read again each time the joiner's sign-on date
 * changes, when the joiner's planned sign-off is derived from the contract length. ManageDocument
 * opens the document screen, and SetDocuments takes in the list that comes back under the same
 * token. Cleanup undoes the messenger registration and drops the held references before the base
 * cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Telerik.Windows;
using System.Windows;
using Telerik.Windows.Data;
using EvraTo.Contracts.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBJoinerLeaverViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.CrewOnBoard.OBJoinerLeaver>
    {
        /// <summary>
        /// Backing field for ManageDocumentCommand. It is created on first read of that property
        /// and reused after that.
        /// </summary>
        RelayCommand _manageDocumentCommand;
        /// <summary>
        /// Public callback field, so any holder of the row may assign or replace it. The
        /// parameterless RaisePropertyChanged overload invokes it, and Cleanup sets it back to
        /// null.
        /// </summary>
        public Action IsSelectionChanged;

        #region Properties
        /// <summary>
        /// Set at the end of OnInitialised to the joiner's due relief as it was loaded. It forms a
        /// pair with PlannedSignOnDate, which keeps the loaded sign-on date.
        /// </summary>
        DateTime? _onsignerCrewSignOffDate = null;
        /// <summary>
        /// Unit code of the contract length, copied from the raw ContractLengthDescription in
        /// OnInitialised. It stays null when the row has no contract length, and
        /// GetOnSignerSignOffBasedOnContract then falls through to its day-based branch.
        /// </summary>
        string _contractlengthType;
        /// <summary>
        /// Backing field for IsSignffDateDisable, set once in OnInitialised from the contract
        /// length.
        /// </summary>
        bool _isSignOffDateDisable;
        bool _isUnsyncCrewSelection = false;
        int _sequenceNumber = 0;
        DateTime? _plannedSignOnDate = null;
        int? _crewTravelDays = null;
        /// <summary>
        /// Backing field for IsCrewSelected. Every validation rule checks it first, so a row with
        /// no selected crew never reports an error.
        /// </summary>
        bool _isCrewSelected;
        bool _isFromManageCrew;
        /// <summary>
        /// The vessel id is held on the view model, not on the entity. It is passed to both
        /// navigation targets.
        /// </summary>
        string _vesselId;
        string _offSignerFullName;
        string _onSignerFullName;
        string _crewLastFirstName;
        string _nationality;
        string _task;
        /// <summary>
        /// Backing field for TaskList. Cleanup empties the list and then drops it.
        /// </summary>
        List<OBJoinerLeaverViewModel> _taskList;
        /// <summary>
        /// Backing field for SignOffDate. It is independent of the entity's due relief dates and is
        /// read only when navigating to crew details.
        /// </summary>
        DateTime? _signOffDate;
        DateTime? _signOnDate;
        string _offSignerReason;
        /// <summary>
        /// Lookup selection released in Cleanup.
        /// </summary>
        EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedOffsignerReason;
        bool _isStatus;
        string _taskName;
        /// <summary>
        /// Lookup selection released in Cleanup.
        /// </summary>
        EvraTo.DataServices.Shared.Contracts.Common.Lookup _selectedReason;
        DateTime? _date;
        /// <summary>
        /// Backing field for IsOffSigner. It decides whether the leaver-side or the joiner-side
        /// validation rules apply. It also decides whether a sign-on change may recalculate the due
        /// relief.
        /// </summary>
        bool _isOffSigner;
        string _crewName;
        /// <summary>
        /// Backing field for IsUnsyncCrew, derived from CrewIdTp in OnInitialised.
        /// </summary>
        bool _isUnsyncCrew;
        /// <summary>
        /// OnInitialised and SetDocuments write this field directly and then raise the change
        /// notification themselves, so the property setter is bypassed.
        /// </summary>
        bool _isDocumentDetailsAvailable;
        /// <summary>
        /// Each wrapped property follows the same rule: with no Entity, reads return the type
        /// default and writes are ignored. A write marks the row dirty only when the value actually
        /// differs, but it always raises PropertyChanged, so bindings refresh even on an equal
        /// write.
        /// </summary>
        public string SetId
        {
            get
            {
                // A row without an entity reads as null here and in every other string, nullable
                // and reference wrapper. Value-type wrappers read as zero or false.
                return Entity == null ? null : Entity.SetId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        // Only a real change reaches the dirty marking. Writing the same id again
                        // leaves the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }
        public string RankId
        {
            get
            {
                return Entity == null ? null : Entity.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }
        public string Rank
        {
            get
            {
                return Entity == null ? null : Entity.Rank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }
        public string RankDescription
        {
            get
            {
                return Entity == null ? null : Entity.RankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }
        /// <summary>
        /// The leaver's crew id. It is not used in any navigation here; ManageDocument sends the
        /// joiner's id instead.
        /// </summary>
        public string OffSignerCrewId
        {
            get
            {
                return Entity == null ? null : Entity.OffSignerCrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OffSignerCrewId, value))
                    {
                        Entity.OffSignerCrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerCrewId);
                }
            }
        }
        public string DepartmentShortName
        {
            get
            {
                return Entity == null ? null : Entity.DepartmentShortName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartmentShortName, value))
                    {
                        Entity.DepartmentShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortName);
                }
            }
        }
        public string DepartmentName
        {
            get
            {
                return Entity == null ? null : Entity.DepartmentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        /// <summary>
        /// The leaver's first name, middle name and last name are combined into OffSignerFullName
        /// only during OnInitialised. Changing them later does not rebuild OffSignerFullName or
        /// CrewName.
        /// </summary>
        public string OffSignerCrewFirstName
        {
            get
            {
                return Entity == null ? null : Entity.OffSignerCrewFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OffSignerCrewFirstName, value))
                    {
                        Entity.OffSignerCrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerCrewFirstName);
                }
            }
        }
        public string OffSignerCrewMiddleName
        {
            get
            {
                return Entity == null ? null : Entity.OffSignerCrewMiddleName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OffSignerCrewMiddleName, value))
                    {
                        Entity.OffSignerCrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerCrewMiddleName);
                }
            }
        }
        public string OffSignerCrewLastName
        {
            get
            {
                return Entity == null ? null : Entity.OffSignerCrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OffSignerCrewLastName, value))
                    {
                        Entity.OffSignerCrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerCrewLastName);
                }
            }
        }
        public string CabinName
        {
            get
            {
                return Entity == null ? null : Entity.CabinName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CabinName, value))
                    {
                        Entity.CabinName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CabinName);
                }
            }
        }
        /// <summary>
        /// The leaver's sign-on date. It is the lower bound in the leaver's sign-off validation.
        /// </summary>
        public DateTime? OffSignerCrewSignOn
        {
            get
            {
                return Entity == null ? null : Entity.OffSignerCrewSignOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OffSignerCrewSignOn, value))
                    {
                        Entity.OffSignerCrewSignOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerCrewSignOn);
                }
            }
        }
        /// <summary>
        /// The leaver's sign-off date. The leaver rule in CreateValidations checks it for presence
        /// and against OffSignerCrewSignOn.
        /// </summary>
        public DateTime? OffSignerCrewDueRelief
        {
            get
            {
                return Entity == null ? null : Entity.OffSignerCrewDueRelief;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OffSignerCrewDueRelief, value))
                    {
                        Entity.OffSignerCrewDueRelief = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffSignerCrewDueRelief);
                }
            }
        }
        public EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus CrewStatus
        {
            get
            {
                // Without an entity, the enum's zero value is returned.
                return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Crew.CrewStatus) : Entity.CrewStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewStatus, value))
                    {
                        Entity.CrewStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewStatus);
                }
            }
        }
        /// <summary>
        /// The joiner's crew id. ManageDocument sends it as the crew for the document screen.
        /// </summary>
        public string OnSignerCrewId
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerCrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnSignerCrewId, value))
                    {
                        Entity.OnSignerCrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerCrewId);
                }
            }
        }
        /// <summary>
        /// The joiner's first name. It feeds OnSignerFullName and CrewLastFirstName, both of which
        /// are built once in OnInitialised.
        /// </summary>
        public string OnSignerFirstName
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerFirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnSignerFirstName, value))
                    {
                        Entity.OnSignerFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerFirstName);
                }
            }
        }
        public string OnSignerMiddleName
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerMiddleName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnSignerMiddleName, value))
                    {
                        Entity.OnSignerMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerMiddleName);
                }
            }
        }
        public string OnSignerLastName
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnSignerLastName, value))
                    {
                        Entity.OnSignerLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerLastName);
                }
            }
        }
        /// <summary>
        /// The joiner's sign-on date. Of all the wrapped properties, only this setter runs a
        /// follow-up hook.
        /// </summary>
        public DateTime? OnSignerCrewSignOn
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerCrewSignOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnSignerCrewSignOn, value))
                    {
                        // The entity is updated before the hook runs, so
                        // GetOnSignerSignOffBasedOnContract computes from the new sign-on date and
                        // not the old one.
                        Entity.OnSignerCrewSignOn = value;
                        // Dirty marking happens before the hook, and the hook's result depends on
                        // base.IsMarkDirty.
                        AddConditionalIsDirty();
                        // The hook runs only when the sign-on date actually changes, so rewriting
                        // the same value does not recalculate the due relief.
                        OnOnSignerCrewSignOnChanged();
                    }
                    // This notification fires after the hook. Any change to OnSignerCrewDueRelief
                    // made by the hook is therefore announced before the sign-on change itself.
                    RaisePropertyChanged(() => OnSignerCrewSignOn);
                }
            }
        }
        /// <summary>
        /// The joiner's planned sign-off. It is written by the user or by
        /// OnOnSignerCrewSignOnChanged, and it is checked only when the row comes from manage crew.
        /// </summary>
        public DateTime? OnSignerCrewDueRelief
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerCrewDueRelief;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnSignerCrewDueRelief, value))
                    {
                        Entity.OnSignerCrewDueRelief = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerCrewDueRelief);
                }
            }
        }
        public int? OverLapDays
        {
            get
            {
                return Entity == null ? null : Entity.OverLapDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OverLapDays, value))
                    {
                        Entity.OverLapDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverLapDays);
                }
            }
        }
        /// <summary>
        /// Changing the contract length here does not recalculate the due relief, the description
        /// text or the sign-off date lock. The due relief is recalculated only when the sign-on
        /// date changes, and the other two are set in OnInitialised.
        /// </summary>
        public int? ContractLength
        {
            get
            {
                return Entity == null ? null : Entity.ContractLength;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLength, value))
                    {
                        Entity.ContractLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLength);
                }
            }
        }
        /// <summary>
        /// After OnInitialised, this holds the length and the unit together as display text. The
        /// bare unit is kept separately in _contractlengthType.
        /// </summary>
        public string ContractLengthDescription
        {
            get
            {
                return Entity == null ? null : Entity.ContractLengthDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ContractLengthDescription, value))
                    {
                        Entity.ContractLengthDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContractLengthDescription);
                }
            }
        }
        public string SvlId
        {
            get
            {
                return Entity == null ? null : Entity.SvlId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }
        /// <summary>
        /// Reads as 0 when there is no entity.
        /// </summary>
        public int RankSequenceNumber
        {
            get
            {
                return Entity == null ? 0 : Entity.RankSequenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }
        public string NationalityId
        {
            get
            {
                return Entity == null ? null : Entity.NationalityId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }
        public string LineUp
        {
            get
            {
                return Entity == null ? null : Entity.LineUp;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LineUp, value))
                    {
                        Entity.LineUp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineUp);
                }
            }
        }
        public string SignOffType
        {
            get
            {
                return Entity == null ? null : Entity.SignOffType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SignOffType, value))
                    {
                        Entity.SignOffType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffType);
                }
            }
        }
        public string PortId
        {
            get
            {
                return Entity == null ? null : Entity.PortId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }
        /// <summary>
        /// Reads as 0 when there is no entity.
        /// </summary>
        public int TravelDays
        {
            get
            {
                return Entity == null ? 0 : Entity.TravelDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TravelDays, value))
                    {
                        Entity.TravelDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelDays);
                }
            }
        }
        public bool? IsCrewCanSignOff
        {
            get
            {
                return Entity == null ? null : Entity.IsCrewCanSignOff;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCrewCanSignOff, value))
                    {
                        Entity.IsCrewCanSignOff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewCanSignOff);
                }
            }
        }
        public string CrewPersonalRankId
        {
            get
            {
                return Entity == null ? null : Entity.CrewPersonalRankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewPersonalRankId, value))
                    {
                        Entity.CrewPersonalRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalRankId);
                }
            }
        }
        /// <summary>
        /// A non-blank value makes OnInitialised treat the crew as unsynced. It is also passed to
        /// the document screen. Changing it later does not update IsUnsyncCrew.
        /// </summary>
        public string CrewIdTp
        {
            get
            {
                return Entity == null ? null : Entity.CrewIdTp;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewIdTp, value))
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }
        public bool IsActiveInWorkAndRest
        {
            get
            {
                return Entity == null ? false : Entity.IsActiveInWorkAndRest;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsActiveInWorkAndRest, value))
                    {
                        Entity.IsActiveInWorkAndRest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActiveInWorkAndRest);
                }
            }
        }
        public string CurrentAppraisalStatus
        {
            get
            {
                return Entity == null ? null : Entity.CurrentAppraisalStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurrentAppraisalStatus, value))
                    {
                        Entity.CurrentAppraisalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentAppraisalStatus);
                }
            }
        }
        public string RoleIdentifier
        {
            get
            {
                return Entity == null ? null : Entity.RoleIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }
        public string CurrentAppraisalStatusId
        {
            get
            {
                return Entity == null ? null : Entity.CurrentAppraisalStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CurrentAppraisalStatusId, value))
                    {
                        Entity.CurrentAppraisalStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentAppraisalStatusId);
                }
            }
        }
        public string OnSignerSetId
        {
            get
            {
                return Entity == null ? null : Entity.OnSignerSetId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnSignerSetId, value))
                    {
                        Entity.OnSignerSetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnSignerSetId);
                }
            }
        }
        public string Gender
        {
            get
            {
                return Entity == null ? null : Entity.Gender;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Gender);
                }
            }
        }
        public DateTime? DateOfBirth
        {
            get
            {
                return Entity == null ? null : Entity.DateOfBirth;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DateOfBirth, value))
                    {
                        Entity.DateOfBirth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateOfBirth);
                }
            }
        }
        /// <summary>
        /// Required by the e-mail rule in CreateValidations only for a selected joiner with
        /// IsEmailUseForLogin set.
        /// </summary>
        public string EmailAddress
        {
            get
            {
                return Entity == null ? null : Entity.EmailAddress;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EmailAddress, value))
                    {
                        Entity.EmailAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EmailAddress);
                }
            }
        }
        public bool IsAccessToShipsure
        {
            get
            {
                return Entity == null ? false : Entity.IsAccessToShipsure;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAccessToShipsure, value))
                    {
                        Entity.IsAccessToShipsure = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAccessToShipsure);
                }
            }
        }
        public bool IsIncludeInIMOCrewList
        {
            get
            {
                return Entity == null ? false : Entity.IsIncludeInIMOCrewList;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsIncludeInIMOCrewList, value))
                    {
                        Entity.IsIncludeInIMOCrewList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsIncludeInIMOCrewList);
                }
            }
        }
        public string PcnNumber
        {
            get
            {
                return Entity == null ? null : Entity.PcnNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PcnNumber, value))
                    {
                        Entity.PcnNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PcnNumber);
                }
            }
        }
        /// <summary>
        /// Switches the e-mail requirement on in CreateValidations for joiners.
        /// </summary>
        public bool IsEmailUseForLogin
        {
            get
            {
                return Entity == null ? false : Entity.IsEmailUseForLogin;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsEmailUseForLogin, value))
                    {
                        Entity.IsEmailUseForLogin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEmailUseForLogin);
                }
            }
        }
        public bool IsActive
        {
            get
            {
                return Entity == null ? false : Entity.IsActive;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public string OblIdSupplyType
        {
            get
            {
                return Entity == null ? null : Entity.OblIdSupplyType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OblIdSupplyType, value))
                    {
                        Entity.OblIdSupplyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OblIdSupplyType);
                }
            }
        }
        public string TeamName
        {
            get
            {
                return Entity == null ? null : Entity.TeamName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TeamName, value))
                    {
                        Entity.TeamName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamName);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Prepares a freshly wrapped row. The messenger registration comes first, the derived
        /// names and flags follow, then the document list is adjusted, and the date snapshots are
        /// taken last.
        /// </summary>
        private void OnInitialised()
        {
            // Replies from the document screen are received under this row's ID as the token. That
            // way only the matching row picks up the list. Cleanup unregisters with the same
            // token.
            Messenger.Default.Register<List<UnsyncCrewDocumentDetail>>(this, this.ID, SetDocuments);
            // A non-blank CrewIdTp marks the crew as unsynced. The sign-off reason check in
            // CreateValidations does not apply to unsynced crew.
            IsUnsyncCrew = !string.IsNullOrWhiteSpace(CrewIdTp);
            // This reads the six name fields from the entity, so it yields blank names when no
            // entity is set.
            SetOffSignerAndOnSignerFullName();
            // The sign-off date is disabled whenever a positive contract length exists, because
            // the date is then derived from the contract.
            IsSignffDateDisable = ContractLength.GetValueOrDefault() > 0;
            // When ContractLength is null, the description is left untouched and
            // _contractlengthType stays null.
            if (ContractLength.HasValue)
            {
                // The bare unit code has to be kept before the description is rewritten below.
                // GetOnSignerSignOffBasedOnContract reads this saved code, not the display text.
                _contractlengthType = ContractLengthDescription;
                // The description is turned into display text such as "6 M" by putting the length
                // in front of it. Because it goes through the setter, this can also mark the row
                // dirty when the text changes.
                ContractLengthDescription = ContractLength + " " + ContractLengthDescription;
            }
            // When both an approval letter and a contract are attached, the approval letter is
            // dropped from the list held by this row. Only the first matching approval letter is
            // removed.
            if (Entity != null && Entity.DocumentDetail != null
                && Entity.DocumentDetail.Any(x => x.OblIdDocumentType == EnumsHelper.GetKeyValue(CrewOnboardDocumentType.APPROVALLETTER))
                && Entity.DocumentDetail.Any(x => x.OblIdDocumentType == EnumsHelper.GetKeyValue(CrewOnboardDocumentType.CONTRACT)))
            {
                // The Any checks in the condition guarantee that a matching document exists, so
                // the result here is not null.
                var result = Entity.DocumentDetail.Where(x => x.OblIdDocumentType == EnumsHelper.GetKeyValue(CrewOnboardDocumentType.APPROVALLETTER)).FirstOrDefault();
                // The removal changes the entity's list in place and does not go through a wrapped
                // setter, so it does not mark the row dirty.
                Entity.DocumentDetail.Remove(result);
            }
            // The availability flag is taken after the removal above, so a row whose only
            // documents were that pair still counts as having documents.
            _isDocumentDetailsAvailable = Entity != null && Entity.DocumentDetail != null && Entity.DocumentDetail.Any();
            // An explicit notification is needed because the backing field was written directly.
            RaisePropertyChanged(() => IsDocumentDetailsAvailable);
            // The validations are registered only after the names, flags and documents above are
            // set up.
            CreateValidations();
            // These two assignments keep snapshots of the sign-on and sign-off dates as they were
            // loaded. Later edits to the entity do not change these copies.
            PlannedSignOnDate = OnSignerCrewSignOn;
            // The backing field is written directly, so no change notification is raised for this
            // snapshot.
            _onsignerCrewSignOffDate = OnSignerCrewDueRelief;
        }

        /// <summary>
        /// Hook called from the OnSignerCrewSignOn setter after a real change. It writes through
        /// the OnSignerCrewDueRelief setter. When the kept or computed value equals the current
        /// one, that setter marks nothing dirty but still raises a notification.
        /// </summary>
        private void OnOnSignerCrewSignOnChanged()
        {
            // The planned sign-off is only recalculated when the row is marked dirty, the row is
            // for the joiner rather than the leaver, and the contract length is positive. In every
            // other case the current due relief is kept, so a value loaded from the entity is not
            // overwritten during initialisation.
            OnSignerCrewDueRelief = (base.IsMarkDirty && !IsOffSigner && ContractLength.GetValueOrDefault() > 0) ? GetOnSignerSignOffBasedOnContract() : OnSignerCrewDueRelief;
        }

        /// <summary>
        /// No can-execute predicate is given, so the command is always enabled.
        /// </summary>
        public RelayCommand ManageDocumentCommand
        {
            get
            {
                // The command is created on first access and the same instance is returned
                // afterwards.
                return _manageDocumentCommand ?? (_manageDocumentCommand = new RelayCommand(ManageDocument));
            }
        }

        /// <summary>
        /// Derives the joiner's last contract day from the sign-on date, the contract length and
        /// the unit code saved in OnInitialised. Example with weeks: signing on 1 Jan with 2 "W"
        /// gives 15 Jan, and 14 Jan is returned.
        /// </summary>
        private DateTime? GetOnSignerSignOffBasedOnContract()
        {
            // Stays null unless both inputs exist.
            DateTime? contractDueDate = null;
            // Both the sign-on date and the contract length must have values. A length of zero or
            // a negative length is not rejected here; the caller only calls this method for a
            // positive length.
            if (OnSignerCrewSignOn.HasValue && ContractLength.HasValue)
            {
                // The unit code selects the calendar step: "M" for months, "D" for days, "H" for
                // hours and "W" for weeks. A null, blank or unknown code falls through to the
                // final branch and is treated as days.
                if (!string.IsNullOrWhiteSpace(_contractlengthType) && _contractlengthType == "M")
                {
                    // DateTime.AddMonths clamps to the last day of the target month. For example,
                    // 31 Jan plus 1 month gives 28 Feb in a non-leap year, and 27 Feb is returned.
                    contractDueDate = OnSignerCrewSignOn.Value.AddMonths(ContractLength.Value);
                }
                else if (!string.IsNullOrWhiteSpace(_contractlengthType) && _contractlengthType == "D")
                {
                    // Example: signing on 10 Mar with 20 "D" gives 30 Mar, and 29 Mar is returned.
                    contractDueDate = OnSignerCrewSignOn.Value.AddDays(ContractLength.Value);
                }
                else if (!string.IsNullOrWhiteSpace(_contractlengthType) && _contractlengthType == "H")
                {
                    // Hours are added to the sign-on time, and the result still loses one whole
                    // day at the end. For example, 48 hours from 1 Jan 00:00 gives 3 Jan, so 2 Jan
                    // is returned.
                    contractDueDate = OnSignerCrewSignOn.Value.AddHours(ContractLength.Value);
                }
                else if (!string.IsNullOrWhiteSpace(_contractlengthType) && _contractlengthType == "W")
                {
                    // Weeks are counted as seven days each, so 2 weeks adds 14 days.
                    contractDueDate = OnSignerCrewSignOn.Value.AddDays(ContractLength.Value * 7);
                }

                else
                {
                    // Same arithmetic as the "D" branch. A missing or unrecognised unit with
                    // length 5 and sign-on 1 May gives 6 May, and 5 May is returned.
                    contractDueDate = OnSignerCrewSignOn.Value.AddDays(ContractLength.Value);

                }
            }
            // The contract end is the last full day, one day before the computed due date. For
            // example, signing on 1 Jan with a 6-month contract ("M") gives 1 Jul, so 30 Jun is
            // returned. With no sign-on date or no contract length, the result stays null.
            return contractDueDate?.AddDays(-1);
        }


        /// <summary>
        /// Backing field for NavigateCrewDetailsCommand. Cleanup resets it to null, so a later read
        /// would build a new command.
        /// </summary>
        RelayCommand<object> _navigateCrewDetailsCommand;
        /// <summary>
        /// The command parameter is passed on to GetCrewDetails as the crew id.
        /// </summary>
        public RelayCommand<object> NavigateCrewDetailsCommand
        {
            get
            {
                return _navigateCrewDetailsCommand ?? (_navigateCrewDetailsCommand = new RelayCommand<object>(GetCrewDetails));
            }
        }
        /// <summary>
        /// Opens the document screen for the joiner of this row.
        /// </summary>
        private void ManageDocument()
        {
            // ParentId carries this row's ID, the same value SetDocuments is registered under as
            // its messenger token. The current document list is passed along as the shared object.
            var onboardCrewingStartParameter = new OnboardCrewingStartParameter() { VesselId = VesselId, CrewId = OnSignerCrewId, CrewIdTp = CrewIdTp, SharedObject = Entity?.DocumentDetail, ParentId = ID };
            // This only opens the screen. The row's documents change only when a list arrives in
            // SetDocuments.
            VMService.ModuleNavigationService.OnboardCrewing.ManageCrewDocumentNavigation(NavigationContext, onboardCrewingStartParameter);
        }
        /// <summary>
        /// Messenger callback registered in OnInitialised. It replaces the row's document list with
        /// the one sent back from the document screen.
        /// </summary>
        private void SetDocuments(List<UnsyncCrewDocumentDetail> documentDetails)
        {

            // The existing list is emptied before the received list replaces it.
            if (Entity != null && Entity.DocumentDetail != null)
            {
                // The clearing happens in place on the list object the entity currently holds.
                Entity.DocumentDetail.Clear();
            }

            // Without an entity, the received list is discarded and the flag below becomes false.
            if (Entity != null)
            {
                // The reference to the received list is stored as it is. A null list leaves the
                // row with no documents and sets the flag below to false.
                Entity.DocumentDetail = documentDetails;
            }

            // The flag is recomputed from the list just stored, so an empty list received from the
            // screen gives false.
            _isDocumentDetailsAvailable = Entity != null && Entity.DocumentDetail != null && Entity.DocumentDetail.Any();
            // An explicit notification is needed because the backing field was written directly.
            RaisePropertyChanged(() => IsDocumentDetailsAvailable);
        }
        /// <summary>
        /// Names are built as "Last, First Middle". For example, Smith / John / A gives "Smith,
        /// John A". With no last name the comma is left out, and with no first name only the middle
        /// name is used. A null middle name leaves a trailing space, as in "John ".
        /// </summary>
        private void SetOffSignerAndOnSignerFullName()
        {
            // Set off signer full name
            if (string.IsNullOrWhiteSpace(OffSignerCrewLastName))
            {
                // When the last name and the first name are both blank, the middle name is used as
                // it is, and it may be null or blank.
                OffSignerFullName = !string.IsNullOrWhiteSpace(OffSignerCrewFirstName) ? OffSignerCrewFirstName + " " + OffSignerCrewMiddleName : OffSignerCrewMiddleName;
            }
            else
            {
                // With a last name and a blank first name, the comma is still added. For example,
                // Smith with a null middle name gives "Smith, ".
                OffSignerFullName = OffSignerCrewLastName + ", " + (!string.IsNullOrWhiteSpace(OffSignerCrewFirstName) ? OffSignerCrewFirstName + " " + OffSignerCrewMiddleName : OffSignerCrewMiddleName);
            }

            //Set onsigner full name
            if (string.IsNullOrWhiteSpace(OnSignerLastName))
            {
                // The same rules as for the leaver, applied to the joiner's name fields.
                OnSignerFullName = !string.IsNullOrWhiteSpace(OnSignerFirstName) ? OnSignerFirstName + " " + OnSignerMiddleName : OnSignerMiddleName;
            }
            else
            {
                // Example: Doe / Jane / B gives "Doe, Jane B".
                OnSignerFullName = OnSignerLastName + ", " + (!string.IsNullOrWhiteSpace(OnSignerFirstName) ? OnSignerFirstName + " " + OnSignerMiddleName : OnSignerMiddleName);
            }

            // This gives a "Last, First" form for the joiner only. With no first name the result
            // is the last name followed by a space, and with no names at all it is a single space.
            CrewLastFirstName = (!string.IsNullOrWhiteSpace(OnSignerLastName) ? OnSignerLastName : "") + (!string.IsNullOrWhiteSpace(OnSignerFirstName) ? ", " + OnSignerFirstName : " ");
            // The leaver's name takes priority. The joiner's name is used only when the leaver's
            // full name is blank.
            CrewName = !string.IsNullOrWhiteSpace(OffSignerFullName) ? OffSignerFullName : OnSignerFullName;
        }
        /// <summary>
        /// The crew id comes from the command parameter and not from this row. A parameter that is
        /// not a string is sent as null.
        /// </summary>
        private void GetCrewDetails(object crewId)
        {
            // The sign-on and sign-off dates sent here come from this view model's SignOnDate and
            // SignOffDate, not from the entity. A null date is sent as default(DateTime), which is
            // 1 Jan of year 1 at midnight.
            VMService.ModuleNavigationService.OnboardCrewing.CrewDetailsNavigation(new OnboardCrewingStartParameter()
            {
                VesselId = VesselId,
                CrewId = crewId as string,
                SetId = SetId,
                SvlId = SvlId,
                SignOnDate = SignOnDate.HasValue ? SignOnDate.Value : default(DateTime),
                SignedOffDate = SignOffDate.HasValue ? SignOffDate.Value : default(DateTime)
            });

        }
        /// <summary>
        /// This parameterless overload does not raise PropertyChanged. It only invokes the
        /// IsSelectionChanged callback when one has been set.
        /// </summary>
        private void RaisePropertyChanged()
        {
            // The callback is optional; with none assigned, this overload does nothing.
            if (IsSelectionChanged != null)
            {
                IsSelectionChanged();
            }
        }

        /// <summary>
        /// Registers one rule per property. Each rule returns an error text, or null when the value
        /// is valid. Every rule first requires IsCrewSelected, and then applies either to the
        /// leaver side or to the joiner side depending on IsOffSigner.
        /// </summary>
        private void CreateValidations()
        {
            // Leaver sign-off rule. Example: with sign-on on 1 Mar, a sign-off on 28 Feb fails and
            // the message shows 1 Mar in short date form.
            AddPropertyValidation(() => OffSignerCrewDueRelief, () =>
            {
                // Leaver checks apply only when a crew is selected on the leaver side.
                if (IsCrewSelected && IsOffSigner && !OffSignerCrewDueRelief.HasValue) return "Sign off date cannot be blank.";
                // A leaver's sign-off may fall on the same day as sign-on; only an earlier date is
                // rejected.
                if (IsCrewSelected && IsOffSigner && OffSignerCrewDueRelief.HasValue && OffSignerCrewSignOn.HasValue && OffSignerCrewDueRelief < OffSignerCrewSignOn) return string.Format("Sign off date cannot be less than sign on date {0}.", OffSignerCrewSignOn.Value.ToShortDateString());
                // No error; this is also the result for joiner rows and for rows with no selected
                // crew.
                return null;
            });

            // Reason rule for leavers. Only a null SignOffType fails, so an empty string passes.
            AddPropertyValidation(() => SignOffType, () =>
              {
                  // The reason is required only for synced leavers. Unsynced crew, identified by
                  // CrewIdTp, may leave it empty.
                  if (IsCrewSelected && !IsUnsyncCrew && IsOffSigner && SignOffType == null) return "Reason cannot be blank.";
                  // No error for joiners, unsynced crew or rows with no selected crew.
                  return null;
              });

            // Joiner sign-on rule. It applies whether or not the row comes from manage crew.
            AddPropertyValidation(() => OnSignerCrewSignOn, () =>
            {
                // A joiner must always have a sign-on date once a crew is selected.
                if (IsCrewSelected && !IsOffSigner && !OnSignerCrewSignOn.HasValue) return "Sign on date cannot be blank.";
                return null;
            });

            // Joiner sign-off rule, active only when IsFromManageCrew is set.
            AddPropertyValidation(() => OnSignerCrewDueRelief, () =>
            {
                // The joiner's sign-off date is required only when the screen is opened from
                // manage crew.
                if (IsCrewSelected && IsFromManageCrew && !IsOffSigner && !OnSignerCrewDueRelief.HasValue) return "Sign off date cannot be blank.";
                // Unlike the leaver check, a joiner's sign-off equal to sign-on is rejected, so at
                // least a later time is needed.
                if (IsCrewSelected && IsFromManageCrew && !IsOffSigner && OnSignerCrewDueRelief.HasValue && OnSignerCrewSignOn.HasValue && OnSignerCrewDueRelief.Value <= OnSignerCrewSignOn.Value) return string.Format("Sign off date cannot be less than or equal to sign on date {0}.", OnSignerCrewSignOn.Value.ToLongDateString());
                // No error; the message in the rule above uses the long date format, while the
                // leaver message uses the short one.
                return null;
            });

            // Rule for the joiner's e-mail address. A string of spaces counts as blank.
            AddPropertyValidation(() => EmailAddress, () =>
            {

                // The e-mail is required only for joiners whose e-mail is used for login.
                if (IsCrewSelected && !IsOffSigner && IsEmailUseForLogin && string.IsNullOrWhiteSpace(EmailAddress)) return "Email address cannot be blank.";
                // No error for leavers or when the e-mail is not used for login.
                return null;
            });
        }

        /// <summary>
        /// Releases this row's messenger registration, commands, callback, task list and lookups,
        /// then calls the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The unregister call must use the same token as the registration, or the messenger
            // would keep delivering document lists to this disposed row.
            Messenger.Default.Unregister<List<UnsyncCrewDocumentDetail>>(this, this.ID, SetDocuments);
            if (_navigateCrewDetailsCommand != null)
            {
                // Dropping the cached command means a later read of NavigateCrewDetailsCommand
                // builds a new one.
                _navigateCrewDetailsCommand = null;
            }

            if (IsSelectionChanged != null)
            {
                // After this, the parameterless RaisePropertyChanged overload does nothing.
                IsSelectionChanged = null;
            }

            // The task list is emptied before the reference is dropped, so no other holder of the
            // list keeps these rows.
            if (TaskList != null)
            {
                TaskList.Clear();
                // Assigned through the property, so a TaskList change notification is raised
                // during cleanup.
                TaskList = null;
            }
            if (SelectedOffsignerReason != null)
            {
                // Assigned through the property, so bindings see the lookup cleared.
                SelectedOffsignerReason = null;
            }
            if (SelectedReason != null)
            {
                SelectedReason = null;
            }
            // The base cleanup runs last, after this row has unregistered and dropped its own
            // references.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Joiner name in "Last, First" form, built in SetOffSignerAndOnSignerFullName. This and
        /// the plain properties below are not entity fields. Their setters never mark the row dirty
        /// and always raise a notification, even for an equal value.
        /// </summary>
        public string CrewLastFirstName
        {
            get { return _crewLastFirstName; }
            set
            {
                _crewLastFirstName = value;
                RaisePropertyChanged(() => CrewLastFirstName);
            }
        }

        /// <summary>
        /// Display name for the row: the leaver's full name when it is present, otherwise the
        /// joiner's.
        /// </summary>
        public string CrewName
        {
            get { return _crewName; }
            set
            {
                _crewName = value;
                RaisePropertyChanged(() => CrewName);
            }
        }

        /// <summary>
        /// Gate for every validation rule in CreateValidations.
        /// </summary>
        public bool IsCrewSelected
        {
            get { return _isCrewSelected; }
            set
            {
                _isCrewSelected = value;
                RaisePropertyChanged(() => IsCrewSelected);
            }
        }

        /// <summary>
        /// The public setter can change the value, but OnInitialised and SetDocuments overwrite it
        /// whenever they recompute it from the document list.
        /// </summary>
        public bool IsDocumentDetailsAvailable
        {
            get { return _isDocumentDetailsAvailable; }
            set
            {
                _isDocumentDetailsAvailable = value;
                RaisePropertyChanged(() => IsDocumentDetailsAvailable);
            }
        }

        /// <summary>
        /// When true, the joiner's sign-off date becomes required and must be later than the
        /// sign-on date.
        /// </summary>
        public bool IsFromManageCrew
        {
            get { return _isFromManageCrew; }
            set
            {
                _isFromManageCrew = value;
                RaisePropertyChanged(() => IsFromManageCrew);
            }
        }

        /// <summary>
        /// Chooses between the leaver rules and the joiner rules. When true, a change to the
        /// sign-on date never recalculates the due relief.
        /// </summary>
        public bool IsOffSigner
        {
            get { return _isOffSigner; }
            set
            {
                _isOffSigner = value;
                RaisePropertyChanged(() => IsOffSigner);
            }
        }

        /// <summary>
        /// True when the contract length is positive, because the sign-off date is then derived
        /// from the contract.
        /// </summary>
        public bool IsSignffDateDisable
        {
            get { return _isSignOffDateDisable; }
            set
            {
                _isSignOffDateDisable = value;
                RaisePropertyChanged(() => IsSignffDateDisable);
            }
        }

        /// <summary>
        /// True when CrewIdTp was non-blank at initialisation. It exempts the row from the leaver
        /// reason rule.
        /// </summary>
        public bool IsUnsyncCrew
        {
            get { return _isUnsyncCrew; }
            set
            {
                _isUnsyncCrew = value;
                RaisePropertyChanged(() => IsUnsyncCrew);
            }
        }

        /// <summary>
        /// Built in SetOffSignerAndOnSignerFullName as "Last, First Middle" from the leaver's name
        /// fields.
        /// </summary>
        public string OffSignerFullName
        {
            get { return _offSignerFullName; }
            set
            {
                _offSignerFullName = value;
                RaisePropertyChanged(() => OffSignerFullName);
            }
        }

        /// <summary>
        /// Built in SetOffSignerAndOnSignerFullName as "Last, First Middle" from the joiner's name
        /// fields.
        /// </summary>
        public string OnSignerFullName
        {
            get { return _onSignerFullName; }
            set
            {
                _onSignerFullName = value;
                RaisePropertyChanged(() => OnSignerFullName);
            }
        }

        /// <summary>
        /// Snapshot of the joiner's sign-on date taken at the end of OnInitialised.
        /// </summary>
        public DateTime? PlannedSignOnDate
        {
            get { return _plannedSignOnDate; }
            set
            {
                _plannedSignOnDate = value;
                RaisePropertyChanged(() => PlannedSignOnDate);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedOffsignerReason
        {
            get { return _selectedOffsignerReason; }
            set
            {
                _selectedOffsignerReason = value;
                RaisePropertyChanged(() => SelectedOffsignerReason);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                _selectedReason = value;
                RaisePropertyChanged(() => SelectedReason);
            }
        }

        /// <summary>
        /// Sent as SignedOffDate when navigating to crew details.
        /// </summary>
        public DateTime? SignOffDate
        {
            get { return _signOffDate; }
            set
            {
                _signOffDate = value;
                RaisePropertyChanged(() => SignOffDate);
            }
        }

        /// <summary>
        /// Sent as SignOnDate when navigating to crew details.
        /// </summary>
        public DateTime? SignOnDate
        {
            get { return _signOnDate; }
            set
            {
                _signOnDate = value;
                RaisePropertyChanged(() => SignOnDate);
            }
        }

        /// <summary>
        /// A list of other rows of the same type. Cleanup clears it and sets it to null.
        /// </summary>
        public List<OBJoinerLeaverViewModel> TaskList
        {
            get { return _taskList; }
            set
            {
                _taskList = value;
                RaisePropertyChanged(() => TaskList);
            }
        }

        /// <summary>
        /// Sent as the vessel in both the document screen and the crew details navigation.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
