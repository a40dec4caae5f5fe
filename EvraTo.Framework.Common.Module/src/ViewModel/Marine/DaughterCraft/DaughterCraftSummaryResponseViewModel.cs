/*
 * Wraps a daughter-craft summary response entity for data binding, exposing each entity field as a
 * change-notifying property and adding display text and navigation commands on top. The wrapped
 * properties read and write the entity directly and call AddConditionalIsDirty only when a value
 * differs, while a few separate backing fields hold text that OnInitialised derives at
 * construction. Every constructor runs OnInitialised last, so the derived fields reflect the
 * entity as passed in or as OnCreated left it. The commands read the current property values when
 * they execute and hand ids and flags to the navigation service: for the craft itself, its parent
 * vessel, port services, voyage reporting and the certificate, work order, defect and inspection
 * lists.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
    public partial class DaughterCraftSummaryResponseViewModel : BaseEntityWrapper<DaughterCraftSummaryResponse>
    {
        #region Private Variables
        /// <summary>
        /// These backing fields hold display values derived in OnInitialised. They are not part of
        /// the wrapped entity and never mark it dirty.
        /// </summary>
        private bool _isActivityStatusVisible;
        /// <summary>
        /// OnInitialised always assigns a number here, so after construction this is null only if
        /// something sets it to null later. Its value is EstimatedDistance minus TotalDistance as
        /// they stood at that moment.
        /// </summary>
        private float? _distanceToGo;
        /// <summary>
        /// This is set only when FromPortName is not blank. Nothing clears it, so if OnInitialised
        /// runs again with a blank name, the earlier text stays in place.
        /// </summary>
        private string _fromPort;
        /// <summary>
        /// This follows the same rule as _fromPort but is built from ToCntCode and ToPortName. Both
        /// fields can hold text at the same time.
        /// </summary>
        private string _toPort;
        /// <summary>
        /// This stays null while CraftAge is blank and is not cleared if CraftAge later becomes
        /// blank.
        /// </summary>
        private string _craftAgeInString;

        /// <summary>
        /// Unlike FromPort and ToPort, this picks one of the two ports depending on
        /// IsSeaPassageEvent. It is left untouched when neither branch in OnInitialised applies, so
        /// it can stay null.
        /// </summary>
        private string _toPortLocationDataMemberBinding;

        /// <summary>
        /// Each command field starts null and is filled the first time its public property is read.
        /// Nothing resets them, so each wrapper keeps one command instance for its whole life.
        /// </summary>
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _navigateMotherVesselCommand;
        private RelayCommand _openFirstPortServicesCommand;
        private RelayCommand _openSecondPortServicesCommand;
        private RelayCommand _navigateVoyageReportingWithAutoOpenCommand;
        /// <summary>
        /// The eight list commands from here down differ only in which dialog they open and the
        /// IsOverdue value they pass. All of them key the list by CraftId.
        /// </summary>
        private RelayCommand _openCertificateOverdueCommand;
        private RelayCommand _openCertificateInRangeCommand;
        private RelayCommand _openWorkOrderOverdueCommand;
        private RelayCommand _openWorkOrderDueCommand;
        private RelayCommand _openDefectOverdueCommand;
        private RelayCommand _openDefectOpenCommand;
        private RelayCommand _openInspectionOverdueCommand;
        private RelayCommand _openInspectionOutstandingCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// This is true only when the activity status key is the Proposed one.
        /// </summary>
        public bool IsActivityStatusVisible
        {
            get { return _isActivityStatusVisible; }
            // Set takes a lambda naming the property, so the raised notification carries the right
            // name and a rename is checked when the code is built. These derived properties never
            // call AddConditionalIsDirty or any Changing or Changed hook.
            set { Set(() => IsActivityStatusVisible, ref _isActivityStatusVisible, value); }
        }

        /// <summary>
        /// This is computed once by OnInitialised and can be negative.
        /// </summary>
        public float? DistanceToGo
        {
            get { return _distanceToGo; }
            set { Set(() => DistanceToGo, ref _distanceToGo, value); }
        }

        /// <summary>
        /// This is the departure port in "CODE - NAME" form. With code "AB" and name "NORTHPORT" it
        /// reads "AB - NORTHPORT".
        /// </summary>
        public string FromPort
        {
            get { return _fromPort; }
            set { Set(() => FromPort, ref _fromPort, value); }
        }

        /// <summary>
        /// This is built the same way from the destination's code and name, independently of the
        /// sea-passage flag.
        /// </summary>
        public string ToPort
        {
            get { return _toPort; }
            set { Set(() => ToPort, ref _toPort, value); }
        }

        public string CraftAgeInString
        {
            get { return _craftAgeInString; }
            set { Set(() => CraftAgeInString, ref _craftAgeInString, value); }
        }

        /// <summary>
        /// This holds the current location line: the destination during a sea passage, otherwise
        /// the departure port.
        /// </summary>
        public string ToPortLocationDataMemberBinding
        {
            get { return _toPortLocationDataMemberBinding; }
            set { Set(() => ToPortLocationDataMemberBinding, ref _toPortLocationDataMemberBinding, value); }
        }

        /// <summary>
        /// All wrapped properties below follow one pattern. They are ignored while there is no
        /// entity. The Changing hook may rewrite the value first. The entity, dirty flag and
        /// Changed hook are touched only when the value really differs. The change notification is
        /// raised even when nothing changed.
        /// </summary>
        public string CraftId
        {
            // The null-conditional read makes every getter in this pattern return null instead of
            // throwing when no entity is attached. The count properties further down return 0
            // instead.
            get { return Entity?.CraftId; }
            set
            {
                if (Entity != null)
                {
                    // The hook gets the value by ref, so the equality test and the stored value
                    // use whatever it leaves.
                    OnCraftIdChanging(ref value);
                    // object.Equals compares strings by content, so assigning an equal string held
                    // in a different instance counts as no change.
                    if (!object.Equals(Entity.CraftId, value))
                    {
                        Entity.CraftId = value;
                        // The order is: store the value in the entity, then AddConditionalIsDirty,
                        // then the Changed hook. A Changed hook therefore already sees the new
                        // value in Entity.
                        AddConditionalIsDirty();
                        OnCraftIdChanged();
                    }
                    // This is raised even for an equal value, so bindings refresh after the hook
                    // may have altered the input.
                    RaisePropertyChanged(() => CraftId);
                }
            }
        }

        /// <summary>
        /// Nothing else in this class reads CraftName. It only passes between the entity and the
        /// bindings, as do CraftImoNumber and CraftType below.
        /// </summary>
        public string CraftName
        {
            get { return Entity?.CraftName; }
            set
            {
                if (Entity != null)
                {
                    OnCraftNameChanging(ref value);
                    if (!object.Equals(Entity.CraftName, value))
                    {
                        Entity.CraftName = value;
                        AddConditionalIsDirty();
                        OnCraftNameChanged();
                    }
                    RaisePropertyChanged(() => CraftName);
                }
            }
        }

        public string CraftImoNumber
        {
            get { return Entity?.CraftImoNumber; }
            set
            {
                if (Entity != null)
                {
                    OnCraftImoNumberChanging(ref value);
                    if (!object.Equals(Entity.CraftImoNumber, value))
                    {
                        Entity.CraftImoNumber = value;
                        AddConditionalIsDirty();
                        OnCraftImoNumberChanged();
                    }
                    RaisePropertyChanged(() => CraftImoNumber);
                }
            }
        }

        public string CraftType
        {
            get { return Entity?.CraftType; }
            set
            {
                if (Entity != null)
                {
                    OnCraftTypeChanging(ref value);
                    if (!object.Equals(Entity.CraftType, value))
                    {
                        Entity.CraftType = value;
                        AddConditionalIsDirty();
                        OnCraftTypeChanged();
                    }
                    RaisePropertyChanged(() => CraftType);
                }
            }
        }

        /// <summary>
        /// object.Equals on two nullable DateTimes compares the values, and two nulls count as
        /// equal. Setting null over null therefore only raises the notification. DateTime equality
        /// compares ticks and ignores Kind, so the same instant tagged with a different Kind counts
        /// as unchanged.
        /// </summary>
        public DateTime? CraftBuildDate
        {
            get { return Entity?.CraftBuildDate; }
            set
            {
                if (Entity != null)
                {
                    OnCraftBuildDateChanging(ref value);
                    if (!object.Equals(Entity.CraftBuildDate, value))
                    {
                        Entity.CraftBuildDate = value;
                        AddConditionalIsDirty();
                        OnCraftBuildDateChanged();
                    }
                    RaisePropertyChanged(() => CraftBuildDate);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this once to build CraftAgeInString. It stays a string throughout
        /// this class and is never checked as a number.
        /// </summary>
        public string CraftAge
        {
            get { return Entity?.CraftAge; }
            set
            {
                if (Entity != null)
                {
                    OnCraftAgeChanging(ref value);
                    if (!object.Equals(Entity.CraftAge, value))
                    {
                        Entity.CraftAge = value;
                        AddConditionalIsDirty();
                        OnCraftAgeChanged();
                    }
                    RaisePropertyChanged(() => CraftAge);
                }
            }
        }

        /// <summary>
        /// This serves as the parent vessel id. NavigateMotherVessel, both sets of port services
        /// arguments and the voyage reporting parameter all pass it on. A blank value disables only
        /// the mother-vessel link, because the other commands do not check it.
        /// </summary>
        public string AssignedToId
        {
            get { return Entity?.AssignedToId; }
            set
            {
                if (Entity != null)
                {
                    OnAssignedToIdChanging(ref value);
                    if (!object.Equals(Entity.AssignedToId, value))
                    {
                        Entity.AssignedToId = value;
                        AddConditionalIsDirty();
                        OnAssignedToIdChanged();
                    }
                    RaisePropertyChanged(() => AssignedToId);
                }
            }
        }
        
        /// <summary>
        /// No command or derived field uses this. It exists for display only.
        /// </summary>
        public string AssignedToName
        {
            get { return Entity?.AssignedToName; }
            set
            {
                if (Entity != null)
                {
                    OnAssignedToNameChanging(ref value);
                    if (!object.Equals(Entity.AssignedToName, value))
                    {
                        Entity.AssignedToName = value;
                        AddConditionalIsDirty();
                        OnAssignedToNameChanged();
                    }
                    RaisePropertyChanged(() => AssignedToName);
                }
            }
        }

        /// <summary>
        /// This decides whether OpenFirstPortServices can fall back to the departure port and
        /// whether OpenSecondPortServices does anything at all. A blank id disables both departure
        /// links.
        /// </summary>
        public string FromPortId
        {
            get { return Entity?.FromPortId; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortIdChanging(ref value);
                    if (!object.Equals(Entity.FromPortId, value))
                    {
                        Entity.FromPortId = value;
                        AddConditionalIsDirty();
                        OnFromPortIdChanged();
                    }
                    RaisePropertyChanged(() => FromPortId);
                }
            }
        }

        /// <summary>
        /// A blank name leaves FromPort null. Outside a sea passage, it also leaves
        /// ToPortLocationDataMemberBinding unset.
        /// </summary>
        public string FromPortName
        {
            get { return Entity?.FromPortName; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortNameChanging(ref value);
                    if (!object.Equals(Entity.FromPortName, value))
                    {
                        Entity.FromPortName = value;
                        AddConditionalIsDirty();
                        OnFromPortNameChanged();
                    }
                    RaisePropertyChanged(() => FromPortName);
                }
            }
        }

        /// <summary>
        /// This id is checked only for sea passages. For a port call, no command in this class uses
        /// the destination id.
        /// </summary>
        public string ToPortId
        {
            get { return Entity?.ToPortId; }
            set
            {
                if (Entity != null)
                {
                    OnToPortIdChanging(ref value);
                    if (!object.Equals(Entity.ToPortId, value))
                    {
                        Entity.ToPortId = value;
                        AddConditionalIsDirty();
                        OnToPortIdChanged();
                    }
                    RaisePropertyChanged(() => ToPortId);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this for ToPort and, during a sea passage, for the location line.
        /// </summary>
        public string ToPortName
        {
            get { return Entity?.ToPortName; }
            set
            {
                if (Entity != null)
                {
                    OnToPortNameChanging(ref value);
                    if (!object.Equals(Entity.ToPortName, value))
                    {
                        Entity.ToPortName = value;
                        AddConditionalIsDirty();
                        OnToPortNameChanged();
                    }
                    RaisePropertyChanged(() => ToPortName);
                }
            }
        }

        /// <summary>
        /// The date part of this value is the centre of the filter window that
        /// NavigateVoyageReportWithAutoOpen sends to voyage reporting. When it is null, both filter
        /// bounds are sent as null.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            set
            {
                if (Entity != null)
                {
                    OnFromDateChanging(ref value);
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// No logic in this class reads this. The voyage filter is built from FromDate alone.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set
            {
                if (Entity != null)
                {
                    OnToDateChanging(ref value);
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// FromStatus and ToStatus only pass through to the bindings. No branch here depends on
        /// them.
        /// </summary>
        public string FromStatus
        {
            get { return Entity?.FromStatus; }
            set
            {
                if (Entity != null)
                {
                    OnFromStatusChanging(ref value);
                    if (!object.Equals(Entity.FromStatus, value))
                    {
                        Entity.FromStatus = value;
                        AddConditionalIsDirty();
                        OnFromStatusChanged();
                    }
                    RaisePropertyChanged(() => FromStatus);
                }
            }
        }

        public string ToStatus
        {
            get { return Entity?.ToStatus; }
            set
            {
                if (Entity != null)
                {
                    OnToStatusChanging(ref value);
                    if (!object.Equals(Entity.ToStatus, value))
                    {
                        Entity.ToStatus = value;
                        AddConditionalIsDirty();
                        OnToStatusChanged();
                    }
                    RaisePropertyChanged(() => ToStatus);
                }
            }
        }

        /// <summary>
        /// This is the prefix of FromPort and of the fallback location line. It is not checked, so
        /// the text is built even when the code is blank and the name is set.
        /// </summary>
        public string FromCntCode
        {
            get { return Entity?.FromCntCode; }
            set
            {
                if (Entity != null)
                {
                    OnFromCntCodeChanging(ref value);
                    if (!object.Equals(Entity.FromCntCode, value))
                    {
                        Entity.FromCntCode = value;
                        AddConditionalIsDirty();
                        OnFromCntCodeChanged();
                    }
                    RaisePropertyChanged(() => FromCntCode);
                }
            }
        }

        public string ToCntCode
        {
            get { return Entity?.ToCntCode; }
            set
            {
                if (Entity != null)
                {
                    OnToCntCodeChanging(ref value);
                    if (!object.Equals(Entity.ToCntCode, value))
                    {
                        Entity.ToCntCode = value;
                        AddConditionalIsDirty();
                        OnToCntCodeChanged();
                    }
                    RaisePropertyChanged(() => ToCntCode);
                }
            }
        }

        /// <summary>
        /// This is sent to voyage reporting as PosId and as the only entry of PosIdList in the
        /// departure port arguments. A null id gives a one-item list that holds null, not an empty
        /// list.
        /// </summary>
        public string ActivityId
        {
            get { return Entity?.ActivityId; }
            set
            {
                if (Entity != null)
                {
                    OnActivityIdChanging(ref value);
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                        OnActivityIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }

        /// <summary>
        /// For sea passages, OnInitialised overwrites this through the setter. The name from the
        /// entity is then replaced, and the Changing and Changed hooks run during construction.
        /// </summary>
        public string ActivityName
        {
            get { return Entity?.ActivityName; }
            set
            {
                if (Entity != null)
                {
                    OnActivityNameChanging(ref value);
                    if (!object.Equals(Entity.ActivityName, value))
                    {
                        Entity.ActivityName = value;
                        AddConditionalIsDirty();
                        OnActivityNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityName);
                }
            }
        }

        /// <summary>
        /// Only OnInitialised reads this, to choose between the two sea-passage labels. Changing it
        /// later does not relabel ActivityName.
        /// </summary>
        public string ActivityType
        {
            get { return Entity?.ActivityType; }
            set
            {
                if (Entity != null)
                {
                    OnActivityTypeChanging(ref value);
                    if (!object.Equals(Entity.ActivityType, value))
                    {
                        Entity.ActivityType = value;
                        AddConditionalIsDirty();
                        OnActivityTypeChanged();
                    }
                    RaisePropertyChanged(() => ActivityType);
                }
            }
        }

        /// <summary>
        /// This is passed unchanged to voyage reporting together with ActivityId and is not checked
        /// for blanks.
        /// </summary>
        public string PlaId
        {
            get { return Entity?.PlaId; }
            set
            {
                if (Entity != null)
                {
                    OnPlaIdChanging(ref value);
                    if (!object.Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                        OnPlaIdChanged();
                    }
                    RaisePropertyChanged(() => PlaId);
                }
            }
        }

        /// <summary>
        /// This is nullable. Every use in this class treats null as false.
        /// </summary>
        public bool? IsSeaPassageEvent
        {
            // OnInitialised and both port services commands read this at the moment they run. The
            // commands therefore follow a later change to the flag.
            get { return Entity?.IsSeaPassageEvent; }
            set
            {
                if (Entity != null)
                {
                    OnIsSeaPassageEventChanging(ref value);
                    if (!object.Equals(Entity.IsSeaPassageEvent, value))
                    {
                        Entity.IsSeaPassageEvent = value;
                        AddConditionalIsDirty();
                        OnIsSeaPassageEventChanged();
                    }
                    RaisePropertyChanged(() => IsSeaPassageEvent);
                }
            }
        }

        /// <summary>
        /// This feeds only the HasAlertTab entry of the departure port arguments.
        /// </summary>
        public bool? FromPortAlertAdded
        {
            get { return Entity?.FromPortAlertAdded; }
            set
            {
                if (Entity != null)
                {
                    OnFromPortAlertAddedChanging(ref value);
                    if (!object.Equals(Entity.FromPortAlertAdded, value))
                    {
                        Entity.FromPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnFromPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => FromPortAlertAdded);
                }
            }
        }

        /// <summary>
        /// This is the only mapped flag that the destination port dialog receives.
        /// </summary>
        public bool? ToPortAlertAdded
        {
            get { return Entity?.ToPortAlertAdded; }
            set
            {
                if (Entity != null)
                {
                    OnToPortAlertAddedChanging(ref value);
                    if (!object.Equals(Entity.ToPortAlertAdded, value))
                    {
                        Entity.ToPortAlertAdded = value;
                        AddConditionalIsDirty();
                        OnToPortAlertAddedChanged();
                    }
                    RaisePropertyChanged(() => ToPortAlertAdded);
                }
            }
        }

        /// <summary>
        /// This flag, PortAgentMapped and PortServiceMapped are used only for the departure port
        /// and never reach the destination dialog.
        /// </summary>
        public bool? CompanyPortMapped
        {
            get { return Entity?.CompanyPortMapped; }
            set
            {
                if (Entity != null)
                {
                    OnCompanyPortMappedChanging(ref value);
                    if (!object.Equals(Entity.CompanyPortMapped, value))
                    {
                        Entity.CompanyPortMapped = value;
                        AddConditionalIsDirty();
                        OnCompanyPortMappedChanged();
                    }
                    RaisePropertyChanged(() => CompanyPortMapped);
                }
            }
        }

        public bool? PortAgentMapped
        {
            get { return Entity?.PortAgentMapped; }
            set
            {
                if (Entity != null)
                {
                    OnPortAgentMappedChanging(ref value);
                    if (!object.Equals(Entity.PortAgentMapped, value))
                    {
                        Entity.PortAgentMapped = value;
                        AddConditionalIsDirty();
                        OnPortAgentMappedChanged();
                    }
                    RaisePropertyChanged(() => PortAgentMapped);
                }
            }
        }

        public bool? PortServiceMapped
        {
            get { return Entity?.PortServiceMapped; }
            set
            {
                if (Entity != null)
                {
                    OnPortServiceMappedChanging(ref value);
                    if (!object.Equals(Entity.PortServiceMapped, value))
                    {
                        Entity.PortServiceMapped = value;
                        AddConditionalIsDirty();
                        OnPortServiceMappedChanged();
                    }
                    RaisePropertyChanged(() => PortServiceMapped);
                }
            }
        }

        /// <summary>
        /// No logic in this class reads this. It only passes through to the bindings.
        /// </summary>
        public string ExternalSourceName
        {
            get { return Entity?.ExternalSourceName; }
            set
            {
                if (Entity != null)
                {
                    OnExternalSourceNameChanging(ref value);
                    if (!object.Equals(Entity.ExternalSourceName, value))
                    {
                        Entity.ExternalSourceName = value;
                        AddConditionalIsDirty();
                        OnExternalSourceNameChanged();
                    }
                    RaisePropertyChanged(() => ExternalSourceName);
                }
            }
        }

        /// <summary>
        /// A name assigned through this setter is stored as given. Only OnInitialised appends its
        /// suffix, and it writes to the entity directly to do so.
        /// </summary>
        public string ActivityStatusName
        {
            get { return Entity?.ActivityStatusName; }
            set
            {
                if (Entity != null)
                {
                    OnActivityStatusNameChanging(ref value);
                    if (!object.Equals(Entity.ActivityStatusName, value))
                    {
                        Entity.ActivityStatusName = value;
                        AddConditionalIsDirty();
                        OnActivityStatusNameChanged();
                    }
                    RaisePropertyChanged(() => ActivityStatusName);
                }
            }
        }

        /// <summary>
        /// OnInitialised reads this once to set IsActivityStatusVisible. Setting it later does not
        /// update that flag.
        /// </summary>
        public string PlkIdActivityStatus
        {
            get { return Entity?.PlkIdActivityStatus; }
            set
            {
                if (Entity != null)
                {
                    OnPlkIdActivityStatusChanging(ref value);
                    if (!object.Equals(Entity.PlkIdActivityStatus, value))
                    {
                        Entity.PlkIdActivityStatus = value;
                        AddConditionalIsDirty();
                        OnPlkIdActivityStatusChanged();
                    }
                    RaisePropertyChanged(() => PlkIdActivityStatus);
                }
            }
        }

        /// <summary>
        /// EstimatedDistance and TotalDistance feed DistanceToGo only when the view model is
        /// initialised. Changing them later leaves DistanceToGo stale.
        /// </summary>
        public float? EstimatedDistance
        {
            get { return Entity?.EstimatedDistance; }
            set
            {
                if (Entity != null)
                {
                    OnEstimatedDistanceChanging(ref value);
                    if (!object.Equals(Entity.EstimatedDistance, value))
                    {
                        Entity.EstimatedDistance = value;
                        AddConditionalIsDirty();
                        OnEstimatedDistanceChanged();
                    }
                    RaisePropertyChanged(() => EstimatedDistance);
                }
            }
        }

        public float? TotalDistance
        {
            get { return Entity?.TotalDistance; }
            set
            {
                if (Entity != null)
                {
                    OnTotalDistanceChanging(ref value);
                    if (!object.Equals(Entity.TotalDistance, value))
                    {
                        Entity.TotalDistance = value;
                        AddConditionalIsDirty();
                        OnTotalDistanceChanged();
                    }
                    RaisePropertyChanged(() => TotalDistance);
                }
            }
        }

        /// <summary>
        /// This is held as text and is never parsed here. Nothing ties it to TotalDistance.
        /// </summary>
        public string TimeSailed
        {
            get { return Entity?.TimeSailed; }
            set
            {
                if (Entity != null)
                {
                    OnTimeSailedChanging(ref value);
                    if (!object.Equals(Entity.TimeSailed, value))
                    {
                        Entity.TimeSailed = value;
                        AddConditionalIsDirty();
                        OnTimeSailedChanged();
                    }
                    RaisePropertyChanged(() => TimeSailed);
                }
            }
        }

        /// <summary>
        /// LastReportedEvent and DateOfArrival below only pass through to the bindings. No command
        /// or derived field reads them.
        /// </summary>
        public DateTime? LastReportedEvent
        {
            get { return Entity?.LastReportedEvent; }
            set
            {
                if (Entity != null)
                {
                    OnLastReportedEventChanging(ref value);
                    if (!object.Equals(Entity.LastReportedEvent, value))
                    {
                        Entity.LastReportedEvent = value;
                        AddConditionalIsDirty();
                        OnLastReportedEventChanged();
                    }
                    RaisePropertyChanged(() => LastReportedEvent);
                }
            }
        }

        public DateTime? DateOfArrival
        {
            get { return Entity?.DateOfArrival; }
            set
            {
                if (Entity != null)
                {
                    OnDateOfArrivalChanging(ref value);
                    if (!object.Equals(Entity.DateOfArrival, value))
                    {
                        Entity.DateOfArrival = value;
                        AddConditionalIsDirty();
                        OnDateOfArrivalChanged();
                    }
                    RaisePropertyChanged(() => DateOfArrival);
                }
            }
        }

        /// <summary>
        /// The counts read as 0 when there is no entity, so the badges never bind to null.
        /// </summary>
        public int WorkOrderOverdueCount
        {
            get { return Entity?.WorkOrderOverdueCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderOverdueCountChanging(ref value);
                    // Boxed int equality compares by value, so setting the same count does not
                    // mark the wrapper dirty.
                    if (!object.Equals(Entity.WorkOrderOverdueCount, value))
                    {
                        Entity.WorkOrderOverdueCount = value;
                        AddConditionalIsDirty();
                        OnWorkOrderOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderOverdueCount);
                }
            }
        }

        public int WorkOrderDueCount
        {
            get { return Entity?.WorkOrderDueCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnWorkOrderDueCountChanging(ref value);
                    if (!object.Equals(Entity.WorkOrderDueCount, value))
                    {
                        Entity.WorkOrderDueCount = value;
                        AddConditionalIsDirty();
                        OnWorkOrderDueCountChanged();
                    }
                    RaisePropertyChanged(() => WorkOrderDueCount);
                }
            }
        }

        public int DefectOverdueCount
        {
            get { return Entity?.DefectOverdueCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnDefectOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.DefectOverdueCount, value))
                    {
                        Entity.DefectOverdueCount = value;
                        AddConditionalIsDirty();
                        OnDefectOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => DefectOverdueCount);
                }
            }
        }

        public int DefectOpenCount
        {
            get { return Entity?.DefectOpenCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnDefectOpenCountChanging(ref value);
                    if (!object.Equals(Entity.DefectOpenCount, value))
                    {
                        Entity.DefectOpenCount = value;
                        AddConditionalIsDirty();
                        OnDefectOpenCountChanged();
                    }
                    RaisePropertyChanged(() => DefectOpenCount);
                }
            }
        }

        /// <summary>
        /// The count properties are plain data in this class. The matching list commands never
        /// check them, so a list still opens when its count is 0.
        /// </summary>
        public int CertificateOverdueCount
        {
            get { return Entity?.CertificateOverdueCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.CertificateOverdueCount, value))
                    {
                        Entity.CertificateOverdueCount = value;
                        AddConditionalIsDirty();
                        OnCertificateOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => CertificateOverdueCount);
                }
            }
        }

        public int CertificateInRangeCount
        {
            get { return Entity?.CertificateInRangeCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnCertificateInRangeCountChanging(ref value);
                    if (!object.Equals(Entity.CertificateInRangeCount, value))
                    {
                        Entity.CertificateInRangeCount = value;
                        AddConditionalIsDirty();
                        OnCertificateInRangeCountChanged();
                    }
                    RaisePropertyChanged(() => CertificateInRangeCount);
                }
            }
        }

        public int InspectionFindingOutstandingCount
        {
            get { return Entity?.InspectionFindingOutstandingCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnInspectionFindingOutstandingCountChanging(ref value);
                    if (!object.Equals(Entity.InspectionFindingOutstandingCount, value))
                    {
                        Entity.InspectionFindingOutstandingCount = value;
                        AddConditionalIsDirty();
                        OnInspectionFindingOutstandingCountChanged();
                    }
                    RaisePropertyChanged(() => InspectionFindingOutstandingCount);
                }
            }
        }

        public int InspectionFindingOverdueCount
        {
            get { return Entity?.InspectionFindingOverdueCount ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnInspectionFindingOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.InspectionFindingOverdueCount, value))
                    {
                        Entity.InspectionFindingOverdueCount = value;
                        AddConditionalIsDirty();
                        OnInspectionFindingOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => InspectionFindingOverdueCount);
                }
            }
        }
        #endregion

        #region ICommands
        /// <summary>
        /// Each command is created on first access and then reused, so bindings always see the same
        /// instance. None has a can-execute check, so a command with missing ids is simply a no-op
        /// or opens with null arguments.
        /// </summary>
        public RelayCommand NavigateVesselCommand => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
        /// <summary>
        /// This opens AssignedToId instead of CraftId, using the same vessel navigation call as
        /// NavigateVesselCommand.
        /// </summary>
        public RelayCommand NavigateMotherVesselCommand => _navigateMotherVesselCommand ?? (_navigateMotherVesselCommand = new RelayCommand(NavigateMotherVessel));
        /// <summary>
        /// Which port this opens is decided when the command executes, from IsSeaPassageEvent and
        /// the port ids at that moment.
        /// </summary>
        public RelayCommand OpenFirstPortServicesCommand => _openFirstPortServicesCommand ?? (_openFirstPortServicesCommand = new RelayCommand(OpenFirstPortServices));
        /// <summary>
        /// For a port call this is a no-op, because OpenSecondPortServices acts only during a sea
        /// passage.
        /// </summary>
        public RelayCommand OpenSecondPortServicesCommand => _openSecondPortServicesCommand ?? (_openSecondPortServicesCommand = new RelayCommand(OpenSecondPortServices));
        /// <summary>
        /// This command goes to voyage reporting with the auto-open flag set.
        /// </summary>
        public RelayCommand NavigateVoyageReportingWithAutoOpenCommand => _navigateVoyageReportingWithAutoOpenCommand ?? (_navigateVoyageReportingWithAutoOpenCommand = new RelayCommand(NavigateVoyageReportWithAutoOpen));
        public RelayCommand OpenCertificateOverdueCommand => _openCertificateOverdueCommand ?? (_openCertificateOverdueCommand = new RelayCommand(OpenCertificateOverdue));
        public RelayCommand OpenCertificateInRangeCommand => _openCertificateInRangeCommand ?? (_openCertificateInRangeCommand = new RelayCommand(OpenCertificateInRange));
        /// <summary>
        /// Each list command builds a new parameter object on every run, so nothing carries over
        /// from one click to the next.
        /// </summary>
        public RelayCommand OpenWorkOrderOverdueCommand => _openWorkOrderOverdueCommand ?? (_openWorkOrderOverdueCommand = new RelayCommand(OpenWorkOrderOverdue));
        public RelayCommand OpenWorkOrderDueCommand => _openWorkOrderDueCommand ?? (_openWorkOrderDueCommand = new RelayCommand(OpenWorkOrderDue));
        public RelayCommand OpenDefectOverdueCommand => _openDefectOverdueCommand ?? (_openDefectOverdueCommand = new RelayCommand(OpenDefectOverdue));
        public RelayCommand OpenDefectOpenCommand => _openDefectOpenCommand ?? (_openDefectOpenCommand = new RelayCommand(OpenDefectOpen));
        public RelayCommand OpenInspectionOverdueCommand => _openInspectionOverdueCommand ?? (_openInspectionOverdueCommand = new RelayCommand(OpenInspectionOverdue));
        public RelayCommand OpenInspectionOutstandingCommand => _openInspectionOutstandingCommand ?? (_openInspectionOutstandingCommand = new RelayCommand(OpenInspectionOutstanding));
        #endregion

        /// <summary>
        /// This chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public DaughterCraftSummaryResponseViewModel(DaughterCraftSummaryResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// This wraps an existing entity. Unlike the empty-entity constructor, it passes false as
        /// the third base argument and does not call OnCreated.
        /// </summary>
        public DaughterCraftSummaryResponseViewModel(DaughterCraftSummaryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs after the base constructor, so it sees the entity as the base left it.
            // With no entity, the port and age texts stay null and DistanceToGo becomes 0.
            OnInitialised();
        }

        /// <summary>
        /// The entity starts as a fresh empty response. The derived display fields are computed
        /// once here and are not recomputed when the wrapped properties change later.
        /// </summary>
        public DaughterCraftSummaryResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DaughterCraftSummaryResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any setup it does on the entity is visible
            // to the derived fields.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This derives the display-only fields from the loaded entity. It runs from the
        /// constructor, so it sees whatever the base constructor and OnCreated left in the entity.
        /// </summary>
        public void OnInitialised()
        {
            // This compares against the stored key of the Proposed status. A null or different key
            // hides the activity status.
            IsActivityStatusVisible = PlkIdActivityStatus == EnumsHelper.GetKeyValue(POSActivityStatus.Proposed);

            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.ActivityStatusName))
            {
                // This writes to the entity directly, so it skips the property setter, its
                // Changing/Changed hooks and the dirty mark. The suffix is added again on every
                // call, so a second call would end in "... port call activity. port call
                // activity.".
                Entity.ActivityStatusName += $" port call activity.";
                // The entity was changed behind the property, so the binding has to be told here.
                RaisePropertyChanged(() => ActivityStatusName);
            }

            // A missing sea-passage flag counts as false, so such a record is treated as a port
            // call.
            if (IsSeaPassageEvent.GetValueOrDefault())
            {
                // Any activity type other than exactly "Loaded", including null or other casing,
                // is shown as ballast. Because this goes through the setter, it can mark the
                // wrapper dirty if it differs from the stored name.
                ActivityName = ActivityType == "Loaded" ? "SEA PASSAGE LOADED" : "SEA PASSAGE BALLAST";
            }

            // During a sea passage the location shows the destination. Otherwise, or when the
            // destination name is blank, it falls back to the departure port. If both names are
            // blank the binding stays null.
            if (IsSeaPassageEvent.GetValueOrDefault() && !string.IsNullOrWhiteSpace(ToPortName))
            {
                // A null country code still leaves the separator, so the text reads " - NAME".
                ToPortLocationDataMemberBinding = $"{ToCntCode} - {ToPortName}";
            }
            else if(!string.IsNullOrWhiteSpace(FromPortName))
            {
                // This uses the same "CODE - NAME" form as FromPort, so in this branch the two
                // strings are equal.
                ToPortLocationDataMemberBinding = $"{FromCntCode} - {FromPortName}";
            }

            // Missing distances count as zero, and nothing clamps the result. An estimate of 1200
            // with 450 sailed gives 750 to go, a missing estimate with 450 sailed gives -450, and
            // both missing gives 0.
            DistanceToGo = (EstimatedDistance.GetValueOrDefault() - TotalDistance.GetValueOrDefault());

            // FromPort and ToPort stay null when the port name is blank. The view can then show
            // nothing rather than a lone separator.
            if (!string.IsNullOrWhiteSpace(FromPortName))
            {
                // FromPort and ToPort are filled independently of the sea-passage flag, unlike
                // ToPortLocationDataMemberBinding.
                FromPort = $"{FromCntCode} - {FromPortName}";
            }

            if (!string.IsNullOrWhiteSpace(ToPortName))
            {
                ToPort = $"{ToCntCode} - {ToPortName}";
            }

            // CraftAge arrives already as text and is not parsed. A value of "12" shows as "12
            // year(s)".
            if (!string.IsNullOrWhiteSpace(CraftAge))
            {
                CraftAgeInString = $"{CraftAge} year(s)";
            }
        }

        /// <summary>
        /// This opens the craft's own vessel record. A blank id leaves the command as a no-op.
        /// </summary>
        private void NavigateVessel()
        {
            if (!string.IsNullOrWhiteSpace(CraftId))
            {
                // Both vessel navigation commands pass the same two false arguments, so the craft
                // and its parent open the same way.
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(CraftId, false, false);
            }
        }

        /// <summary>
        /// This opens the parent ship, which is found through AssignedToId. A blank id does
        /// nothing.
        /// </summary>
        private void NavigateMotherVessel()
        {
            if (!string.IsNullOrWhiteSpace(AssignedToId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(AssignedToId, false, false);
            }
        }

        /// <summary>
        /// This is the primary port link. During a sea passage it opens the destination when there
        /// is one, and otherwise the departure port. With no usable port id it does nothing.
        /// </summary>
        private void OpenFirstPortServices()
        {
            // If this is a sea passage without a destination id, it falls through to the departure
            // port.
            if (IsSeaPassageEvent.GetValueOrDefault() && !string.IsNullOrWhiteSpace(ToPortId))
            {
                // In the sea-passage branch the destination arguments are used, and they carry
                // only the alert flag and the ids.
                VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetToPortServicesDialog());
            }
            else if (!string.IsNullOrWhiteSpace(FromPortId))
            {
                VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetFromPortServicesDialog());
            }
        }

        /// <summary>
        /// The second link only applies to sea passages, where it opens the departure port. For
        /// port calls this command does nothing.
        /// </summary>
        private void OpenSecondPortServices()
        {
            if (IsSeaPassageEvent.GetValueOrDefault() && !string.IsNullOrWhiteSpace(FromPortId))
            {
                // This sends the same departure arguments as the port-call branch of
                // OpenFirstPortServices. During a sea passage the first link reaches the
                // destination and this one reaches the departure port.
                VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetFromPortServicesDialog());
            }
        }

        /// <summary>
        /// These are the dialog arguments for the departure port. Each tab flag is true only when
        /// the mapped value is present and true, so a null value hides the tab.
        /// </summary>
        private Dictionary<string, object> GetFromPortServicesDialog()
        {
            // A new dictionary is built on every call. The string keys must match what the dialog
            // reads. A collection initializer throws on a repeated key, and each key appears once
            // here. HasValue && Value maps both null and false to false.
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "PortId", FromPortId },
                { "VesselId", AssignedToId },
                { "HasAlertTab", FromPortAlertAdded.HasValue && FromPortAlertAdded.Value },
                { "HasCompaniesTab", CompanyPortMapped.HasValue && CompanyPortMapped.Value },
                { "HasAgentTab", PortAgentMapped.HasValue && PortAgentMapped.Value },
                { "HasServiceTab", PortServiceMapped.HasValue && PortServiceMapped.Value },
                { "IsVesselView", IsVesselView },
                { "PosIdList", new List<string>{ActivityId} }
            };
        }

        /// <summary>
        /// These are the dialog arguments for the destination port. Only the alert tab flag is
        /// passed, and the company, agent and service flags are not sent for this port.
        /// </summary>
        private Dictionary<string, object> GetToPortServicesDialog()
        {
            // IsVesselView and PosIdList are absent here as well, so the destination dialog
            // receives no activity id list.
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "PortId", ToPortId },
                { "VesselId", AssignedToId },
                { "HasAlertTab", ToPortAlertAdded.HasValue && ToPortAlertAdded.Value }
            };
        }

        /// <summary>
        /// This opens voyage reporting for the parent vessel and asks it to open this activity's
        /// view automatically.
        /// </summary>
        private void NavigateVoyageReportWithAutoOpen()
        {
            // The navigation object is fetched each time the command runs, not cached.
            IVoyageReportingNavigation navigation = VMService.ModuleNavigationService.VoyageReporting;
            // The bounds drop the time of FromDate and reach one month either side. AddMonths
            // keeps the day of the month but clamps it to the target month's length, so a start on
            // the 31st can give a bound on the 30th or earlier, and the window is not always the
            // same number of days on each side.
            VoyageListParameter para = new VoyageListParameter
            {
                FilterStartDate = (FromDate != null) ? FromDate.Value.Date.AddMonths(-1) : null,
                FilterEndDate = (FromDate != null) ? FromDate.Value.Date.AddMonths(1) : null,
                VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview { Id = AssignedToId },
                VesselId = AssignedToId,
                PosId = ActivityId,
                PlaId = PlaId,
                IsAutoViewOpen = true
            };

            // Only the parent vessel id goes to voyage reporting. CraftId is not part of this
            // parameter.
            navigation.NavigateStart(para);
        }

        /// <summary>
        /// The overdue and in-range certificate links share one dialog. IsOverdue is the only thing
        /// that tells them apart.
        /// </summary>
        private void OpenCertificateOverdue()
        {
            // These lists are keyed by the craft itself, unlike the voyage and port dialogs, which
            // use the parent vessel.
            EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter = new EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter
            {
                VesselId = CraftId,
                IsOverdue = true
            };
            VMService.ModuleNavigationService.Vessel.NavigateToCraftSummaryCertificatesDialog(NavigationContext, parameter);
        }

        private void OpenCertificateInRange()
        {
            // The VesselListParameter namespace is not among the usings, so each list command
            // names the type in full.
            EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter = new EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter
            {
                VesselId = CraftId,
                IsOverdue = false
            };
            // This uses the same dialog and craft id as OpenCertificateOverdue, with IsOverdue
            // false. CraftId is not checked, so a blank id is passed on as it is.
            VMService.ModuleNavigationService.Vessel.NavigateToCraftSummaryCertificatesDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Work orders: true requests the overdue list, and false the due list.
        /// </summary>
        private void OpenWorkOrderOverdue()
        {
            EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter = new EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter
            {
                VesselId = CraftId,
                IsOverdue = true
            };
            // Unlike NavigateVessel, this passes CraftId on without a blank check.
            VMService.ModuleNavigationService.Vessel.NavigateToCraftSummaryWorkOrdersDialog(NavigationContext, parameter);
        }

        private void OpenWorkOrderDue()
        {
            EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter = new EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter
            {
                VesselId = CraftId,
                IsOverdue = false
            };
            // This uses the same work order dialog with IsOverdue false.
            VMService.ModuleNavigationService.Vessel.NavigateToCraftSummaryWorkOrdersDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Defects: true requests the overdue list, and false the open list.
        /// </summary>
        private void OpenDefectOverdue()
        {
            EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter = new EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter
            {
                VesselId = CraftId,
                IsOverdue = true
            };
            // The defect pair follows the same shape as the work order pair, with a different
            // dialog.
            VMService.ModuleNavigationService.Vessel.NavigateToCraftSummaryDefectsDialog(NavigationContext, parameter);
        }

        private void OpenDefectOpen()
        {
            EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter = new EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter
            {
                VesselId = CraftId,
                IsOverdue = false
            };
            // This uses the same defect dialog with IsOverdue false.
            VMService.ModuleNavigationService.Vessel.NavigateToCraftSummaryDefectsDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// Inspection findings: true requests the overdue list, and false the outstanding list.
        /// </summary>
        private void OpenInspectionOverdue()
        {
            EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter = new EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter
            {
                VesselId = CraftId,
                IsOverdue = true
            };
            // The inspection pair also keys the list by CraftId, with IsOverdue true here.
            VMService.ModuleNavigationService.Vessel.NavigateToCraftSummaryInspectionDialog(NavigationContext, parameter);
        }

        private void OpenInspectionOutstanding()
        {
            EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter parameter = new EvraTo.Framework.Common.ModuleNavigation.Vessel.VesselListParameter
            {
                VesselId = CraftId,
                IsOverdue = false
            };
            // This uses the same inspection dialog with IsOverdue false.
            VMService.ModuleNavigationService.Vessel.NavigateToCraftSummaryInspectionDialog(NavigationContext, parameter);
        }
        /// <summary>
        /// A partial method that has no implementing declaration is legal. Every call to it then
        /// has no effect, so the value passed by ref reaches the equality test unchanged. An
        /// implementing declaration must keep the same signature, including ref.
        /// </summary>
        partial void OnCraftIdChanging(ref string value);
        partial void OnCraftIdChanged();
        partial void OnCraftNameChanging(ref string value);
        partial void OnCraftNameChanged();
        partial void OnCraftImoNumberChanging(ref string value);
        partial void OnCraftImoNumberChanged();
        partial void OnCraftTypeChanging(ref string value);
        partial void OnCraftTypeChanged();
        /// <summary>
        /// The hooks take the property's exact type, nullable included, so a Changing hook can also
        /// turn a date into null.
        /// </summary>
        partial void OnCraftBuildDateChanging(ref DateTime? value);
        partial void OnCraftBuildDateChanged();
        partial void OnCraftAgeChanging(ref string value);
        partial void OnCraftAgeChanged();
        partial void OnAssignedToIdChanging(ref string value);
        partial void OnAssignedToIdChanged();
        partial void OnAssignedToNameChanging(ref string value);
        partial void OnAssignedToNameChanged();
        partial void OnFromPortIdChanging(ref string value);
        partial void OnFromPortIdChanged();
        partial void OnFromPortNameChanging(ref string value);
        partial void OnFromPortNameChanged();
        partial void OnToPortIdChanging(ref string value);
        partial void OnToPortIdChanged();
        partial void OnToPortNameChanging(ref string value);
        partial void OnToPortNameChanged();
        partial void OnFromDateChanging(ref DateTime? value);
        partial void OnFromDateChanged();
        partial void OnToDateChanging(ref DateTime? value);
        partial void OnToDateChanged();
        partial void OnFromStatusChanging(ref string value);
        partial void OnFromStatusChanged();
        partial void OnToStatusChanging(ref string value);
        partial void OnToStatusChanged();
        partial void OnFromCntCodeChanging(ref string value);
        partial void OnFromCntCodeChanged();
        partial void OnToCntCodeChanging(ref string value);
        partial void OnToCntCodeChanged();
        partial void OnActivityIdChanging(ref string value);
        partial void OnActivityIdChanged();
        partial void OnActivityNameChanging(ref string value);
        partial void OnActivityNameChanged();
        partial void OnActivityTypeChanging(ref string value);
        partial void OnActivityTypeChanged();
        partial void OnPlaIdChanging(ref string value);
        partial void OnPlaIdChanged();
        /// <summary>
        /// The nullable flag hooks can rewrite a value to null. The shown readers of these flags
        /// then treat it as false.
        /// </summary>
        partial void OnIsSeaPassageEventChanging(ref bool? value);
        partial void OnIsSeaPassageEventChanged();
        partial void OnFromPortAlertAddedChanging(ref bool? value);
        partial void OnFromPortAlertAddedChanged();
        partial void OnToPortAlertAddedChanging(ref bool? value);
        partial void OnToPortAlertAddedChanged();
        partial void OnCompanyPortMappedChanging(ref bool? value);
        partial void OnCompanyPortMappedChanged();
        partial void OnPortAgentMappedChanging(ref bool? value);
        partial void OnPortAgentMappedChanged();
        partial void OnPortServiceMappedChanging(ref bool? value);
        partial void OnPortServiceMappedChanged();
        partial void OnExternalSourceNameChanging(ref string value);
        partial void OnExternalSourceNameChanged();
        partial void OnActivityStatusNameChanging(ref string value);
        partial void OnActivityStatusNameChanged();
        partial void OnPlkIdActivityStatusChanging(ref string value);
        partial void OnPlkIdActivityStatusChanged();
        partial void OnEstimatedDistanceChanging(ref float? value);
        partial void OnEstimatedDistanceChanged();
        partial void OnTotalDistanceChanging(ref float? value);
        partial void OnTotalDistanceChanged();
        partial void OnTimeSailedChanging(ref string value);
        partial void OnTimeSailedChanged();
        partial void OnLastReportedEventChanging(ref DateTime? value);
        partial void OnLastReportedEventChanged();
        partial void OnDateOfArrivalChanging(ref DateTime? value);
        partial void OnDateOfArrivalChanged();
        /// <summary>
        /// The count hooks take int, so they cannot produce null. The getter's 0 fallback applies
        /// only when there is no entity.
        /// </summary>
        partial void OnWorkOrderOverdueCountChanging(ref int value);
        partial void OnWorkOrderOverdueCountChanged();
        partial void OnWorkOrderDueCountChanging(ref int value);
        partial void OnWorkOrderDueCountChanged();
        partial void OnDefectOverdueCountChanging(ref int value);
        partial void OnDefectOverdueCountChanged();
        partial void OnDefectOpenCountChanging(ref int value);
        partial void OnDefectOpenCountChanged();
        partial void OnCertificateOverdueCountChanging(ref int value);
        partial void OnCertificateOverdueCountChanged();
        partial void OnCertificateInRangeCountChanging(ref int value);
        partial void OnCertificateInRangeCountChanged();
        partial void OnInspectionFindingOutstandingCountChanging(ref int value);
        partial void OnInspectionFindingOutstandingCountChanged();
        partial void OnInspectionFindingOverdueCountChanging(ref int value);
        partial void OnInspectionFindingOverdueCountChanged();
    }
}
