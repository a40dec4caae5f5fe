/*
 * Wraps one port-planning overview response entity as a view model. Its entity-backed properties
 * notify on each write and mark the wrapper dirty only on real changes. Both constructors run
 * OnInitialised, which sets PortAlertAdded from PriorityId, fills the start and end labels and the
 * agent tooltip texts, and, when there is a vessel id, starts an unawaited lookup of the alert
 * acknowledgement start date. That lookup tries the vessel first and the global value second, then
 * sets the two alert flags. Commands open dialogs or other modules with parameters read from the
 * entity, and derived values are not refreshed when properties change later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortPlanningOverviewResponseViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.PortPlanning.PortPlanningOverviewResponse>
    {
        /// <summary>
        /// The CanOpen backing fields start false. No method in this class writes them, so they
        /// change only through the public CanOpen setters. Each of those setters raises
        /// PropertyChanged on every write, even when the value is unchanged.
        /// </summary>
        private bool _canOpenPortPlanning;
        private bool _canOpenVoyageReporting;
        private bool _canOpenPortServices;
        private bool _canOpenExpectedDelivies;
        private bool _canOpenCertificates;
        private bool _canOpenDueNowCertificates;
        private bool _canOpenCrewLineupSignOn;
        private bool _canOpenCrewLineupSignOff;
        #region Constructors

        /// <summary>
        /// Wraps an existing response entity. The third base argument is false here and true in the
        /// other constructor, which wraps a new empty entity.
        /// </summary>
        public PortPlanningOverviewResponseViewModel(PortPlanningOverviewResponse entity, EvraTo.Framework.Common.Services.INavigationContext context,
            bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The base constructor has already run, so OnInitialised reads its values through the
            // wrapped entity. Whatever PortAlertAdded the entity arrived with is kept only until
            // this call, which replaces it with a value derived from PriorityId.
            OnInitialised();
        }

        /// <summary>
        /// Creates an empty response. OnInitialised then finds no VesselId, so no date lookup
        /// starts.
        /// </summary>
        public PortPlanningOverviewResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortPlanningOverviewResponse(), context, true, isStartMarkingDirty, true)
        {
            // The fresh entity has no PriorityId, so OnInitialised sets PortAlertAdded to false on
            // it. With no names, all three agent texts come out empty. With no statuses, the
            // labels become the estimated forms "ETA" and "ETS".
            OnInitialised();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Filled asynchronously after construction. It stays null until a vessel-specific date or
        /// the global date has been parsed.
        /// </summary>
        private System.Nullable<System.DateTime> _alertAcknowledgementStartDate;
        /// <summary>
        /// These tooltip texts are rebuilt by SetAgentDetails. Both constructors run it, so once
        /// construction ends they are empty strings rather than null. After that they change only
        /// through SetAgentDetails or the Details setters.
        /// </summary>
        private string _agent1Details;
        private string _agent2Details;
        private string _agent3Details;
        /// <summary>
        /// Backs IsDryDockMapped, and only that property reads or writes it.
        /// </summary>
        private bool _isDryDockMapped;
        /// <summary>
        /// Backs YrdId. ViewYardDetails reads it when the command runs, and a null, empty or
        /// whitespace value makes that command do nothing.
        /// </summary>
        private string _yrdId;
        /// <summary>
        /// Written by SetVisibilityForAlertIndication through IsFromPortAlertIndication, and
        /// otherwise only by that property's public setter. It stays false until the asynchronous
        /// date lookup has finished.
        /// </summary>
        private bool _isFromPortAlertIndication;
        /// <summary>
        /// Works like the field above but backs ISAckAlert, which applies the same date rule
        /// without requiring a priority.
        /// </summary>
        private bool _isAckAlert;

        /// <summary>
        /// Command caches, null until the matching property is first read. Cleanup sets several of
        /// them back to null, so a later read builds a new RelayCommand instead of returning the
        /// old one.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _openPortPlanningCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _openVoyageReportingCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _openPortServicesCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _showAgentInformationCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _openExpectedDeliveriesCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _openCertificatesCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _openDueNowCertificatesCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _openCrewLineupSignOnCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _openCrewLineupSignOffCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _viewYardDetailsCommand;

        #endregion

        #region Properties

        /// <summary>
        /// All entity-backed properties follow one pattern. Without an entity, reads return null,
        /// the default value or 0, and writes are ignored. The wrapper is marked dirty only when
        /// the value really changes, but PropertyChanged is raised on every write.
        /// </summary>
        public string VesselId
        {
            // A null Entity gives null here. OnInitialised checks this value once, during
            // construction, to decide whether the date lookup starts.
            get { return (Entity != null) ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals keeps an unchanged value, including null to null, from marking
                    // the wrapper dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        // Assigning a different VesselId after construction writes only the
                        // entity. The lookup started in OnInitialised does not run again, so the
                        // alert start date and both alert flags still reflect the earlier vessel.
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised inside the entity check, so a write made while there is no
                    // entity sends no notification at all.
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Display only. None of the navigation or dialog parameters built further down include the
        /// vessel name.
        /// </summary>
        public string VesselName
        {
            get { return (Entity != null) ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// GetPortFullName appends CountryId, not CountryName, after the port name. The same value
        /// is also sent to the dialogs under the "CountryId" key.
        /// </summary>
        public string CountryId
        {
            get { return (Entity != null) ? Entity.CountryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CountryId);
                }
            }
        }

        /// <summary>
        /// Sent to the delivery, certificate and crew dialogs under "CountryName". The joined port
        /// label uses CountryId instead.
        /// </summary>
        public string CountryName
        {
            get { return (Entity != null) ? Entity.CountryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryName, value))
                    {
                        Entity.CountryName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CountryName);
                }
            }
        }

        /// <summary>
        /// Sent as "PortId" both to the delivery, certificate and crew dialogs and to the port
        /// services dialog.
        /// </summary>
        public string PortId
        {
            get { return (Entity != null) ? Entity.PortId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        /// <summary>
        /// Forms the first part of the label from GetPortFullName. That joined label, not the raw
        /// name, is what the dialogs receive under "PortName".
        /// </summary>
        public string PortName
        {
            get { return (Entity != null) ? Entity.PortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public System.Nullable<bool> HUBPort
        {
            // object.Equals treats a null and a false nullable bool as different values. So
            // changing HUBPort, or any other nullable flag here, from null to false marks the
            // wrapper dirty.
            get { return (Entity != null) ? Entity.HUBPort : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HUBPort, value))
                    {
                        Entity.HUBPort = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HUBPort);
                }
            }
        }

        /// <summary>
        /// PosId identifies the call in every outgoing request built here: the dialog parameters,
        /// the single-item PosIdList for port services, the voyage reporting filter, the agent
        /// parameter and the argument passed to the OnOpenPortPlanning handler.
        /// </summary>
        public string PosId
        {
            get { return (Entity != null) ? Entity.PosId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PosId);
                }
            }
        }

        /// <summary>
        /// Sent to voyage reporting as PlaId and to the dialogs as "ActivityId".
        /// </summary>
        public string ActivityId
        {
            get { return (Entity != null) ? Entity.ActivityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityId);
                }
            }
        }

        /// <summary>
        /// Sent to the dialogs under the key "ActivityName", not "Activity".
        /// </summary>
        public string Activity
        {
            get { return (Entity != null) ? Entity.Activity : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Activity, value))
                    {
                        Entity.Activity = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Activity);
                }
            }
        }

        /// <summary>
        /// FromDate is read in several places: the alert date comparison, the dialog "StartDate",
        /// the voyage reporting start filter and GetEndDate. Setting it later does not rerun
        /// SetVisibilityForAlertIndication, so the alert flags keep their earlier result.
        /// </summary>
        public System.Nullable<System.DateTime> FromDate
        {
            get { return (Entity != null) ? Entity.FromDate : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        /// <summary>
        /// When ToDate is null, each place fills the end differently. GetDialogParameters uses one
        /// year from today minus a minute, GetEndDate uses FromDate plus a day, and
        /// OpenVoyageReporting uses FromDate plus a month.
        /// </summary>
        public System.Nullable<System.DateTime> ToDate
        {
            get { return (Entity != null) ? Entity.ToDate : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        /// <summary>
        /// The ActivityDate properties are independent of the ActivityStatus properties. The labels
        /// look only at the text of status 1 and status 4 and never read these dates.
        /// </summary>
        public System.Nullable<System.DateTime> ActivityDate1
        {
            get { return (Entity != null) ? Entity.ActivityDate1 : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityDate1, value))
                    {
                        Entity.ActivityDate1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityDate1);
                }
            }
        }

        public System.Nullable<System.DateTime> ActivityDate2
        {
            get { return (Entity != null) ? Entity.ActivityDate2 : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityDate2, value))
                    {
                        Entity.ActivityDate2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityDate2);
                }
            }
        }

        public System.Nullable<System.DateTime> ActivityDate3
        {
            get { return (Entity != null) ? Entity.ActivityDate3 : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityDate3, value))
                    {
                        Entity.ActivityDate3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityDate3);
                }
            }
        }

        public System.Nullable<System.DateTime> ActivityDate4
        {
            get { return (Entity != null) ? Entity.ActivityDate4 : default(System.Nullable<System.DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityDate4, value))
                    {
                        Entity.ActivityDate4 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityDate4);
                }
            }
        }

        /// <summary>
        /// SetEventStatuses compares this with "ACT" exactly and case-sensitively, so "act" or "ACT
        /// " counts as an estimate. The comparison happens only during OnInitialised, so setting
        /// this later leaves StartDateStatus unchanged.
        /// </summary>
        public string ActivityStatus1
        {
            get { return (Entity != null) ? Entity.ActivityStatus1 : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityStatus1, value))
                    {
                        Entity.ActivityStatus1 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityStatus1);
                }
            }
        }

        /// <summary>
        /// ActivityStatus2 and ActivityStatus3 take no part in choosing a label. Only statuses 1
        /// and 4 do.
        /// </summary>
        public string ActivityStatus2
        {
            get { return (Entity != null) ? Entity.ActivityStatus2 : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityStatus2, value))
                    {
                        Entity.ActivityStatus2 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityStatus2);
                }
            }
        }

        public string ActivityStatus3
        {
            get { return (Entity != null) ? Entity.ActivityStatus3 : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityStatus3, value))
                    {
                        Entity.ActivityStatus3 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityStatus3);
                }
            }
        }

        /// <summary>
        /// Drives EndDateStatus with the same exact, one-time "ACT" test that ActivityStatus1 uses
        /// for the start label.
        /// </summary>
        public string ActivityStatus4
        {
            get { return (Entity != null) ? Entity.ActivityStatus4 : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityStatus4, value))
                    {
                        Entity.ActivityStatus4 = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityStatus4);
                }
            }
        }

        /// <summary>
        /// GetDialogParameters turns a null value into false under "HasPortAgent". The port
        /// services dialog takes its agent tab from PortAgentMapped, not from this value.
        /// </summary>
        public System.Nullable<bool> HasPortAgent
        {
            get { return (Entity != null) ? Entity.HasPortAgent : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasPortAgent, value))
                    {
                        Entity.HasPortAgent = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasPortAgent);
                }
            }
        }

        /// <summary>
        /// The counts are shown as they arrive. Nothing in this class sets the CanOpen flags from
        /// them, so a count of zero does not change any CanOpen flag.
        /// </summary>
        public System.Nullable<int> ExpectedDeliveryCount
        {
            get { return (Entity != null) ? Entity.ExpectedDeliveryCount : default(System.Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedDeliveryCount, value))
                    {
                        Entity.ExpectedDeliveryCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ExpectedDeliveryCount);
                }
            }
        }

        public System.Nullable<int> CertificateOverdueCount
        {
            get { return (Entity != null) ? Entity.CertificateOverdueCount : default(System.Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificateOverdueCount, value))
                    {
                        Entity.CertificateOverdueCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CertificateOverdueCount);
                }
            }
        }

        public System.Nullable<int> CertificateDueNowCount
        {
            get { return (Entity != null) ? Entity.CertificateDueNowCount : default(System.Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificateDueNowCount, value))
                    {
                        Entity.CertificateDueNowCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CertificateDueNowCount);
                }
            }
        }

        public System.Nullable<int> CrewSignOnCount
        {
            get { return (Entity != null) ? Entity.CrewSignOnCount : default(System.Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSignOnCount, value))
                    {
                        Entity.CrewSignOnCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewSignOnCount);
                }
            }
        }

        public System.Nullable<int> CrewSignOffCount
        {
            get { return (Entity != null) ? Entity.CrewSignOffCount : default(System.Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewSignOffCount, value))
                    {
                        Entity.CrewSignOffCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewSignOffCount);
                }
            }
        }

        public System.Nullable<int> PortActivityCount
        {
            get { return (Entity != null) ? Entity.PortActivityCount : default(System.Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortActivityCount, value))
                    {
                        Entity.PortActivityCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortActivityCount);
                }
            }
        }

        /// <summary>
        /// The technical office and fleet names are display values and are not part of any
        /// parameters built in this class.
        /// </summary>
        public string TechnicalOfficeName
        {
            get { return (Entity != null) ? Entity.TechnicalOfficeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalOfficeName, value))
                    {
                        Entity.TechnicalOfficeName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TechnicalOfficeName);
                }
            }
        }

        public string TechnicalFleetName
        {
            get { return (Entity != null) ? Entity.TechnicalFleetName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalFleetName, value))
                    {
                        Entity.TechnicalFleetName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TechnicalFleetName);
                }
            }
        }

        /// <summary>
        /// The agent ids are left out of the tooltip text, and ShowAgentInformation sends only
        /// PosId and VesselId. So no request built in this class carries an agent id.
        /// </summary>
        public string Agent1ID
        {
            get { return (Entity != null) ? Entity.Agent1ID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1ID, value))
                    {
                        Entity.Agent1ID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent1ID);
                }
            }
        }

        public string Agent1Name
        {
            get { return (Entity != null) ? Entity.Agent1Name : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1Name, value))
                    {
                        Entity.Agent1Name = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent1Name);
                }
            }
        }

        public string Agent1Address
        {
            get { return (Entity != null) ? Entity.Agent1Address : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1Address, value))
                    {
                        Entity.Agent1Address = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent1Address);
                }
            }
        }

        public string Agent1Telephone
        {
            get { return (Entity != null) ? Entity.Agent1Telephone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1Telephone, value))
                    {
                        Entity.Agent1Telephone = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent1Telephone);
                }
            }
        }

        public string Agent1Email
        {
            get { return (Entity != null) ? Entity.Agent1Email : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1Email, value))
                    {
                        Entity.Agent1Email = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent1Email);
                }
            }
        }

        public string Agent1Fax
        {
            get { return (Entity != null) ? Entity.Agent1Fax : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1Fax, value))
                    {
                        Entity.Agent1Fax = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent1Fax);
                }
            }
        }

        public string Agent1Mobile
        {
            get { return (Entity != null) ? Entity.Agent1Mobile : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1Mobile, value))
                    {
                        Entity.Agent1Mobile = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent1Mobile);
                }
            }
        }

        public string Agent1Notes
        {
            get { return (Entity != null) ? Entity.Agent1Notes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1Notes, value))
                    {
                        Entity.Agent1Notes = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent1Notes);
                }
            }
        }

        public string Agent2ID
        {
            get { return (Entity != null) ? Entity.Agent2ID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2ID, value))
                    {
                        Entity.Agent2ID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent2ID);
                }
            }
        }

        public string Agent2Name
        {
            get { return (Entity != null) ? Entity.Agent2Name : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Name, value))
                    {
                        Entity.Agent2Name = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent2Name);
                }
            }
        }

        public string Agent2Address
        {
            get { return (Entity != null) ? Entity.Agent2Address : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Address, value))
                    {
                        Entity.Agent2Address = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent2Address);
                }
            }
        }

        public string Agent2Telephone
        {
            get { return (Entity != null) ? Entity.Agent2Telephone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Telephone, value))
                    {
                        Entity.Agent2Telephone = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent2Telephone);
                }
            }
        }

        public string Agent2Email
        {
            get { return (Entity != null) ? Entity.Agent2Email : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Email, value))
                    {
                        Entity.Agent2Email = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent2Email);
                }
            }
        }

        public string Agent2Fax
        {
            get { return (Entity != null) ? Entity.Agent2Fax : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Fax, value))
                    {
                        Entity.Agent2Fax = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent2Fax);
                }
            }
        }

        public string Agent2Mobile
        {
            get { return (Entity != null) ? Entity.Agent2Mobile : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Mobile, value))
                    {
                        Entity.Agent2Mobile = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent2Mobile);
                }
            }
        }

        public string Agent2Notes
        {
            get { return (Entity != null) ? Entity.Agent2Notes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Notes, value))
                    {
                        Entity.Agent2Notes = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent2Notes);
                }
            }
        }

        public string Agent3ID
        {
            get { return (Entity != null) ? Entity.Agent3ID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3ID, value))
                    {
                        Entity.Agent3ID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent3ID);
                }
            }
        }

        public string Agent3Name
        {
            get { return (Entity != null) ? Entity.Agent3Name : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Name, value))
                    {
                        Entity.Agent3Name = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent3Name);
                }
            }
        }

        public string Agent3Address
        {
            get { return (Entity != null) ? Entity.Agent3Address : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Address, value))
                    {
                        Entity.Agent3Address = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent3Address);
                }
            }
        }

        public string Agent3Telephone
        {
            get { return (Entity != null) ? Entity.Agent3Telephone : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Telephone, value))
                    {
                        Entity.Agent3Telephone = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent3Telephone);
                }
            }
        }

        public string Agent3Email
        {
            get { return (Entity != null) ? Entity.Agent3Email : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Email, value))
                    {
                        Entity.Agent3Email = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent3Email);
                }
            }
        }

        public string Agent3Fax
        {
            get { return (Entity != null) ? Entity.Agent3Fax : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Fax, value))
                    {
                        Entity.Agent3Fax = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent3Fax);
                }
            }
        }

        public string Agent3Mobile
        {
            get { return (Entity != null) ? Entity.Agent3Mobile : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Mobile, value))
                    {
                        Entity.Agent3Mobile = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent3Mobile);
                }
            }
        }

        public string Agent3Notes
        {
            get { return (Entity != null) ? Entity.Agent3Notes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Notes, value))
                    {
                        Entity.Agent3Notes = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Agent3Notes);
                }
            }
        }

        /// <summary>
        /// The loaded value is replaced in OnInitialised by one derived from PriorityId. A later
        /// write raises only this property's own name, so HasPortAlert and HasPortServices, which
        /// both read it, get no notification.
        /// </summary>
        public System.Nullable<bool> PortAlertAdded
        {
            get { return (Entity != null) ? Entity.PortAlertAdded : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortAlertAdded, value))
                    {
                        Entity.PortAlertAdded = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortAlertAdded);
                }
            }
        }

        /// <summary>
        /// Decides the "HasServiceTab" entry of the port services dialog and is one of the four
        /// flags read by HasPortServices. Like the other flags, writing it does not announce
        /// HasPortServices.
        /// </summary>
        public System.Nullable<bool> PortServiceMapped
        {
            get { return (Entity != null) ? Entity.PortServiceMapped : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortServiceMapped, value))
                    {
                        Entity.PortServiceMapped = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortServiceMapped);
                }
            }
        }

        /// <summary>
        /// Decides the "HasAgentTab" entry of the port services dialog.
        /// </summary>
        public System.Nullable<bool> PortAgentMapped
        {
            get { return (Entity != null) ? Entity.PortAgentMapped : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortAgentMapped, value))
                    {
                        Entity.PortAgentMapped = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortAgentMapped);
                }
            }
        }

        /// <summary>
        /// Decides the "HasCompaniesTab" entry of the port services dialog.
        /// </summary>
        public System.Nullable<bool> CompanyPortMapped
        {
            get { return (Entity != null) ? Entity.CompanyPortMapped : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyPortMapped, value))
                    {
                        Entity.CompanyPortMapped = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompanyPortMapped);
                }
            }
        }

        /// <summary>
        /// True when any of the four mapping or alert flags is true. Null counts as false. This
        /// property is computed on every read and has no stored value.
        /// </summary>
        public bool HasPortServices
        {
            // For example, PortAlertAdded null, PortServiceMapped false, PortAgentMapped null and
            // CompanyPortMapped true give true, while all four null give false. With no entity
            // every getter returns null, so the result is false.
            get { return ((PortAlertAdded.HasValue && PortAlertAdded.Value) || (PortServiceMapped.HasValue && PortServiceMapped.Value) || (PortAgentMapped.HasValue && PortAgentMapped.Value) || (CompanyPortMapped.HasValue && CompanyPortMapped.Value)); }
        }

        /// <summary>
        /// A null PortAlertAdded counts as no alert.
        /// </summary>
        public bool HasPortAlert
        {
            // OnInitialised sets PortAlertAdded from PriorityId. After construction this is
            // therefore true exactly when PriorityId was non-blank, unless PortAlertAdded is
            // written later. With no entity it is false.
            get { return (PortAlertAdded.HasValue && PortAlertAdded.Value); }
        }

        public System.Nullable<int> TotalRecords
        {
            get { return (Entity != null) ? Entity.TotalRecords : default(System.Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TotalRecords);
                }
            }
        }

        public System.Nullable<int> VesselAge
        {
            get { return (Entity != null) ? Entity.VesselAge : default(System.Nullable<int>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselAge, value))
                    {
                        Entity.VesselAge = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselAge);
                }
            }
        }

        public string VesselType
        {
            get { return (Entity != null) ? Entity.VesselType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselType);
                }
            }
        }

        public string VesselFlag
        {
            get { return (Entity != null) ? Entity.VesselFlag : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselFlag, value))
                    {
                        Entity.VesselFlag = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselFlag);
                }
            }
        }
        /// <summary>
        /// Unlike most values here, this is not nullable. Without an entity it reads 0.
        /// </summary>
        public int PSCRiskScore
        {
            // With no entity the getter returns 0, which looks the same as a real score of 0.
            get { return (Entity != null) ? Entity.PSCRiskScore : 0; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares them by value. Writing 7 over 7
                    // leaves the wrapper clean, while writing 7 over 8 marks it dirty.
                    if (!object.Equals(Entity.PSCRiskScore, value))
                    {
                        Entity.PSCRiskScore = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PSCRiskScore);
                }
            }
        }

        public System.Nullable<DateTime> LastPSCDate
        {
            get { return (Entity != null) ? Entity.LastPSCDate : default(System.Nullable<DateTime>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPSCDate, value))
                    {
                        Entity.LastPSCDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastPSCDate);
                }
            }
        }

        public string VesselFlagName
        {
            get { return (Entity != null) ? Entity.VesselFlagName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselFlagName, value))
                    {
                        Entity.VesselFlagName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselFlagName);
                }
            }
        }

        /// <summary>
        /// Priority holds only the display text. Every decision in this class uses PriorityId
        /// instead.
        /// </summary>
        public string Priority
        {
            get { return (Entity != null) ? Entity.Priority : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Priority);
                }
            }
        }

        /// <summary>
        /// PriorityId is used three ways. OnInitialised turns it into PortAlertAdded,
        /// SetVisibilityForAlertIndication requires it for IsFromPortAlertIndication, and
        /// GetKPIForPriority maps it to a style. Writing it later updates none of these derived
        /// values.
        /// </summary>
        public string PriorityId
        {
            get { return (Entity != null) ? Entity.PriorityId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PriorityId);
                }
            }
        }
        /// <summary>
        /// This is separate from ISAckAlert, which is computed from FromDate and the start date and
        /// never reads this value.
        /// </summary>
        public System.Nullable<bool> AlertAcknowledgementPending
        {
            get { return (Entity != null) ? Entity.AlertAcknowledgementPending : default(System.Nullable<bool>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AlertAcknowledgementPending, value))
                    {
                        Entity.AlertAcknowledgementPending = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AlertAcknowledgementPending);
                }
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// The command runs RaiseOnOpenPortPlanning, so it does nothing when no handler has been
        /// assigned.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand OpenPortPlanningCommand
        {
            get
            {
                // Commands are created on first read and then cached. The can-execute methods are
                // evaluated by RelayCommand.
                return _openPortPlanningCommand ?? (_openPortPlanningCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenPortPlanning, this.CanOpenPortPlanning));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand OpenVoyageReportingCommand
        {
            get
            {
                return _openVoyageReportingCommand ?? (_openVoyageReportingCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenVoyageReporting, this.CanOpenVoyageReporting));
            }
        }

        /// <summary>
        /// OpenPortServices builds its parameters each time it runs, not when the command is
        /// created, so the tab flags are read at the moment of the click.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand OpenPortServicesCommand
        {
            get
            {
                return _openPortServicesCommand ?? (_openPortServicesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenPortServices, this.CanOpenPortServices));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ShowAgentInformationCommand
        {
            get
            {
                // No can-execute method is given, so the command is always enabled.
                return _showAgentInformationCommand ?? (_showAgentInformationCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowAgentInformation));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand OpenExpectedDeliviesCommand
        {
            get
            {
                return _openExpectedDeliveriesCommand ?? (_openExpectedDeliveriesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenExpectedDelivies, this.CanOpenExpectedDelivies));
            }
        }

        /// <summary>
        /// Both certificate commands open the same dialog view. Compare OpenCertificates and
        /// OpenDueNowCertificates for the one parameter that differs.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand OpenCertificatesCommand
        {
            get
            {
                return _openCertificatesCommand ?? (_openCertificatesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenCertificates, this.CanOpenCertificates));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand OpenDueNowCertificatesCommand
        {
            get
            {
                return _openDueNowCertificatesCommand ?? (_openDueNowCertificatesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenDueNowCertificates, this.CanOpenDueNowCertificates));
            }
        }

        /// <summary>
        /// The two crew commands share one view and differ only in the IsSignOff value they send.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand OpenCrewLineupSignOnCommand
        {
            get
            {
                return _openCrewLineupSignOnCommand ?? (_openCrewLineupSignOnCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenCrewLineupSignOn, this.CanOpenCrewLineupSignOn));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand OpenCrewLineupSignOffCommand
        {
            get
            {
                return _openCrewLineupSignOffCommand ?? (_openCrewLineupSignOffCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenCrewLineupSignOff, this.CanOpenCrewLineupSignOff));
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ViewYardDetailsCommand
        {
            get
            {
                // No can-execute method is given. A missing yard id is handled inside
                // ViewYardDetails instead.
                return _viewYardDetailsCommand ?? (_viewYardDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewYardDetails));
            }
        }

        #endregion

        /// <summary>
        /// Loads the date from which alert acknowledgement applies, then recomputes the two alert
        /// indication flags. A date set on the vessel itself comes first. The global lookup value
        /// is used only when the vessel has no date. AddIsBusy and RemoveIsBusy are paired in the
        /// finally block, so the busy count is released even when the call is cancelled.
        /// </summary>
        private async Task GetVesselSpecificAttributesAsync(string vesselId, CancellationToken token)
        {
            // The busy count is taken before the first await. An async method runs synchronously
            // up to its first incomplete await, so the indicator is already on when control
            // returns to the constructor.
            AddIsBusy();
            // The request asks for this single attribute type, even though the list type could
            // carry several.
            List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType> permissionList = new List<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType>()
            {
                EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.AlertAcknowledgementStartDate
            };
            // Stays null for a blank vessel id, a cancelled call or a null service result. Each of
            // these cases skips the vessel branch below.
            List<EvraTo.Contracts.Custom.Common.VesselSpecificAttribute> attributeList = null;
            // Only OperationCanceledException is caught. Any other exception leaves after the
            // finally block has released the busy count. It faults the returned task, and the code
            // after this try block does not run.
            try
            {
                // A blank vessel id sends no request, and attributeList stays null. The code then
                // goes straight to the global lookup.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Awaiting here hands control back to the caller. The rest of this method runs
                    // when the response arrives.
                    attributeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new EvraTo.Framework.Common.Model.VesselDetails.GetVesselSpecificAttributesRequest() { VesselId = vesselId, AttributeType = permissionList }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy count for this request is released before the global lookup takes its
                // own, so in this method the two never overlap.
                RemoveIsBusy();
            }
            // Entries are matched by lookup code, not by list position. Only the entry for the
            // acknowledgement start date counts, even though the request asks for just that type.
            if (attributeList != null && attributeList.Any(x => x.VlkIdLookupCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.AlertAcknowledgementStartDate)))
            {
                // First uses the same predicate as the Any check above, so a match is guaranteed,
                // and when several entries share the code the earliest in the list wins. A value
                // that Convert.ToDateTime cannot parse raises FormatException, which this method
                // does not catch.
                var mapping = attributeList.First(x => x.VlkIdLookupCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType.AlertAcknowledgementStartDate));
                // A missing detail or a blank AttributeValue gives no date, and that blank value
                // sends the method on to the global lookup. A non-blank value is parsed with
                // Convert.ToDateTime.
                _alertAcknowledgementStartDate = (mapping == null || mapping.AttributeDetail == null || string.IsNullOrWhiteSpace(mapping.AttributeDetail.AttributeValue)) ? default(System.Nullable<System.DateTime>) : Convert.ToDateTime(mapping.AttributeDetail.AttributeValue);
            }
            // The global lookup runs only when no vessel-specific date was found. A vessel value
            // is never overwritten by the global one.
            if (!_alertAcknowledgementStartDate.HasValue)
            {
                // Awaited, so the flags below see whatever the global lookup produced. The same
                // token is passed on, so one cancellation covers both requests.
                await GetVesAttributeLookupDetails(token);
            }
            // This runs on every path, including after cancellation. With no start date both flags
            // end up false.
            SetVisibilityForAlertIndication();
        }
        /// <summary>
        /// Called only at the end of GetVesselSpecificAttributesAsync. Both flags keep their
        /// initial false until the date lookup completes, and they are not recalculated when
        /// FromDate or PriorityId change.
        /// </summary>
        private void SetVisibilityForAlertIndication()
        {
            // The port alert indication needs a priority and a FromDate strictly later than the
            // start date. For example, with a start date of the 1st, a FromDate on the 2nd gives
            // true, while a FromDate on the 1st at the same time gives false.
            IsFromPortAlertIndication = Entity != null && Entity.FromDate != null && FromDate != null && !string.IsNullOrWhiteSpace(PriorityId) && _alertAcknowledgementStartDate != null && _alertAcknowledgementStartDate != null && FromDate > _alertAcknowledgementStartDate;
            // Example: a start date on the 1st, a blank PriorityId and a FromDate on the 3rd give
            // false here, while ISAckAlert below becomes true. Adding a PriorityId to the same
            // call makes both flags true.
            this.RaisePropertyChanged(() => this.IsFromPortAlertIndication);
            // This uses the same date rule as the indication above but does not require a
            // priority. A call with no alert priority can therefore still have this flag set.
            ISAckAlert = Entity != null && Entity.FromDate != null && FromDate != null && _alertAcknowledgementStartDate != null && _alertAcknowledgementStartDate != null && FromDate > _alertAcknowledgementStartDate;
            this.RaisePropertyChanged(() => this.ISAckAlert);
        }
        /// <summary>
        /// Fallback lookup for the acknowledgement start date, shared across vessels. Only the
        /// first returned entry is read, and its VlkName is parsed as the date. An empty result or
        /// a blank name leaves the current value unchanged or sets no date.
        /// </summary>
        private async Task GetVesAttributeLookupDetails(CancellationToken token1)
        {
            // The busy count is taken again here, because GetVesselSpecificAttributesAsync has
            // already released its own before calling in.
            AddIsBusy();
            // As in the vessel lookup, only cancellation is caught. Any other exception leaves
            // through the returned task after the finally block has run.
            try
            {
                // The lookup id is passed exactly as the service expects it.
                var vesGlobalAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookupDetails(new EvraTo.Framework.Common.Model.VesselDetails.VesAttributeLookupDetailRequest() { VlkIds = new List<string>() { "MRAA00000105" } }, token1);
                // A null or empty result leaves the field as it was. At this point that is always
                // null, because the caller gets here only when no date was found.
                if (vesGlobalAttributes != null && vesGlobalAttributes.Any())
                {
                    // Any has already shown that the list is not empty, so FirstOrDefault returns
                    // the first entry. The null check that follows can only catch a null element
                    // inside the list.
                    var ves = vesGlobalAttributes.FirstOrDefault();
                    // Convert.ToDateTime parses the text in the current culture.
                    _alertAcknowledgementStartDate = (ves == null || string.IsNullOrWhiteSpace(ves.VlkName)) ? default(System.Nullable<System.DateTime>) : Convert.ToDateTime(ves.VlkName);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Shared initialisation for both constructors. The order matters. PortAlertAdded is
        /// derived before HasPortAlert is announced, because HasPortAlert reads it. The agent texts
        /// are built from the entity values that are already loaded.
        /// </summary>
        private void OnInitialised()
        {
            // With a null entity, PortAlertAdded is not touched and HasPortAlert reads false. The
            // label and agent steps still run and produce the estimated labels and empty texts.
            if (Entity != null)
            {
                // The priority decides PortAlertAdded and overrides whatever the entity carried. A
                // non-blank PriorityId means an alert was added. The entity is written directly,
                // so this does not mark the wrapper dirty.
                Entity.PortAlertAdded = !string.IsNullOrWhiteSpace(PriorityId);
                // This raise is needed because the direct entity write above sends no notification
                // of its own.
                this.RaisePropertyChanged(() => PortAlertAdded);
            }
            // Raised even when there is no entity, so any binding refreshes to the false value
            // that HasPortAlert then returns.
            this.RaisePropertyChanged(() => this.HasPortAlert);
            // Replaces the field defaults of the two labels with values chosen from
            // ActivityStatus1 and ActivityStatus4.
            SetEventStatuses();
            // Runs after the entity is in place, so the agent properties read the contact data
            // that was loaded with it.
            SetAgentDetails();
            // The date lookup starts only when there is a vessel id. Without one, the alert flags
            // keep their defaults.
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                // Any lookup still running is cancelled before the new token is created. This
                // stops an older response from being applied after a newer one.
                ReleaseCurrentCancelationToken();
                // The new token goes into GetVesselSpecificAttributesAsync, which passes it on to
                // both service calls.
                var token = CreateCurrentCancelationToken();
                // The task is not awaited here, so the constructor returns before the date
                // arrives. The alert flags are raised later, from the async method.
                var vesselAttributes = GetVesselSpecificAttributesAsync(VesselId, token);
            }
        }

        /// <summary>
        /// These are the labels shown before SetEventStatuses runs. They match an actual start and
        /// an estimated end.
        /// </summary>
        private string _startDateStatus = "E.O.S.P.";
        /// <summary>
        /// The default end label matches the estimated end form. So when ActivityStatus4 is not
        /// "ACT", SetEventStatuses leaves the text unchanged, although its setter still raises
        /// PropertyChanged.
        /// </summary>
        private string _endDateStatus = "ETS";

        /// <summary>
        /// A status of exactly "ACT" marks the date as actual. Any other value, including null, is
        /// treated as an estimate. Status 1 drives the start label and status 4 drives the end
        /// label.
        /// </summary>
        private void SetEventStatuses()
        {
            // "ACT" gives "E.O.S.P.", and anything else gives "ETA".
            StartDateStatus = GetEventStatus(EvraTo.DataServices.Shared.Enumerations.PositionList.PositionListEventStatus.EOSP, ActivityStatus1 != "ACT");
            // "ACT" gives "F.A.O.P.", and anything else gives "ETS".
            EndDateStatus = GetEventStatus(EvraTo.DataServices.Shared.Enumerations.PositionList.PositionListEventStatus.ETS, ActivityStatus4 != "ACT");
        }

        /// <summary>
        /// Maps an event kind to its label. Each kind has an estimated label and an actual label.
        /// Any kind not listed falls back to "ETS".
        /// </summary>
        private string GetEventStatus(EvraTo.DataServices.Shared.Enumerations.PositionList.PositionListEventStatus status, bool isEstimatedEventDate)
        {
            // isEstimatedEventDate true gives the estimated form and false gives the actual form.
            // For example, BTHD with true gives "ETB" and with false gives "BTHD", and UNBTHD with
            // true gives "ETD BRTH".
            switch (status)
            {
                case EvraTo.DataServices.Shared.Enumerations.PositionList.PositionListEventStatus.EOSP:
                    return (isEstimatedEventDate) ? "ETA" : "E.O.S.P.";
                case EvraTo.DataServices.Shared.Enumerations.PositionList.PositionListEventStatus.ETS:
                    return (isEstimatedEventDate) ? "ETS" : "F.A.O.P.";
                case EvraTo.DataServices.Shared.Enumerations.PositionList.PositionListEventStatus.BTHD:
                    return (isEstimatedEventDate) ? "ETB" : "BTHD";
                case EvraTo.DataServices.Shared.Enumerations.PositionList.PositionListEventStatus.UNBTHD:
                    return (isEstimatedEventDate) ? "ETD BRTH" : "UNBTHD";
                default:
                    return "ETS";
            }
        }

        /// <summary>
        /// Builds the tooltip text for each of the three agents. The text stays empty unless the
        /// agent has a name, even if other contact fields are filled. Notes are never included. For
        /// example, a name "N" and a mobile "M" give "Name: N,\nMobile: M". The three Details
        /// notifications are raised only at the end, after all texts are rebuilt.
        /// </summary>
        private void SetAgentDetails()
        {
            // The field is written directly rather than through Agent1Details, so no notification
            // fires while the text is only half built.
            _agent1Details = string.Empty;
            // An agent with no name gets no details at all. The name is what the other lines hang
            // off.
            if (!string.IsNullOrWhiteSpace(Agent1Name))
            {
                // Example: name "N", address "A" and email "E", with the other fields blank, give
                // "Name: N,\nAddress: A,\nEmail: E".
                _agent1Details += "Name: " + Agent1Name;
                // Each further line starts with a comma and a newline, in a fixed order: address,
                // mobile, telephone, fax, email. Blank fields are skipped without leaving an empty
                // line.
                if (!string.IsNullOrWhiteSpace(Agent1Address))
                {
                    _agent1Details += ",\nAddress: " + Agent1Address;
                }
                if (!string.IsNullOrWhiteSpace(Agent1Mobile))
                {
                    _agent1Details += ",\nMobile: " + Agent1Mobile;
                }
                if (!string.IsNullOrWhiteSpace(Agent1Telephone))
                {
                    _agent1Details += ",\nTelephone: " + Agent1Telephone;
                }
                if (!string.IsNullOrWhiteSpace(Agent1Fax))
                {
                    _agent1Details += ",\nFax: " + Agent1Fax;
                }
                if (!string.IsNullOrWhiteSpace(Agent1Email))
                {
                    _agent1Details += ",\nEmail: " + Agent1Email;
                }
            }

            // Agent 2 follows the same rules but is built on its own, so it can have text while
            // agent 1 has none.
            _agent2Details = string.Empty;
            if (!string.IsNullOrWhiteSpace(Agent2Name))
            {
                _agent2Details += "Name: " + Agent2Name;
                if (!string.IsNullOrWhiteSpace(Agent2Address))
                {
                    _agent2Details += ",\nAddress: " + Agent2Address;
                }
                if (!string.IsNullOrWhiteSpace(Agent2Mobile))
                {
                    _agent2Details += ",\nMobile: " + Agent2Mobile;
                }
                if (!string.IsNullOrWhiteSpace(Agent2Telephone))
                {
                    _agent2Details += ",\nTelephone: " + Agent2Telephone;
                }
                if (!string.IsNullOrWhiteSpace(Agent2Fax))
                {
                    _agent2Details += ",\nFax: " + Agent2Fax;
                }
                if (!string.IsNullOrWhiteSpace(Agent2Email))
                {
                    _agent2Details += ",\nEmail: " + Agent2Email;
                }
            }

            // Agent 3 is built the same way. It is reset to empty first, so any text set earlier
            // through Agent3Details is discarded.
            _agent3Details = string.Empty;
            if (!string.IsNullOrWhiteSpace(Agent3Name))
            {
                _agent3Details += "Name: " + Agent3Name;
                if (!string.IsNullOrWhiteSpace(Agent3Address))
                {
                    _agent3Details += ",\nAddress: " + Agent3Address;
                }
                if (!string.IsNullOrWhiteSpace(Agent3Mobile))
                {
                    _agent3Details += ",\nMobile: " + Agent3Mobile;
                }
                if (!string.IsNullOrWhiteSpace(Agent3Telephone))
                {
                    _agent3Details += ",\nTelephone: " + Agent3Telephone;
                }
                if (!string.IsNullOrWhiteSpace(Agent3Fax))
                {
                    _agent3Details += ",\nFax: " + Agent3Fax;
                }
                if (!string.IsNullOrWhiteSpace(Agent3Email))
                {
                    _agent3Details += ",\nEmail: " + Agent3Email;
                }
            }

            // Details expose the backing fields, so a change in an agent field shows up only after
            // SetAgentDetails runs again.
            this.RaisePropertyChanged(() => this.Agent1Details);
            this.RaisePropertyChanged(() => this.Agent2Details);
            this.RaisePropertyChanged(() => this.Agent3Details);
        }

        /// <summary>
        /// Joins the port name and the country id. "P" and "C" give "P, C", "P" alone gives "P",
        /// and "C" alone gives "C". With neither, the result is an empty string, not null.
        /// </summary>
        private string GetPortFullName()
        {
            // Starting from an empty string keeps the result non-null even when both parts are
            // blank.
            string name = "";
            if (!string.IsNullOrWhiteSpace(PortName))
            {
                // The whitespace checks do not trim, so any spaces around PortName stay in the
                // result.
                name = PortName;
                // The separator is added only when a country follows, so the result never ends in
                // ", ".
                if (!string.IsNullOrWhiteSpace(CountryId))
                {
                    name += ", ";
                }
            }
            // This check runs whether or not there is a port name, which is what produces the
            // country-only result.
            if (!string.IsNullOrWhiteSpace(CountryId))
            {
                name += CountryId;
            }

            return name;
        }

        /// <summary>
        /// Builds the parameters shared by the delivery, certificate and crew dialogs. isOverdue
        /// and isSignOff choose the variant. The keys are read by name on the receiving side, so
        /// they must stay spelled exactly as they are.
        /// </summary>
        private Dictionary<string, object> GetDialogParameters(bool isOverdue, bool isSignOff)
        {
            // Each call builds a new dictionary, so a dialog that changes it does not affect the
            // next call. "StartDate" holds null when FromDate is null, because a
            // Nullable<DateTime> with no value boxes to a null reference.
            var param = new Dictionary<string, object> {
                {"ParentId", ID },
                {"PortId", PortId },
                {"PosId", PosId },
                {"VesselId", VesselId },
                {"IsOverdue", isOverdue },
                {"IsSignOff",isSignOff },
                {"StartDate", FromDate },
                {"EndDate", ToDate == null ? DateTime.Today.AddYears(1).AddMinutes(-1) : ToDate.Value },
                {"HasPortAgent", HasPortAgent.HasValue ? HasPortAgent.Value : false},
                {"CountryId", CountryId },
                {"CountryName", CountryName },
                {"ActivityId",ActivityId },
                {"ActivityName",Activity },
                { "PortName", GetPortFullName() }
            };
            // Example of the "EndDate" default: with today being 10 March and no ToDate, it is 9
            // March of the next year at 23:59, because the year is added to today's midnight and
            // then one minute is taken off.
            return param;
        }

        /// <summary>
        /// Without a ToDate, the end is taken as one day after FromDate. For example, a FromDate on
        /// the 5th at 10:00 gives the 6th at 10:00.
        /// </summary>
        private DateTime GetEndDate()
        {
            // When ToDate is null, FromDate must have a value. Otherwise reading FromDate.Value
            // throws InvalidOperationException.
            return (ToDate.HasValue) ? ToDate.Value : FromDate.Value.AddDays(1);
        }

        /// <summary>
        /// Opens voyage reporting filtered to this call. The dates drop their time part. The end is
        /// one month after ToDate, or one month after FromDate when there is no ToDate. With
        /// neither date, both filters stay null.
        /// </summary>
        private void OpenVoyageReporting()
        {
            // This path goes through the module navigation service rather than a dialog, so the
            // parameters are a typed VoyageListParameter instead of a dictionary.
            IVoyageReportingNavigation vm = VMService.ModuleNavigationService.VoyageReporting;
            // Example: a FromDate of 15 January at 14:30 with no ToDate gives a filter from 15
            // January to 15 February, both at midnight. A ToDate of 31 January gives an end on the
            // last day of February, because AddMonths clamps to the length of the month.
            VoyageListParameter para = new VoyageListParameter
            {
                FilterStartDate = FromDate == null ? default(Nullable<DateTime>) : FromDate.Value.Date,
                FilterEndDate = ToDate == null ? (FromDate == null ? default(Nullable<DateTime>) : FromDate.Value.Date.AddMonths(1)) : ToDate.Value.Date.AddMonths(1),
                VesselDetail = new EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview
                {
                    Id = VesselId
                },
                VesselId = VesselId,
                PosId = PosId,
                PlaId = ActivityId,
                IsAutoViewOpen = false
            };
            // The vessel is given twice from the same value: once as a VesselPreview holding only
            // its Id, and once as VesselId.
            vm.NavigateStart(para);
        }

        /// <summary>
        /// Parameters for the port services dialog. Each tab is shown only when its flag is true,
        /// and a null flag counts as false. PosIdList always holds exactly this call's PosId.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog()
        {
            // The four tab flags use the same null-as-false reading as HasPortServices. So the
            // dialog shows a tab for exactly those flags that HasPortServices counts as true.
            var param = new Dictionary<string, object> {
                {"ParentId", ID },
                {"VesselId", VesselId },
                {"PortId", PortId },
                {"HasAlertTab", PortAlertAdded.HasValue && PortAlertAdded.Value},
                {"HasCompaniesTab", CompanyPortMapped.HasValue && CompanyPortMapped.Value},
                {"HasAgentTab", PortAgentMapped.HasValue && PortAgentMapped.Value},
                {"HasServiceTab", PortServiceMapped.HasValue && PortServiceMapped.Value},
                {"IsVesselView", IsVesselView},
                {"PosIdList" ,new List<string>(){PosId}}
            };
            return param;
        }

        /// <summary>
        /// Opens the expected deliveries of this call.
        /// </summary>
        private void OpenExpectedDelivies()
        {
            // Sends the same parameters as the due-now certificate and crew sign-on dialogs, with
            // both flags false. Only the view name differs.
            VMService.DialogService.ShowInContext("PortPlanning", "ExpectedDeliveriesDialogView", GetDialogParameters(false, false), NavigationContext);
        }

        /// <summary>
        /// Opens the certificates of this call, filtered to the overdue ones.
        /// </summary>
        private void OpenCertificates()
        {
            // Shares CertificatesDialogView with OpenDueNowCertificates. Sending IsOverdue as true
            // is the only difference in what goes to the dialog.
            VMService.DialogService.ShowInContext("PortPlanning", "CertificatesDialogView", GetDialogParameters(true, false), NavigationContext);
        }

        /// <summary>
        /// Opens the certificates of this call, filtered to the ones due now.
        /// </summary>
        private void OpenDueNowCertificates()
        {
            // Same view as OpenCertificates, but with IsOverdue false.
            VMService.DialogService.ShowInContext("PortPlanning", "CertificatesDialogView", GetDialogParameters(false, false), NavigationContext);
        }

        /// <summary>
        /// Opens the crew lineup of this call, filtered to the crew signing on.
        /// </summary>
        private void OpenCrewLineupSignOn()
        {
            // Same view as OpenCrewLineupSignOff, but with IsSignOff false.
            VMService.DialogService.ShowInContext("PortPlanning", "CrewLineupDialogView", GetDialogParameters(false, false), NavigationContext);
        }

        /// <summary>
        /// Opens the crew lineup of this call, filtered to the crew signing off.
        /// </summary>
        private void OpenCrewLineupSignOff()
        {
            // IsSignOff true is the only difference from the sign-on command.
            VMService.DialogService.ShowInContext("PortPlanning", "CrewLineupDialogView", GetDialogParameters(false, true), NavigationContext);
        }

        /// <summary>
        /// The owner opens port planning for this call (see RaiseOnOpenPortPlanning).
        /// </summary>
        private void OpenPortPlanning()
        {
            RaiseOnOpenPortPlanning();
        }

        private void OpenPortServices()
        {
            // The parameters come from GetPortServicesDialog and are built again each time, so
            // they reflect the flags as they are when the command runs.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog());
        }

        private void ShowAgentInformation()
        {
            // Only PosId and VesselId are sent, and no agent field from this wrapper is included.
            VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(NavigationContext, GetAgentPortCallParameter());
        }

        /// <summary>
        /// Invoked only when a handler is set. The owner receives this call's PosId.
        /// </summary>
        private void RaiseOnOpenPortPlanning()
        {
            // With no handler assigned, nothing happens. The PosId passed to a handler may be
            // null.
            if (OnOpenPortPlanning != null)
            {
                OnOpenPortPlanning(PosId);
            }
        }

        /// <summary>
        /// A single-delegate field assigned by the owner. Assigning it replaces the previous
        /// handler, and Cleanup clears it.
        /// </summary>
        public Action<string> OnOpenPortPlanning;

        private VoyageListParameter GetAgentPortCallParameter()
        {
            // Uses VoyageListParameter with just two members set, and the rest keep their default
            // values.
            return new VoyageListParameter()
            {
                PosId = this.PosId,
                VesselId = this.VesselId
            };
        }

        /// <summary>
        /// Does nothing when there is no yard id, so no dialog opens without a yard to show.
        /// </summary>
        private void ViewYardDetails()
        {
            // A whitespace-only yard id also counts as missing.
            if (!string.IsNullOrWhiteSpace(YrdId))
            {
                MarineMaintenanceParameter parameters = new MarineMaintenanceParameter();
                parameters.YardId = this.YrdId;
                parameters.VesselId = this.VesselId;
                // The vessel id goes along with the yard id, and a null VesselId is passed as it
                // is.
                VMService.ModuleNavigationService.Common.NavigateToYardDetailsDialog(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Drops the cached commands and the port planning handler before the base cleanup. Any
        /// command read after this is created again by its getter.
        /// </summary>
        public override void Cleanup()
        {
            _showAgentInformationCommand = null;
            _openExpectedDeliveriesCommand = null;
            _openCertificatesCommand = null;
            _openDueNowCertificatesCommand = null;
            _openCrewLineupSignOffCommand = null;
            _openCrewLineupSignOnCommand = null;
            _openPortServicesCommand = null;
            _openVoyageReportingCommand = null;
            // A delegate keeps a reference to its target, so clearing it also drops this object's
            // reference to whichever owner assigned the handler.
            OnOpenPortPlanning = null;
            // The base cleanup is called last, after the fields of this class have been reset.
            base.Cleanup();
        }

        /// <summary>
        /// Picks the KPI style from the alert priority. High and Medium share one style, and Low
        /// and VeryLow share the lighter one. A blank priority, or one not listed, falls to the
        /// default data style.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI GetKPIForPriority()
        {
            // GetEnumById is called only for a non-blank id. A blank id gives null, and that null
            // reaches the default branch.
            var _priority = !string.IsNullOrWhiteSpace(PriorityId) ? EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumById<EvraTo.Framework.Common.Model.Marine.Enumerations.AlertPriority>(PriorityId) : default(System.Nullable<EvraTo.Framework.Common.Model.Marine.Enumerations.AlertPriority>);

            switch (_priority)
            {
                case EvraTo.Framework.Common.Model.Marine.Enumerations.AlertPriority.High:
                case EvraTo.Framework.Common.Model.Marine.Enumerations.AlertPriority.Medium:
                    return EvraTo.Framework.Common.Model.KPI.KaryStaffAlert;
                case EvraTo.Framework.Common.Model.Marine.Enumerations.AlertPriority.Low:
                case EvraTo.Framework.Common.Model.Marine.Enumerations.AlertPriority.VeryLow:
                    return EvraTo.Framework.Common.Model.KPI.KaryStaffAlertLight;
                default:
                    return EvraTo.Framework.Common.Model.KPI.KaryStaffVData;
            }
        }

        public string Agent1Details
        {
            // Returns the stored text. Reading it does not rebuild the text from the agent fields.
            get { return _agent1Details; }
            set
            {
                // A value assigned here replaces the built text until SetAgentDetails runs again
                // and overwrites it.
                _agent1Details = value;
                RaisePropertyChanged(() => Agent1Details);
            }
        }

        public string Agent2Details
        {
            get { return _agent2Details; }
            set
            {
                _agent2Details = value;
                RaisePropertyChanged(() => Agent2Details);
            }
        }

        public string Agent3Details
        {
            get { return _agent3Details; }
            set
            {
                _agent3Details = value;
                RaisePropertyChanged(() => Agent3Details);
            }
        }

        public string YrdId
        {
            get { return _yrdId; }
            set
            {
                // ViewYardDetails reads YrdId when the command runs, so a new value takes effect
                // on the next execution.
                _yrdId = value;
                RaisePropertyChanged(() => YrdId);
            }
        }

        public bool IsFromPortAlertIndication
        {
            get { return _isFromPortAlertIndication; }
            set
            {
                _isFromPortAlertIndication = value;
                RaisePropertyChanged(() => IsFromPortAlertIndication);
            }
        }

        public string StartDateStatus
        {
            get { return _startDateStatus; }
            set
            {
                // A value set here is replaced whenever SetEventStatuses runs.
                _startDateStatus = value;
                RaisePropertyChanged(() => StartDateStatus);
            }
        }

        public string EndDateStatus
        {
            get { return _endDateStatus; }
            set
            {
                _endDateStatus = value;
                RaisePropertyChanged(() => EndDateStatus);
            }
        }

        public bool CanOpenPortPlanning
        {
            get { return _canOpenPortPlanning; }
            set
            {
                // The setter raises PropertyChanged for the flag itself. It does not call
                // RaiseCanExecuteChanged on the cached command.
                _canOpenPortPlanning = value;
                RaisePropertyChanged(() => CanOpenPortPlanning);
            }
        }

        public bool CanOpenVoyageReporting
        {
            get { return _canOpenVoyageReporting; }
            set
            {
                _canOpenVoyageReporting = value;
                RaisePropertyChanged(() => CanOpenVoyageReporting);
            }
        }

        public bool CanOpenPortServices
        {
            get { return _canOpenPortServices; }
            set
            {
                _canOpenPortServices = value;
                RaisePropertyChanged(() => CanOpenPortServices);
            }
        }

        public bool CanOpenExpectedDelivies
        {
            get { return _canOpenExpectedDelivies; }
            set
            {
                _canOpenExpectedDelivies = value;
                RaisePropertyChanged(() => CanOpenExpectedDelivies);
            }
        }

        public bool CanOpenCertificates
        {
            get { return _canOpenCertificates; }
            set
            {
                _canOpenCertificates = value;
                RaisePropertyChanged(() => CanOpenCertificates);
            }
        }

        public bool CanOpenDueNowCertificates
        {
            get { return _canOpenDueNowCertificates; }
            set
            {
                _canOpenDueNowCertificates = value;
                RaisePropertyChanged(() => CanOpenDueNowCertificates);
            }
        }

        public bool CanOpenCrewLineupSignOn
        {
            get { return _canOpenCrewLineupSignOn; }
            set
            {
                _canOpenCrewLineupSignOn = value;
                RaisePropertyChanged(() => CanOpenCrewLineupSignOn);
            }
        }

        public bool CanOpenCrewLineupSignOff
        {
            get { return _canOpenCrewLineupSignOff; }
            set
            {
                _canOpenCrewLineupSignOff = value;
                RaisePropertyChanged(() => CanOpenCrewLineupSignOff);
            }
        }

        public bool ISAckAlert
        {
            get { return _isAckAlert; }
            set
            {
                _isAckAlert = value;
                RaisePropertyChanged(() => ISAckAlert);
            }
        }
        /// <summary>
        /// Whether a dry dock is linked to the port call.
        /// </summary>
        public bool IsDryDockMapped
        {
            get { return _isDryDockMapped; }
            // Set raises PropertyChanged only when the value differs. The other plain setters in
            // this class raise on every write.
            set { Set(() => IsDryDockMapped, ref _isDryDockMapped, value); }
        }
    }
}
