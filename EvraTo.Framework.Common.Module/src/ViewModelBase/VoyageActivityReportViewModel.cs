/*
 * Wraps a voyage activity report entity so a view can bind to it. Most properties read and write
 * straight through to the entity; they mark the wrapper dirty only on a real change but raise
 * change notification on every set. The constructors call OnInitialised, which derives display
 * state once from the entity: from/to status labels and dates from its events, activity and port
 * labels, a bad-weather flag with its rows, agent count, missing-data flags and port-alert
 * indicators. Relay commands are created on first access. They either open navigation dialogs with
 * keyed parameter dictionaries or start loads that are not awaited. Each load replaces the shared
 * current cancellation token, brackets its service call with the base busy counter, and stores the
 * result in a bindable list. Cleanup drops several of the cached commands before base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PositionList;
using EvraTo.DataServices.Shared.Enumerations.VesselManagement.Aid;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageActivityReportViewModel : BaseEntityWrapper<VoyageActivityReport>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public VoyageActivityReportViewModel(VoyageActivityReport entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public VoyageActivityReportViewModel(VoyageActivityReport entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has stored the entity, because every derived
            // value reads through Entity; the parameterless constructor skips it entirely, leaving
            // every derived display value at its default.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public VoyageActivityReportViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public VoyageActivityReportViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VoyageActivityReport(), context, true, isStartMarkingDirty, true)
        {
            // A fresh entity is initialised too, but with nothing on it the event block is skipped
            // while Events is null or empty, so the from/to labels, dates and port texts stay
            // null.
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public VoyageActivityReportViewModel()
        {
        }

        /// <summary>
        /// Backing fields for state held only on the wrapper; values that live on the entity have
        /// no field here and pass straight through to Entity in their properties.
        /// </summary>
        private bool _isOffHireOpen;
        private int _iceEventCount;
        private bool _isDelayOpen;
        private bool _isActivityStatusVisible;
        private bool _isActivityBadWeatherOpen;
        private bool _isBunkeringCallOutClose;
        private bool _isBunkeringCallOutCloseLCV;
        private bool _isIceOperationCalloutClose;
        private bool _isBerthMissingCalloutClose;
        private bool _berthNonMandatoryReasonMissing;
        /// <summary>
        /// Fields from here down through the alert indicators back the view-only properties near
        /// the end of the class, which never mark the wrapper dirty.
        /// </summary>
        private ActivitySpecificDetailResponse _berthMissingDetail;
        private bool _isFromPortCallDialog;
        private bool _isMismatchCallOutClose;
        private string _fromStatus;
        private string _toStatus;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _activityName;
        private string _fromPort;
        private string _toPort;
        private bool _canShowWeatherDetails;
        private List<BadWeatherDetailViewModel> _badWeatherDetails;
        private VoyageEventBadWeatherDetailsWrapperViewModel _badWeatherDetailsList;
        private int _agentCount;
        private bool _isBunkeringOrRobMissing;
        private bool _isROBMissingWithReason;
        private List<VoyageActivitySpecificDetailsResponseViewModel> _bunkeringRobMissingList;
        private List<VoyageActivitySpecificDetailsResponseViewModel> _robMissingWithReasonList;
        private string _plkIdEventVerificationStatus;
        private string _eventVerificationStatusName;
        private string _statusColor;
        private bool _showCertificateIndication;
        private KPI _certificateIndicationColor;
        /// <summary>
        /// Backs LcvStartDate, the lower bound that GetBunkerDetailsAsync applies to supply start
        /// times.
        /// </summary>
        private bool _isBunkeringLCVMissing;
        private bool _isInIceOperation;
        private DateTime? _lcvStartDate;
        /// <summary>
        /// Filled by GetBunkerDetailsAsync; rows are appended and never removed here, which is why
        /// loading only happens while the collection is null or empty.
        /// </summary>
        private SpecialisedObservableCollection<BunkerDetailViewModel> _bunkeringDetails;
        private SpecialisedObservableCollection<PosSpecificEventListResponse> _iceOperationDetails;
        /// <summary>
        /// Public callback handed unchanged to every bunker row built in GetBunkerDetailsAsync;
        /// rows capture the value at construction, so assigning it after the rows load does not
        /// reach them.
        /// </summary>
        public Action<string> OnLCVBunkeringTabSelect;
        /// <summary>
        /// Fetched at most once by OpenBunkeringLCVMissingAsync and given to every bunker row; the
        /// PortEventConditionResponse property reads and writes this same field.
        /// </summary>
        private PortEventConditionResponse _portEventConditionResponse;
        /// <summary>
        /// Tri-state acknowledgement flag read by SetPortAlertText, where null keeps the previous
        /// text and true or false choose it.
        /// </summary>
        private bool? _isPortAcknowledged;
        private string _portAlertText;
        private bool _showOffHireIncidentDelay;
        private bool _isDryDockMapped;
        private string _yrdId;
        private KPI _fromPortAlertStatusKPI;
        private KPI _toPortAlertStatusKPI;
        private string _fromPortAlertStatusTooltip;
        private string _toPortAlertStatusTooltip;
        private bool _isVisibleFromPortAlertIndication;
        private bool _isVisibleToPortAlertIndication;
        private bool _isEnableAcknowledgement;

        /// <summary>
        /// Entity pass-through: with no entity, reads give null and writes are dropped without
        /// notification. With an entity, AddConditionalIsDirty runs only when Equals sees a change,
        /// while RaisePropertyChanged runs on every set.
        /// </summary>
        public float? Course
        {
            get => Entity?.Course;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Course, value))
                    {
                        Entity.Course = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Course);
                }
            }
        }

        /// <summary>
        /// Same pass-through rule as Course; Equals compares the boxed nullable values, so null to
        /// null counts as no change and does not mark the wrapper dirty.
        /// </summary>
        public DateTime? Date
        {
            get => Entity?.Date;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Date);
                }
            }
        }

        /// <summary>
        /// Nullable pass-through like Course; a null written over a stored number counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public float? Distance
        {
            get => Entity?.Distance;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Distance, value))
                    {
                        Entity.Distance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Distance);
                }
            }
        }

        public float? DistanceToGo
        {
            get => Entity?.DistanceToGo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DistanceToGo, value))
                    {
                        Entity.DistanceToGo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DistanceToGo);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity field of the same name, following the Course pattern.
        /// </summary>
        public float? Do
        {
            get => Entity?.Do;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Do, value))
                    {
                        Entity.Do = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Do);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity field of the same name, following the Course pattern.
        /// </summary>
        public float? Fo
        {
            get => Entity?.Fo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Fo, value))
                    {
                        Entity.Fo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Fo);
                }
            }
        }
        /// <summary>
        /// Non-nullable view of the entity value: with no entity the getter returns 0, so bindings
        /// never receive null, but the setter is still dropped then.
        /// </summary>
        public float FreshWaterConsumptionDomestic
        {
            get => Entity?.FreshWaterConsumptionDomestic ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreshWaterConsumptionDomestic, value))
                    {
                        Entity.FreshWaterConsumptionDomestic = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FreshWaterConsumptionDomestic);
                }
            }
        }

        /// <summary>
        /// Same non-nullable pattern as FreshWaterConsumptionDomestic; the property name is kept
        /// exactly as on the entity so the pass-through lines up.
        /// </summary>
        public float FreshWaterConsumptionTechnial
        {
            get => Entity?.FreshWaterConsumptionTechnial ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreshWaterConsumptionTechnial, value))
                    {
                        Entity.FreshWaterConsumptionTechnial = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FreshWaterConsumptionTechnial);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity field of the same name, following the Course pattern.
        /// </summary>
        public float? Go
        {
            get => Entity?.Go;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Go, value))
                    {
                        Entity.Go = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Go);
                }
            }
        }

        /// <summary>
        /// Reads as 0 without an entity; a write of 0 against a stored 0 is no change, so it raises
        /// notification but does not mark dirty.
        /// </summary>
        public float LiquefiedNaturalGas
        {
            get => Entity?.LiquefiedNaturalGas ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LiquefiedNaturalGas, value))
                    {
                        Entity.LiquefiedNaturalGas = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LiquefiedNaturalGas);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity field of the same name, following the Course pattern.
        /// </summary>
        public float? Lsfo
        {
            get => Entity?.Lsfo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Lsfo, value))
                    {
                        Entity.Lsfo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Lsfo);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity field of the same name, following the Course pattern.
        /// </summary>
        public float? Rpm
        {
            get => Entity?.Rpm;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rpm, value))
                    {
                        Entity.Rpm = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Rpm);
                }
            }
        }

        public float? Speed
        {
            get => Entity?.Speed;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Speed, value))
                    {
                        Entity.Speed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Speed);
                }
            }
        }

        /// <summary>
        /// Plain pass-through to the entity field of the same name, following the Course pattern.
        /// </summary>
        public float? TrueSlip
        {
            get => Entity?.TrueSlip;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TrueSlip, value))
                    {
                        Entity.TrueSlip = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TrueSlip);
                }
            }
        }

        /// <summary>
        /// Totals from here through TotalLng share the non-nullable pattern: a missing entity reads
        /// as 0 and writes are ignored.
        /// </summary>
        public float TotalDistance
        {
            get => Entity?.TotalDistance ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalDistance, value))
                    {
                        Entity.TotalDistance = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalDistance);
                }
            }
        }

        /// <summary>
        /// Stored as given; nothing in this wrapper derives it from TotalDistance or any other
        /// value.
        /// </summary>
        public float AverageSpeed
        {
            get => Entity?.AverageSpeed ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageSpeed, value))
                    {
                        Entity.AverageSpeed = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AverageSpeed);
                }
            }
        }

        /// <summary>
        /// Non-nullable total, read as 0 when no entity is present.
        /// </summary>
        public float TotalFo
        {
            get => Entity?.TotalFo ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalFo, value))
                    {
                        Entity.TotalFo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalFo);
                }
            }
        }

        public float TotalLsfo
        {
            get => Entity?.TotalLsfo ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalLsfo, value))
                    {
                        Entity.TotalLsfo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalLsfo);
                }
            }
        }

        public float TotalDo
        {
            get => Entity?.TotalDo ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalDo, value))
                    {
                        Entity.TotalDo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalDo);
                }
            }
        }

        public float TotalGo
        {
            get => Entity?.TotalGo ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalGo, value))
                    {
                        Entity.TotalGo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalGo);
                }
            }
        }

        public float TotalFreshWaterDomestic
        {
            get => Entity?.TotalFreshWaterDomestic ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalFreshWaterDomestic, value))
                    {
                        Entity.TotalFreshWaterDomestic = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalFreshWaterDomestic);
                }
            }
        }

        public float TotalFreshWaterTechnical
        {
            get => Entity?.TotalFreshWaterTechnical ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalFreshWaterTechnical, value))
                    {
                        Entity.TotalFreshWaterTechnical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalFreshWaterTechnical);
                }
            }
        }

        public float TotalLng
        {
            get => Entity?.TotalLng ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalLng, value))
                    {
                        Entity.TotalLng = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalLng);
                }
            }
        }

        /// <summary>
        /// OnInitialised uses this as the fallback for FromDate when no usable event date exists;
        /// setting it later does not recompute FromDate.
        /// </summary>
        public DateTime? LastReportEventDate
        {
            get => Entity?.LastReportEventDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastReportEventDate, value))
                    {
                        Entity.LastReportEventDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastReportEventDate);
                }
            }
        }

        /// <summary>
        /// Plain nullable pass-through; nothing else in this wrapper reads it.
        /// </summary>
        public DateTime? PortEventToDate
        {
            get => Entity?.PortEventToDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortEventToDate, value))
                    {
                        Entity.PortEventToDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortEventToDate);
                }
            }
        }

        /// <summary>
        /// OnInitialised compares this with MaxSeaPassageWindForceScale for sea passages, but only
        /// once both wind force strings are non-blank.
        /// </summary>
        public int? CharterWindForceScale
        {
            get => Entity?.CharterWindForceScale;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterWindForceScale, value))
                    {
                        Entity.CharterWindForceScale = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CharterWindForceScale);
                }
            }
        }

        /// <summary>
        /// The other side of the wind comparison: bad weather is flagged when the charter scale is
        /// below this value, e.g. charter 5 and max 7 gives true.
        /// </summary>
        public int? MaxSeaPassageWindForceScale
        {
            get => Entity?.MaxSeaPassageWindForceScale;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxSeaPassageWindForceScale, value))
                    {
                        Entity.MaxSeaPassageWindForceScale = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxSeaPassageWindForceScale);
                }
            }
        }

        /// <summary>
        /// Plain nullable pass-through; the bad-weather flag in OnInitialised does not depend on
        /// it.
        /// </summary>
        public DateTime? BadWeatherDate
        {
            get => Entity?.BadWeatherDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BadWeatherDate, value))
                    {
                        Entity.BadWeatherDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BadWeatherDate);
                }
            }
        }

        /// <summary>
        /// Plain nullable pass-through, unrelated to PosDate1 through PosDate4 used by the
        /// port-services dialogs.
        /// </summary>
        public DateTime? Date2
        {
            get => Entity?.Date2;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Date2, value))
                    {
                        Entity.Date2 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Date2);
                }
            }
        }

        public DateTime? Date1
        {
            get => Entity?.Date1;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Date1, value))
                    {
                        Entity.Date1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Date1);
                }
            }
        }

        /// <summary>
        /// Feeds HasPortServices, HasPortAlert and the HasAlertTab dialog key; those computed
        /// getters re-read it on access, but no change notification is raised for them here.
        /// </summary>
        public bool? PortAlertAdded
        {
            get => Entity?.PortAlertAdded;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortAlertAdded, value))
                    {
                        Entity.PortAlertAdded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortAlertAdded);
                }
            }
        }

        /// <summary>
        /// Read by HasPortServices and sent as HasServiceTab when the from-port services dialog
        /// opens.
        /// </summary>
        public bool? PortServiceMapped
        {
            get => Entity?.PortServiceMapped;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortServiceMapped, value))
                    {
                        Entity.PortServiceMapped = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortServiceMapped);
                }
            }
        }

        /// <summary>
        /// To-side counterpart of PortAlertAdded, read by HasToPortAlert and sent as HasAlertTab in
        /// the to-port dialog.
        /// </summary>
        public bool? ToPortAlertAdded
        {
            get => Entity?.ToPortAlertAdded;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToPortAlertAdded, value))
                    {
                        Entity.ToPortAlertAdded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToPortAlertAdded);
                }
            }
        }

        /// <summary>
        /// Sent as HasServiceTab in the to-port dialog only.
        /// </summary>
        public bool? ToPortServiceMapped
        {
            get => Entity?.ToPortServiceMapped;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToPortServiceMapped, value))
                    {
                        Entity.ToPortServiceMapped = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToPortServiceMapped);
                }
            }
        }

        /// <summary>
        /// Read by HasPortServices and sent as HasAgentTab in the from-port dialog; HasPortAgent
        /// reads a separate entity flag.
        /// </summary>
        public bool? PortAgentMapped
        {
            get => Entity?.PortAgentMapped;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortAgentMapped, value))
                    {
                        Entity.PortAgentMapped = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortAgentMapped);
                }
            }
        }

        /// <summary>
        /// Read by HasPortServices and sent as HasCompaniesTab in the from-port dialog.
        /// </summary>
        public bool? CompanyPortMapped
        {
            get => Entity?.CompanyPortMapped;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyPortMapped, value))
                    {
                        Entity.CompanyPortMapped = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompanyPortMapped);
                }
            }
        }

        /// <summary>
        /// Decimal pass-through following the Course pattern; nothing else in this wrapper reads
        /// it.
        /// </summary>
        public decimal? SrvPpeValue
        {
            get => Entity?.SrvPpeValue;

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SrvPpeValue, value))
                    {
                        Entity.SrvPpeValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SrvPpeValue);
                }
            }
        }

        /// <summary>
        /// The Changing hook receives the value by ref, so an implementation can replace it before
        /// the comparison. The Changed hook runs only after a real change has been stored and
        /// marked dirty. Without implementations, partial methods and their calls drop out and the
        /// setter acts like the others.
        /// </summary>
        public DateTime? PosDate1
        {
            get => Entity?.PosDate1;

            set
            {
                if (Entity != null)
                {
                    OnPosDate1Changing(ref value);

                    if (!Equals(Entity.PosDate1, value))
                    {
                        Entity.PosDate1 = value;
                        AddConditionalIsDirty();
                        OnPosDate1Changed();
                    }

                    RaisePropertyChanged(() => PosDate1);
                }
            }
        }

        /// <summary>
        /// Sent as StartDate to the from-port services dialog when the activity is a sea passage.
        /// </summary>
        public DateTime? PosDate2
        {
            get => Entity?.PosDate2;

            set
            {
                if (Entity != null)
                {
                    OnPosDate2Changing(ref value);

                    if (!Equals(Entity.PosDate2, value))
                    {
                        Entity.PosDate2 = value;
                        AddConditionalIsDirty();
                        OnPosDate2Changed();
                    }

                    RaisePropertyChanged(() => PosDate2);
                }
            }
        }

        /// <summary>
        /// Sent as ToDate to the to-port services dialog for sea passages, the only date that
        /// dialog carries.
        /// </summary>
        public DateTime? PosDate3
        {
            get => Entity?.PosDate3;

            set
            {
                if (Entity != null)
                {
                    OnPosDate3Changing(ref value);

                    if (!Equals(Entity.PosDate3, value))
                    {
                        Entity.PosDate3 = value;
                        AddConditionalIsDirty();
                        OnPosDate3Changed();
                    }

                    RaisePropertyChanged(() => PosDate3);
                }
            }
        }

        /// <summary>
        /// Sent as ToDate to the from-port services dialog for port activities; sea passages send
        /// null instead.
        /// </summary>
        public DateTime? PosDate4
        {
            get => Entity?.PosDate4;

            set
            {
                if (Entity != null)
                {
                    OnPosDate4Changing(ref value);

                    if (!Equals(Entity.PosDate4, value))
                    {
                        Entity.PosDate4 = value;
                        AddConditionalIsDirty();
                        OnPosDate4Changed();
                    }

                    RaisePropertyChanged(() => PosDate4);
                }
            }
        }
        /// <summary>
        /// Called once from each entity constructor; results are written to view-only properties
        /// and are not refreshed when entity values change later.
        /// </summary>
        private void OnInitialised()
        {
            // The status row is shown only when the entity status key matches the key for the
            // Proposed activity status.
            IsActivityStatusVisible = PlkIdActivityStatus ==
                EnumsHelper.GetKeyValue(POSActivityStatus.Proposed);

            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.ActivityStatusName))
            {

                // This appends to the entity itself, so running initialisation twice on the same
                // entity would append the suffix twice.
                Entity.ActivityStatusName += " port call activity.";
                RaisePropertyChanged(ActivityStatusName);
            }

            if (Entity != null && Entity.Events != null && Entity.Events.Any())
            {
                // For a sea passage the first event is the "from" side and the second the "to"
                // side, so Events must hold at least two items then. Otherwise the latest actual
                // (non-estimated) event wins; if every event is estimated, the earliest dated one
                // is used instead.
                PositionListPreviewEvent fromReportEvent = Entity.IsSeaPassageEvent ? Entity.Events[0]
                    : Entity.Events.Any(obj => !obj.IsEstimatedEventDate) ? Entity.Events.Where(obj => !obj.IsEstimatedEventDate)
                    .OrderBy(obj => obj.EventDate).LastOrDefault()
                    : Entity.Events.Where(obj => obj.EventDate != null)
                    .OrderBy(obj => obj.EventDate).FirstOrDefault();
                // Only sea passages have a "to" event; port activities leave ToStatus and ToDate
                // null.
                PositionListPreviewEvent toReportEvent = Entity.IsSeaPassageEvent ? Entity.Events[1] : null;

                // Example: for a port activity whose events are all estimated and undated,
                // fromReportEvent is null and GetStatus returns "ETA".
                FromStatus = GetStatus(fromReportEvent, Entity.IsSeaPassageEvent);
                // GetStatus gives null for a null event on a sea passage, so this guard only
                // spares a call that would produce the same result.
                ToStatus = Entity.IsSeaPassageEvent ? GetStatus(toReportEvent, Entity.IsSeaPassageEvent) : null;

                // With no usable event date, the last report event date stands in for the from
                // date.
                FromDate = fromReportEvent?.EventDate ?? LastReportEventDate;
                // Stays null for port activities, because toReportEvent is only set for sea
                // passages.
                ToDate = toReportEvent?.EventDate;

                if (IsSeaPassageEvent)
                {
                    // The loaded flag picks between the two sea-passage names; port activities use
                    // their own description instead.
                    ActivityName = IsVesselLoadedFlag ? "SEA PASSAGE LOADED" : "SEA PASSAGE BALLAST";
                }
                else
                {
                    // Port activities show the entity description as-is, possibly null.
                    ActivityName = ActivityDescription;
                }

                // Unlike ToPort, the from label always joins name and country code with a comma,
                // whatever either holds.
                FromPort = FromPortName + ", " + FromPortCountryCode;

                // GetToPort runs only inside this block, so an entity with no events keeps ToPort
                // null even when a to-port name exists.
                ToPort = GetToPort();
            }

            // Stays false for port activities, since both weather checks below require a sea
            // passage.
            var addbadWeatherDetails = false;
            // Swell lengths are compared as integers parsed from strings; int.Parse throws on any
            // non-numeric text, so both values must be numeric whenever they are non-blank.
            if (IsSeaPassageEvent && !string.IsNullOrWhiteSpace(CharterSwellLength) && !string.IsNullOrWhiteSpace(MaxSeaPassageSwellLength))
            {
                // Parsed with the current culture rules of int.Parse; surrounding spaces are
                // accepted, but a decimal point is not.
                var charterSwellLength = int.Parse(CharterSwellLength);
                var maxSeaPassageSwellLength = int.Parse(MaxSeaPassageSwellLength);

                // Bad weather is flagged when the worst swell seen exceeds the charter limit, e.g.
                // charter 2 and max 3 gives true.
                addbadWeatherDetails = charterSwellLength < maxSeaPassageSwellLength;
            }

            // The wind check runs only if the swell check did not already flag bad weather. It
            // compares the numeric scales, not the wind force strings; a null scale makes the
            // comparison false.
            if (!addbadWeatherDetails && IsSeaPassageEvent && !string.IsNullOrWhiteSpace(CharterWindForce) && !string.IsNullOrWhiteSpace(MaxSeaPassageWindForce))
            {
                addbadWeatherDetails = CharterWindForceScale < MaxSeaPassageWindForceScale;
            }

            // Assigned on every initialisation, so a report with no excess weather explicitly
            // reports false.
            CanShowWeatherDetails = addbadWeatherDetails;

            // Both rows are always added together, even when only one of swell or wind exceeded
            // its charter value.
            if (addbadWeatherDetails)
            {
                // The swell row shows the description texts, while the wind row shows the wind
                // force strings themselves, which were only checked for blankness.
                BadWeatherDetails = new List<BadWeatherDetailViewModel>
                {
                    new BadWeatherDetailViewModel
                    {
                        BadWeatherDetailDescription="Swell Length",
                        CharterValue= CharterSwellLengthDescription,
                        MaxValue=MaxSeaPassageSwellLengthDescription
                    },
                    new BadWeatherDetailViewModel
                    {
                        BadWeatherDetailDescription="Wind Force",
                        CharterValue=CharterWindForce,
                        MaxValue= MaxSeaPassageWindForce
                    },
                };
            }

            // Counts how many of the three agent ids are filled, e.g. Agent1Id and Agent3Id set
            // gives 2; zero whenever HasPortAgent is false.
            AgentCount = HasPortAgent ? new List<bool> { !string.IsNullOrWhiteSpace(Agent1Id), !string.IsNullOrWhiteSpace(Agent2Id), !string.IsNullOrWhiteSpace(Agent3Id) }.Count(obj => obj) : 0;

            // A ROB mismatch counts as missing only while its reason is missing; a mismatch that
            // has a reason is reported separately below.
            IsBunkeringOrRobMissing = (ROBMismatch && ROBReasonMissing || BDNDocsMissing) || BunkeringEventMissing;
            // Example: a mismatch with its reason present gives true here and contributes nothing
            // to IsBunkeringOrRobMissing; that flag is then true only if BDN documents or a
            // bunkering event are missing.
            IsROBMissingWithReason = ROBMismatch && !ROBReasonMissing;
            // Acknowledgement and alert indicators apply only to activities dated after the
            // acknowledgement start date; with no start date they are all switched off.
            if (Entity?.AlertAcknowledgementStartDate != null)
            {
                // Strictly later only: a FromDate equal to the acknowledgement start date leaves
                // acknowledgement disabled.
                IsEnableAcknowledgement = FromDate != null && FromDate > Entity.AlertAcknowledgementStartDate;
                // The from indicator also needs a from-port priority id, so an activity after the
                // start date but without one shows no from indicator.
                IsVisibleFromPortAlertIndication = FromDate != null && FromDate > Entity.AlertAcknowledgementStartDate && !string.IsNullOrWhiteSpace(FromPortPriorityId);
                // The to indicator is gated on FromDate as well, not ToDate, plus a to-port
                // priority id.
                IsVisibleToPortAlertIndication = FromDate != null && FromDate > Entity.AlertAcknowledgementStartDate && !string.IsNullOrWhiteSpace(ToPortPriorityId);
            }
            else
            {
                // Chained assignment clears all three flags together when the entity has no
                // acknowledgement start date.
                IsEnableAcknowledgement = IsVisibleFromPortAlertIndication = IsVisibleToPortAlertIndication = false;
            }
            // Priority KPI and tooltip are set only for a side whose indicator is visible, but
            // SetAlertPriorityStatus itself updates both sides whenever their priority ids are
            // set.
            if ((!string.IsNullOrWhiteSpace(FromPortPriorityId) && IsVisibleFromPortAlertIndication) ||
                (!string.IsNullOrWhiteSpace(ToPortPriorityId) && IsVisibleToPortAlertIndication))
            {
                // Runs only when at least one side has both a priority id and a visible indicator;
                // otherwise both KPIs and tooltips keep their defaults.
                SetAlertPriorityStatus();
            }
        }

        public bool HasPortServices
        {
            get
            {
                // A null flag counts as false, so any one true mapping is enough to report port
                // services.
                return (PortAlertAdded != null && PortAlertAdded.Value) ||
                    (PortServiceMapped != null && PortServiceMapped.Value) ||
                    (PortAgentMapped != null && PortAgentMapped.Value) ||
                    (CompanyPortMapped != null && CompanyPortMapped.Value);
            }
        }

        /// <summary>
        /// SetPortAlertText reads this to decide whether a port activity gets acknowledgement text
        /// at all.
        /// </summary>
        public bool HasPortAlert
        {
            // An alert counts when either the flag is set or a from-port priority id is present.
            get => (PortAlertAdded != null && PortAlertAdded.Value) || !string.IsNullOrWhiteSpace(FromPortPriorityId);
        }

        /// <summary>
        /// To-side mirror of HasPortAlert, combining the to-port alert flag with the to-port
        /// priority id.
        /// </summary>
        public bool HasToPortAlert
        {
            get => (ToPortAlertAdded != null && ToPortAlertAdded.Value) || !string.IsNullOrWhiteSpace(ToPortPriorityId);
        }
        /// <summary>
        /// Lazily created command fields: each is built on first read of its property and kept
        /// until Cleanup clears it.
        /// </summary>
        private RelayCommand _getBadWeatherDetailsCommand;

        /// <summary>
        /// The ?? assignment builds the command once; later reads return the same instance, so
        /// bindings keep a stable reference.
        /// </summary>
        public RelayCommand GetBadWeatherDetailsCommand => _getBadWeatherDetailsCommand
                    ?? (_getBadWeatherDetailsCommand = new RelayCommand(GetBadWeatherDetails));


        private RelayCommand<object> _openPortServicesCommand;

        /// <summary>
        /// CanOpenPortServices gates execution on a from-port id; the command parameter carries the
        /// optional view-mode override parsed in OpenPortServices.
        /// </summary>
        public RelayCommand<object> OpenPortServicesCommand => _openPortServicesCommand
                    ?? (_openPortServicesCommand = new RelayCommand<object>(OpenPortServices, CanOpenPortServices));

        private RelayCommand _openToPortServicesCommand;

        /// <summary>
        /// Parameterless command with its own guard on ToPortId, independent of the from-port
        /// command.
        /// </summary>
        public RelayCommand OpenToPortServicesCommand => _openToPortServicesCommand
                    ?? (_openToPortServicesCommand = new RelayCommand(OpenToPortServices, CanOpenToPortServices));

        private RelayCommand _openBunkeringROBMissingCommand;
        /// <summary>
        /// Starts the shared bunkering/ROB details load; guarded inside by a null check on the
        /// reason list.
        /// </summary>
        public RelayCommand OpenBunkeringROBMissingCommand => _openBunkeringROBMissingCommand
                    ?? (_openBunkeringROBMissingCommand = new RelayCommand(OpenBunkeringROBMissing));


        private RelayCommand _openROBMissingWithReasonCommand;

        /// <summary>
        /// Starts the same details load as OpenBunkeringROBMissingCommand, guarded by the bunkering
        /// list instead.
        /// </summary>
        public RelayCommand OpenROBMissingWithReasonCommand => _openROBMissingWithReasonCommand
                    ?? (_openROBMissingWithReasonCommand = new RelayCommand(OpenROBMissingWithReason));

        private RelayCommand _viewVoyageOrderCommand;

        /// <summary>
        /// Gets the ViewVoyageOrderCommand.
        /// </summary>
        public RelayCommand ViewVoyageOrderCommand => _viewVoyageOrderCommand
                    ?? (_viewVoyageOrderCommand = new RelayCommand(ViewVoyageOrder));
        /// <summary>
        /// The activity id travels under the PosId key here, next to the vessel and voyage ids.
        /// </summary>
        private void ViewVoyageOrder()
        {
            var navigationParameter = new Dictionary<string, object>
            {
                { "VesselId", VesselId },
                { "PosId", ActivityId },
                { "VoyId", VoyId },
            };

            // Opens the speed order view with the parameters above; nothing is loaded into this
            // wrapper.
            VMService.ModuleNavigationService.VoyageReporting.OpenViewSpeedOrderDialog(NavigationContext, navigationParameter);
        }
        /// <summary>
        /// Command for the daily speed order dialog, created lazily like the others.
        /// </summary>
        private RelayCommand _dailySpeedOrderCommand;

        /// <summary>
        /// Gets the DailySpeedOrderCommand.
        /// </summary>
        public RelayCommand DailySpeedOrderCommand => _dailySpeedOrderCommand
                    ?? (_dailySpeedOrderCommand = new RelayCommand(OpenDailySpeedOrderDailogue));
        /// <summary>
        /// Command for the CII dialog; the target method does nothing unless vessel and activity
        /// ids are both set.
        /// </summary>
        private RelayCommand _CIIWithCorrectionsCommand;

        public RelayCommand CIIWithCorrectionsCommand => _CIIWithCorrectionsCommand
                    ?? (_CIIWithCorrectionsCommand = new RelayCommand(CIIWithCorrections));
        /// <summary>
        /// The activity id is sent as PositionId, the charter id as CharterId and this wrapper's ID
        /// as ParentId. IsEditable follows the vessel view flag, so an office view opens the dialog
        /// read-only.
        /// </summary>
        private void OpenDailySpeedOrderDailogue()
        {
            var navigationParameter = new Dictionary<string, object>
            {
                { "VesselId", VesselId },
                { "PositionId",ActivityId },
                { "CharterId",ChtId},
                { "VoyageActivity",""},
                { "ParentId",ID},
                { "VesselDetail","" },
                { "IsEditable",_isEditable }
            };

            // Navigation only; no state of this wrapper changes when the dialog opens.
            VMService.ModuleNavigationService.VoyageReporting.OpenDialoguespeedorder(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Opens the certificate dialog; the command has no can-execute guard.
        /// </summary>
        private RelayCommand _navigateViewCertificateCommand;
        public RelayCommand NavigateViewCertificateCommand => _navigateViewCertificateCommand
            ?? (_navigateViewCertificateCommand = new RelayCommand(NavigateToViewCertificateDialog));

        /// <summary>
        /// Shows the LCV bunkering callout and loads its rows on first use.
        /// </summary>
        private RelayCommand _openBunkeringLCVMissingCommand;

        public RelayCommand OpenBunkeringLCVMissingCommand => _openBunkeringLCVMissingCommand
                    ?? (_openBunkeringLCVMissingCommand = new RelayCommand(OpenBunkeringLCVMissing));


        /// <summary>
        /// Shows the ice operation callout; the list is requested again on every execution.
        /// </summary>
        private RelayCommand _openIceOperationCommand;

        public RelayCommand OpenIceOperationCommand => _openIceOperationCommand
                    ?? (_openIceOperationCommand = new RelayCommand(OpenIceOperation));

        /// <summary>
        /// Opens the yard dialog, which the target method skips when no yard id is set.
        /// </summary>
        private RelayCommand _viewYardDetailsCommand;

        public RelayCommand ViewYardDetailsCommand => _viewYardDetailsCommand
                    ?? (_viewYardDetailsCommand = new RelayCommand(ViewYardDetails));

        /// <summary>
        /// Low and Medium share one KPI state and High and Critical share another; an unrecognised
        /// priority id leaves the previous KPI and tooltip unchanged.
        /// </summary>
        private void SetAlertPriorityStatus()
        {
            // Example: a from id equal to the High key sets OperationalState7 with the High
            // tooltip. The to side below is evaluated independently.
            if(!string.IsNullOrWhiteSpace(FromPortPriorityId)){
                if (FromPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Low))
                {
                    FromPortAlertStatusKPI = KPI.OperationalState6;
                    FromPortAlertStatusTooltip = "Low-Routine";
                }
                else if (FromPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Medium))
                {
                    FromPortAlertStatusKPI = KPI.OperationalState6;
                    FromPortAlertStatusTooltip = "Medium-Important";
                }
                else if (FromPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.High))
                {
                    FromPortAlertStatusKPI = KPI.OperationalState7;
                    FromPortAlertStatusTooltip = "High-Urgent";
                }
                else if (FromPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Critical))
                {
                    FromPortAlertStatusKPI = KPI.OperationalState7;
                    FromPortAlertStatusTooltip = "Critical-Immediate Action";
                }
            }

            // Runs even when the from side matched nothing; a blank to id leaves the to KPI and
            // tooltip as they were.
            if(!string.IsNullOrWhiteSpace(ToPortPriorityId)){
                if (ToPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Low))
                {
                    ToPortAlertStatusKPI = KPI.OperationalState6;
                    ToPortAlertStatusTooltip = "Low-Routine";
                }
                else if (ToPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Medium))
                {
                    ToPortAlertStatusKPI = KPI.OperationalState6;
                    ToPortAlertStatusTooltip = "Medium-Important";
                }
                else if (ToPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.High))
                {
                    ToPortAlertStatusKPI = KPI.OperationalState7;
                    ToPortAlertStatusTooltip = "High-Urgent";
                }
                else if (ToPortPriorityId == EnumsHelper.GetKeyValue(AlertPriority.Critical))
                {
                    ToPortAlertStatusKPI = KPI.OperationalState7;
                    ToPortAlertStatusTooltip = "Critical-Immediate Action";
                }
            }
        }
        /// <summary>
        /// Gets whether agents are mapped to the port of the activity.
        /// </summary>
        public bool HasPortAgent
        {
            // Anything other than a true flag, including null, gives false, and OnInitialised then
            // sets AgentCount to 0 without counting ids.
            get { return Entity != null && Entity.HasPortAgent == true; }
        }

        /// <summary>
        /// Reports are edited on board only; the office sees them read-only.
        /// </summary>
        private bool _isEditable => IsVesselView;

        /// <summary>
        /// The command parameter is ignored here; only a non-blank from-port id lets the dialog
        /// open.
        /// </summary>
        private bool CanOpenPortServices(object parameter)
        {
            return !string.IsNullOrWhiteSpace(FromPortId);
        }

        /// <summary>
        /// Builds the to-port parameters at execution time, so they reflect current property
        /// values.
        /// </summary>
        private void OpenToPortServices()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetToPortServicesDialog());
        }

        /// <summary>
        /// The to-port dialog can open only when the activity has a to-port id.
        /// </summary>
        private bool CanOpenToPortServices()
        {
            return !string.IsNullOrWhiteSpace(ToPortId);
        }

        /// <summary>
        /// Opens the carbon intensity of the activity with its corrections.
        /// </summary>
        private void CIIWithCorrections()
        {
            // Both ids are required; with either one blank the command does nothing and gives no
            // feedback.
            if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(ActivityId))
            {
                var parameters = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter()
                {
                    VesselId = VesselId,
                    PosId = ActivityId
                };
                VMService.ModuleNavigationService.Common.NavigateToCIIWithCorrectionDialogView(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Handed to each bunker row as OnNavigationCloseVcallOut, letting a row close the LCV
        /// callout by clearing this flag.
        /// </summary>
        private void CloseLCVVcallOut()
        {
            IsBunkeringCallOutCloseLCV = false;
        }

        /// <summary>
        /// The command parameter may arrive as a bool or as its string form from XAML; anything
        /// else, or an unparsable string, leaves the view mode null.
        /// </summary>
        private void OpenPortServices(object parameter)
        {
            // Null means no override; GetPortServicesDialog then falls back to read-only unless
            // this is the vessel view.
            bool? isViewMode = default;

            if (parameter is bool)
            {
                isViewMode = (bool)parameter;
            }
            else if (parameter is string)
            {
                if (bool.TryParse((string)parameter, out var isBoolString))
                {
                    isViewMode = isBoolString;
                }
            }

            // Dialog parameters are built only now, so tab flags and dates reflect the values at
            // the moment of the click.
            VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetPortServicesDialog(isViewMode));
        }

        /// <summary>
        /// For a sea passage the window starts at PosDate2 with no end date; for a port activity it
        /// runs from PosDate1 to PosDate4.
        /// </summary>
        private Dictionary<string, object> GetPortServicesDialog(bool? isViewMode)
        {
            // IsInViewMode uses the override when given; e.g. a null override on the vessel view
            // gives false, so the dialog opens editable. The activity id is sent as a one-item
            // PosIdList.
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "PortId", FromPortId },
                { "VesselId", VesselId },
                { "HasAlertTab", PortAlertAdded != null && PortAlertAdded.Value },
                { "HasCompaniesTab", CompanyPortMapped != null && CompanyPortMapped.Value },
                { "HasAgentTab", PortAgentMapped != null && PortAgentMapped.Value },
                { "HasServiceTab",  PortServiceMapped != null && PortServiceMapped.Value},
                { "IsVesselView", IsVesselView},
                { "PosIdList", new List<string>{ActivityId} },
                { "IsInViewMode",isViewMode ?? !IsVesselView},
                { "IsSPEvent",IsSeaPassageEvent},
                {"StartDate",IsSeaPassageEvent ? PosDate2 : PosDate1},
                {"ToDate",IsSeaPassageEvent ? null : PosDate4 }
            };
        }

        /// <summary>
        /// The to-port dialog is read-only for sea passages and carries only an end date, PosDate3,
        /// in that case.
        /// </summary>
        private Dictionary<string, object> GetToPortServicesDialog()
        {
            // Compared with the from-port dialog, this one carries no company, agent or
            // vessel-view keys, and its view mode depends only on the activity kind.
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "PortId", ToPortId },
                { "VesselId", VesselId },
                { "HasAlertTab", ToPortAlertAdded != null && ToPortAlertAdded.Value },
                { "HasServiceTab",  ToPortServiceMapped != null && ToPortServiceMapped.Value},
                { "IsInViewMode",IsSeaPassageEvent},
                { "IsSPEvent",IsSeaPassageEvent},
                {"ToDate",IsSeaPassageEvent ? PosDate3 : null}
            };
        }
        /// <summary>
        /// Gives "name, country" when both are set, the name alone when the country is blank, and
        /// null when the name is blank.
        /// </summary>
        private string GetToPort()
        {

            // Example: name "Foo" with a blank country gives "Foo", while a blank name gives null
            // whatever the country holds.
            return !string.IsNullOrWhiteSpace(ToPortName) &&
                (!string.IsNullOrWhiteSpace(ToPortCountryCode)) ? ToPortName + ", " + ToPortCountryCode :
                 !string.IsNullOrWhiteSpace(ToPortName) ? ToPortName :
                            null;
        }

        /// <summary>
        /// Estimated events get forecast labels (ETA, ETD/ETS, ETB, ETD BRTH) and actual events get
        /// the recorded-event labels. A departure estimate reads ETD on a sea passage and ETS
        /// otherwise.
        /// </summary>
        private string GetStatus(PositionListPreviewEvent reportEvent, bool isSeaPassage)
        {

            if (reportEvent != null)
            {
                // The status chooses the label pair and the estimated flag picks which of the two
                // is returned.
                switch (reportEvent.Status)
                {
                    case PositionListEventStatus.EOSP:
                        return reportEvent.IsEstimatedEventDate ? "ETA" : "E.O.S.P.";

                    case PositionListEventStatus.FAOP:
                        return reportEvent.IsEstimatedEventDate ? (isSeaPassage ? "ETD" : "ETS") : "F.A.O.P.";

                    case PositionListEventStatus.BERTHED:
                        return reportEvent.IsEstimatedEventDate ? "ETB" : "BTHD";

                    case PositionListEventStatus.UNBERTHED:
                        return reportEvent.IsEstimatedEventDate ? "ETD BRTH" : "UNBTHD";

                    // An unhandled status leaves the switch and falls to the final return, which
                    // gives null for a non-null event.
                    default:
                        break;
                }
            }

            // A missing event on a port activity is shown as ETA; a missing event on a sea passage
            // or an unhandled status gives null.
            return reportEvent == null && !isSeaPassage ? "ETA" : null;
        }
        /// <summary>
        /// The load is not awaited: the command returns at once and the list appears when the task
        /// completes.
        /// </summary>
        private void GetBadWeatherDetails()
        {

            // Details are fetched once; after a successful load the list is cached and later
            // commands do nothing.
            if (BadWeatherDetailsList == null && !string.IsNullOrWhiteSpace(ActivityId))
            {
                // The previous request token is released before a new one is made so that an older
                // in-flight request can be cancelled.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // The discard keeps the task unawaited; a second click while it runs starts
                // another request, because the list is still null then.
                _ = GetBadWeatherDetailByPosIdAsync(ActivityId, token);
            }
        }
        /// <summary>
        /// Cancellation is swallowed and leaves response null, so the list stays null and the next
        /// command run requests again; any other exception escapes after RemoveIsBusy has run.
        /// </summary>
        private async Task GetBadWeatherDetailByPosIdAsync(string posId, CancellationToken token)
        {
            VoyageEventBadWeatherDetailsWrapper response = null;

            // AddIsBusy and RemoveIsBusy bracket the call, and the finally block keeps the busy
            // counter balanced on every outcome.
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetBadWeatherDetailByPosId(posId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-null response replaces the list; a failed or cancelled call leaves the
            // previous state untouched.
            if (response != null)
            {
                // Each detail row is stamped with this vessel and position id so it can act on its
                // own later.
                BadWeatherDetailsList = new VoyageEventBadWeatherDetailsWrapperViewModel(response, NavigationContext);
                if (BadWeatherDetailsList != null && BadWeatherDetailsList.BadWeatherDetails != null && BadWeatherDetailsList.BadWeatherDetails.Any())
                {
                    BadWeatherDetailsList.BadWeatherDetails.ForEach(x =>
                    {
                        // Rows keep the posId argument rather than re-reading ActivityId, so they
                        // match the request even if the id changes meanwhile.
                        x.VesselId = VesselId;
                        x.PosId = posId;
                    });
                }
            }
        }
        private void OpenROBMissingWithReason()
        {
            // This checks the bunkering list while the sibling command checks the reason list;
            // both load the same request, which fills both lists at once.
            if (BunkeringRobMissingList == null && !string.IsNullOrWhiteSpace(ActivityId))
            {
                // Replaces the shared current token before loading, in the same way as
                // GetBadWeatherDetails.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                _ = GetActivitySpecificDetailsResponsesAsync(ActivityId, token);
            }
        }
        /// <summary>
        /// The reason list is filled by the same response as the bunkering list, so either command
        /// stops reloading once one load has succeeded.
        /// </summary>
        private void OpenBunkeringROBMissing()
        {

            if (RobMissingListWithReason == null && !string.IsNullOrWhiteSpace(ActivityId))
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                _ = GetActivitySpecificDetailsResponsesAsync(ActivityId, token);
            }
        }
        /// <summary>
        /// The request lists only the specifics whose flags are set; with no flags set the list is
        /// sent empty.
        /// </summary>
        private async Task GetActivitySpecificDetailsResponsesAsync(string posId, CancellationToken token)
        {
            List<VoyageActivitySpecificDetailsResponse> response = null;

            // Example: with BunkeringEventMissing and ROBMismatch set, the request lists
            // BunkeringDelivery, BunkeringTank and ROBMission, in that order.
            List<VoyageSpecificsType> specificsTypes = new List<VoyageSpecificsType>();

            if (BunkeringEventMissing)
            {
                specificsTypes.Add(VoyageSpecificsType.BunkeringDelivery);
                specificsTypes.Add(VoyageSpecificsType.BunkeringTank);
            }

            if (BDNDocsMissing)
            {
                specificsTypes.Add(VoyageSpecificsType.BDN);
            }

            if (ROBMismatch)
            {
                specificsTypes.Add(VoyageSpecificsType.ROBMission);
            }

            if (ROBReasonMissing)
            {
                specificsTypes.Add(VoyageSpecificsType.ROBReasonMission);
            }

            AddIsBusy();

            try
            {
                // The request property is spelled SpecisicList on the contract and is filled with
                // the types collected above.
                response = await VMService.DataService.VesselServiceCoreAPI.GetActivitySpecificDetailsResponses(
                    new GetActivitySpecificDetailsResponsesRequest
                    {
                        VesId = VesselId,
                        PosId = posId,
                        SpecisicList = specificsTypes,
                    }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null response leaves both lists null, so either command triggers a new request on
            // its next run.
            if (response != null)
            {

                // The single response is split by PlkId: reason-missing rows go to the reason list
                // and every other row to the bunkering/ROB list.
                IEnumerable<VoyageActivitySpecificDetailsResponse> bunkerRobList = response.Where(
                    x => x.PlkId != EnumsHelper.GetKeyValue(VoyageSpecificsType.ROBReasonMission));

                IEnumerable<VoyageActivitySpecificDetailsResponse> reasonRobList = response.Where(
                    x => x.PlkId == EnumsHelper.GetKeyValue(VoyageSpecificsType.ROBReasonMission));

                // Every non-reason row goes here, so a response with only reason rows still yields
                // an empty, non-null bunkering list.
                BunkeringRobMissingList = new List<VoyageActivitySpecificDetailsResponseViewModel>(
                    bunkerRobList.Select(x => new VoyageActivitySpecificDetailsResponseViewModel(x, NavigationContext, false)
                    {
                        ActivityId = ActivityId,
                        VesselId = VesselId,
                    }));

                // Assigned even when empty, which makes the null check in OpenBunkeringROBMissing
                // stop later reloads once any response has arrived.
                RobMissingListWithReason = new List<VoyageActivitySpecificDetailsResponseViewModel>(
                    reasonRobList.Select(x => new VoyageActivitySpecificDetailsResponseViewModel(x, NavigationContext, false)
                    {
                        ActivityId = ActivityId,
                        VesselId = VesselId,
                    }));
            }
        }
        /// <summary>
        /// Opening one callout closes the other two so only one is shown at a time.
        /// </summary>
        private void OpenBunkeringLCVMissing()
        {
            // The other two callouts are cleared before the id check, so they close even when the
            // load is skipped.
            IsIceOperationCalloutClose = false;
            IsBerthMissingCalloutClose = false;

            // Both ids must be set, because the port-event condition request needs the activity
            // and vessel ids.
            if (!string.IsNullOrWhiteSpace(ActivityId) && !string.IsNullOrWhiteSpace(VesselId))
            {
                // Not awaited, so the command returns before the condition and bunker details
                // arrive.
                _ = OpenBunkeringLCVMissingAsync();
            }
        }

        private void OpenIceOperation()
        {
            // Mirrors OpenBunkeringLCVMissing: the LCV and berth callouts are cleared before the
            // ice list loads.
            IsBunkeringCallOutCloseLCV = false;
            IsBerthMissingCalloutClose = false;
            if (!string.IsNullOrWhiteSpace(ActivityId) && !string.IsNullOrWhiteSpace(VesselId))
            {
                _ = OpenIceOperationAsync();
            }
        }
        /// <summary>
        /// Unlike the other loaders, this one has no cached-result check; every open replaces the
        /// shared token and requests the list again.
        /// </summary>
        private async Task OpenIceOperationAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<PosSpecificEventListResponse> response = null;
            AddIsBusy();
            try
            {
                // Unlike the bunkering calls, this request also carries PlaId alongside the
                // activity and vessel ids.
                response = await VMService.DataService.SSMarineVoyageReportingAPI.GetIceEventListCountForActivity(new PosListSpecificRequest
                {
                    PosId = ActivityId,
                    VesId = VesselId,
                    PlaId = PlaId
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or failed response sets the details to null rather than to an empty
            // collection.
            IceOperationDetails = response != null && response.Any() ? new SpecialisedObservableCollection<PosSpecificEventListResponse>(NavigationContext, response) : null;
        }
        /// <summary>
        /// Both steps below share one token, so cancelling it affects the condition fetch and the
        /// bunker load together.
        /// </summary>
        private async Task OpenBunkeringLCVMissingAsync()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The port-event condition is fetched only once per view model and then handed to
            // every bunker row.
            if (_portEventConditionResponse == null)
            {
                // Awaited before the bunker rows are built because each row gets the response at
                // construction; if the fetch fails, the rows receive null.
                await PortEventConditionResponseAsync(token);
            }

            // Bunker details load only while the collection is null or empty, so a load that
            // yields no matching rows will be retried on the next open.
            if (BunkeringDetails == null || BunkeringDetails.Count == 0)
            {
                await GetBunkerDetailsAsync(ActivityId, token);
            }
        }
        /// <summary>
        /// Any exception is swallowed here, not just cancellation, leaving the cached field null so
        /// the next open fetches again. The backing field is written directly, so no
        /// PortEventConditionResponse notification is raised.
        /// </summary>
        private async Task PortEventConditionResponseAsync(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _portEventConditionResponse = await this.VMService.DataService.VesselServiceCoreAPI.CanCreatePortCallEvent(new CanCreatePortCallEventRequest { PositionListId = ActivityId, VesselId = VesselId }, token);
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Appends to BunkeringDetails instead of replacing it; the caller only invokes this while
        /// the collection is null or empty.
        /// </summary>
        private async Task GetBunkerDetailsAsync(string posId, CancellationToken token)
        {

            // Stays null on cancellation, which still leads to an empty collection below.
            List<BunkerDetail> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetBunkerDetails(posId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The collection is created even when the fetch fails, so bindings see an empty list
            // instead of null.
            if (BunkeringDetails == null)
            {
                BunkeringDetails = new SpecialisedObservableCollection<BunkerDetailViewModel>(NavigationContext);
            }

            // Example: with LcvStartDate at day D, a supply started on day D or later with no
            // PbnLcv is kept, while one started before D, or any row already holding PbnLcv, is
            // dropped.
            if (response != null && response.Any())
            {
                // Only supplies started on or after the LCV start date and still lacking a LCV
                // value are shown, newest first; a null LcvStartDate makes the comparison false
                // and so excludes every row.
                BunkeringDetails.AddRange(response
                .OrderByDescending(y => y.SupplyStarted)
                .Where(x => x.SupplyStarted >= LcvStartDate && x.PbnLcv == null)
                .Select(obj => new BunkerDetailViewModel(obj, NavigationContext)
                {
                    IsFromPortCallDialog = IsFromPortCallDialog,
                    OnNavigationCloseVcallOut = new Action(CloseLCVVcallOut),
                    OnLCVBunkeringTabSelect = OnLCVBunkeringTabSelect,
                    PortEventConditionResponse = _portEventConditionResponse
                }));
            }
        }
        /// <summary>
        /// Passes the entity reference itself as SharedObject together with the vessel id.
        /// </summary>
        private void NavigateToViewCertificateDialog()
        {
            VMService.ModuleNavigationService.VoyageReporting
           .NavigateToDigitalVerificationViewCertificateDialog(
           NavigationContext, new VoyageListParameter
           {
               VesselId = VesselId,
               SharedObject = Entity
           });
        }

        /// <summary>
        /// Text is set only for port activities with an alert; a null acknowledgement leaves the
        /// previous text in place. Sea passages or activities without an alert are reset to not
        /// acknowledged with no text.
        /// </summary>
        public void SetPortAlertText()
        {
            // Callers set IsPortAcknowledged and then call this; the text does not update by
            // itself when the flag or alert state changes.
            if (!IsSeaPassageEvent && this.HasPortAlert)
            {
                if (this.IsPortAcknowledged.HasValue && this.IsPortAcknowledged.Value)
                {
                    this.PortAlertText = "Acknowledged";
                }
                else if (this.IsPortAcknowledged.HasValue && !this.IsPortAcknowledged.Value)
                {
                    this.PortAlertText = "Pending";
                }
            }
            else
            {
                // Resets to false, not null, so a later port-activity call would show "Pending" if
                // HasPortAlert became true.
                this.IsPortAcknowledged = false;
                this.PortAlertText = null;
            }
        }
        /// <summary>
        /// The yard dialog receives the yard id together with the vessel id.
        /// </summary>
        private void ViewYardDetails()
        {

            // Without a yard id the yard dialog is not opened.
            if (!string.IsNullOrWhiteSpace(YrdId))
            {

                MarineMaintenanceParameter parameter = new MarineMaintenanceParameter()
                {
                    YardId = YrdId,
                    VesselId = VesselId
                };
                VMService.ModuleNavigationService.Common.NavigateToYardDetailsDialog(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Cached commands are dropped so their delegates no longer hold this view model before
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _openPortServicesCommand = null;
            _getBadWeatherDetailsCommand = null;
            _openToPortServicesCommand = null;
            _openROBMissingWithReasonCommand = null;
            _openBunkeringROBMissingCommand = null;
            _CIIWithCorrectionsCommand = null;
            _navigateViewCertificateCommand = null;
            if(_viewYardDetailsCommand!=null){
                _viewYardDetailsCommand=null;
            }
            // Base cleanup runs last, after the command fields have been cleared.
            base.Cleanup();
        }
        /// <summary>
        /// Hooks called from the PosDate setters; each Changing hook gets the incoming value by ref
        /// so an implementation can replace it before it is compared and stored.
        /// </summary>
        partial void OnPosDate1Changing(ref DateTime? value);
        partial void OnPosDate1Changed();
        partial void OnPosDate2Changing(ref DateTime? value);
        partial void OnPosDate2Changed();
        partial void OnPosDate3Changing(ref DateTime? value);
        partial void OnPosDate3Changed();
        partial void OnPosDate4Changing(ref DateTime? value);
        partial void OnPosDate4Changed();

        /// <summary>
        /// View-only properties from here on live on the wrapper: they never mark it dirty and
        /// raise notification on every set, even when the value is unchanged.
        /// </summary>
        public bool IsActivityStatusVisible
        {
            get { return _isActivityStatusVisible; }
            set
            {
                _isActivityStatusVisible = value;
                RaisePropertyChanged(() => IsActivityStatusVisible);
            }
        }

        /// <summary>
        /// Cleared by OpenIceOperation and by CloseLCVVcallOut, the callback given to each bunker
        /// row.
        /// </summary>
        public bool IsBunkeringCallOutCloseLCV
        {
            get { return _isBunkeringCallOutCloseLCV; }
            set
            {
                _isBunkeringCallOutCloseLCV = value;
                RaisePropertyChanged(() => IsBunkeringCallOutCloseLCV);
            }
        }

        /// <summary>
        /// Cleared by OpenBunkeringLCVMissing so the ice callout closes when the LCV callout opens.
        /// </summary>
        public bool IsIceOperationCalloutClose
        {
            get { return _isIceOperationCalloutClose; }
            set
            {
                _isIceOperationCalloutClose = value;
                RaisePropertyChanged(() => IsIceOperationCalloutClose);
            }
        }

        /// <summary>
        /// Cleared by both the LCV and ice openers.
        /// </summary>
        public bool IsBerthMissingCalloutClose
        {
            get { return _isBerthMissingCalloutClose; }
            set
            {
                _isBerthMissingCalloutClose = value;
                RaisePropertyChanged(() => IsBerthMissingCalloutClose);
            }
        }

        /// <summary>
        /// Copied into each bunker row when rows are built; rows already built keep their copy
        /// after this changes.
        /// </summary>
        public bool IsFromPortCallDialog
        {
            get { return _isFromPortCallDialog; }
            set
            {
                _isFromPortCallDialog = value;
                RaisePropertyChanged(() => IsFromPortCallDialog);
            }
        }

        /// <summary>
        /// Set by OnInitialised from GetStatus; null when the entity has no events.
        /// </summary>
        public string FromStatus
        {
            get { return _fromStatus; }
            set
            {
                _fromStatus = value;
                RaisePropertyChanged(() => FromStatus);
            }
        }

        /// <summary>
        /// Only sea passages get a value; port activities keep null.
        /// </summary>
        public string ToStatus
        {
            get { return _toStatus; }
            set
            {
                _toStatus = value;
                RaisePropertyChanged(() => ToStatus);
            }
        }

        /// <summary>
        /// Read once by OnInitialised to gate acknowledgement and alert indicators; setting it
        /// later does not re-evaluate those flags.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                _fromDate = value;
                RaisePropertyChanged(() => FromDate);
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                _toDate = value;
                RaisePropertyChanged(() => ToDate);
            }
        }

        /// <summary>
        /// Fixed sea-passage names or the entity description, set once during initialisation.
        /// </summary>
        public string ActivityName
        {
            get { return _activityName; }
            set
            {
                _activityName = value;
                RaisePropertyChanged(() => ActivityName);
            }
        }

        public string FromPort
        {
            get { return _fromPort; }
            set
            {
                _fromPort = value;
                RaisePropertyChanged(() => FromPort);
            }
        }

        public string ToPort
        {
            get { return _toPort; }
            set
            {
                _toPort = value;
                RaisePropertyChanged(() => ToPort);
            }
        }

        /// <summary>
        /// Mirrors the bad-weather decision made in OnInitialised; nothing else in this class
        /// changes it.
        /// </summary>
        public bool CanShowWeatherDetails
        {
            get { return _canShowWeatherDetails; }
            set
            {
                _canShowWeatherDetails = value;
                RaisePropertyChanged(() => CanShowWeatherDetails);
            }
        }

        /// <summary>
        /// Stays null unless OnInitialised flagged bad weather; when flagged it always holds the
        /// swell row and the wind row.
        /// </summary>
        public List<BadWeatherDetailViewModel> BadWeatherDetails
        {
            get { return _badWeatherDetails; }
            set
            {
                _badWeatherDetails = value;
                RaisePropertyChanged(() => BadWeatherDetails);
            }
        }

        /// <summary>
        /// A non-null value doubles as the already-loaded marker that stops GetBadWeatherDetails
        /// from requesting again.
        /// </summary>
        public VoyageEventBadWeatherDetailsWrapperViewModel BadWeatherDetailsList
        {
            get { return _badWeatherDetailsList; }
            set
            {
                _badWeatherDetailsList = value;
                RaisePropertyChanged(() => BadWeatherDetailsList);
            }
        }

        /// <summary>
        /// Ranges from 0 to 3, counting the non-blank agent ids.
        /// </summary>
        public int AgentCount
        {
            get { return _agentCount; }
            set
            {
                _agentCount = value;
                RaisePropertyChanged(() => AgentCount);
            }
        }

        /// <summary>
        /// Combined missing-data flag computed once in OnInitialised.
        /// </summary>
        public bool IsBunkeringOrRobMissing
        {
            get { return _isBunkeringOrRobMissing; }
            set
            {
                _isBunkeringOrRobMissing = value;
                RaisePropertyChanged(() => IsBunkeringOrRobMissing);
            }
        }

        public bool IsROBMissingWithReason
        {
            get { return _isROBMissingWithReason; }
            set
            {
                _isROBMissingWithReason = value;
                RaisePropertyChanged(() => IsROBMissingWithReason);
            }
        }

        /// <summary>
        /// Null until the shared details load succeeds; its null state guards
        /// OpenROBMissingWithReason.
        /// </summary>
        public List<VoyageActivitySpecificDetailsResponseViewModel> BunkeringRobMissingList
        {
            get { return _bunkeringRobMissingList; }
            set
            {
                _bunkeringRobMissingList = value;
                RaisePropertyChanged(() => BunkeringRobMissingList);
            }
        }

        /// <summary>
        /// Must be set before the LCV callout first loads rows, since filtering happens only once,
        /// at load time.
        /// </summary>
        public DateTime? LcvStartDate
        {
            get { return _lcvStartDate; }
            set
            {
                _lcvStartDate = value;
                RaisePropertyChanged(() => LcvStartDate);
            }
        }

        /// <summary>
        /// Created on the first bunker load even when the fetch fails, so bindings then see an
        /// empty collection.
        /// </summary>
        public SpecialisedObservableCollection<BunkerDetailViewModel> BunkeringDetails
        {
            get { return _bunkeringDetails; }
            set
            {
                _bunkeringDetails = value;
                RaisePropertyChanged(() => BunkeringDetails);
            }
        }

        /// <summary>
        /// Replaced on every ice load; an empty or failed response sets it to null.
        /// </summary>
        public SpecialisedObservableCollection<PosSpecificEventListResponse> IceOperationDetails
        {
            get { return _iceOperationDetails; }
            set
            {
                _iceOperationDetails = value;
                RaisePropertyChanged(() => IceOperationDetails);
            }
        }

        /// <summary>
        /// Shares its field with the cached condition response, so assigning it here also stops
        /// OpenBunkeringLCVMissingAsync from fetching again.
        /// </summary>
        public PortEventConditionResponse PortEventConditionResponse
        {
            get { return _portEventConditionResponse; }
            set
            {
                _portEventConditionResponse = value;
                RaisePropertyChanged(() => PortEventConditionResponse);
            }
        }

        /// <summary>
        /// Null keeps the previous alert text in SetPortAlertText; true gives "Acknowledged" and
        /// false gives "Pending".
        /// </summary>
        public bool? IsPortAcknowledged
        {
            get { return _isPortAcknowledged; }
            set
            {
                _isPortAcknowledged = value;
                RaisePropertyChanged(() => IsPortAcknowledged);
            }
        }

        public string PortAlertText
        {
            get { return _portAlertText; }
            set
            {
                _portAlertText = value;
                RaisePropertyChanged(() => PortAlertText);
            }
        }

        /// <summary>
        /// Stored on the wrapper rather than the entity, so setting it never marks the wrapper
        /// dirty; ViewYardDetails needs it non-blank.
        /// </summary>
        public string YrdId
        {
            get { return _yrdId; }
            set
            {
                _yrdId = value;
                RaisePropertyChanged(() => YrdId);
            }
        }

        /// <summary>
        /// Set only by SetAlertPriorityStatus; an unmatched or blank priority keeps the enum
        /// default.
        /// </summary>
        public KPI FromPortAlertStatusKPI
        {
            get { return _fromPortAlertStatusKPI; }
            set
            {
                _fromPortAlertStatusKPI = value;
                RaisePropertyChanged(() => FromPortAlertStatusKPI);
            }
        }

        public KPI ToPortAlertStatusKPI
        {
            get { return _toPortAlertStatusKPI; }
            set
            {
                _toPortAlertStatusKPI = value;
                RaisePropertyChanged(() => ToPortAlertStatusKPI);
            }
        }

        public string FromPortAlertStatusTooltip
        {
            get { return _fromPortAlertStatusTooltip; }
            set
            {
                _fromPortAlertStatusTooltip = value;
                RaisePropertyChanged(() => FromPortAlertStatusTooltip);
            }
        }

        public string ToPortAlertStatusTooltip
        {
            get { return _toPortAlertStatusTooltip; }
            set
            {
                _toPortAlertStatusTooltip = value;
                RaisePropertyChanged(() => ToPortAlertStatusTooltip);
            }
        }

        /// <summary>
        /// Computed once in OnInitialised from FromDate, the acknowledgement start date and the
        /// from-port priority id.
        /// </summary>
        public bool IsVisibleFromPortAlertIndication
        {
            get { return _isVisibleFromPortAlertIndication; }
            set
            {
                _isVisibleFromPortAlertIndication = value;
                RaisePropertyChanged(() => IsVisibleFromPortAlertIndication);
            }
        }

        /// <summary>
        /// Computed once in OnInitialised; requires a non-blank to-port priority id as well as the
        /// date gate.
        /// </summary>
        public bool IsVisibleToPortAlertIndication
        {
            get { return _isVisibleToPortAlertIndication; }
            set
            {
                _isVisibleToPortAlertIndication = value;
                RaisePropertyChanged(() => IsVisibleToPortAlertIndication);
            }
        }

        /// <summary>
        /// True only when FromDate is strictly after the entity acknowledgement start date.
        /// </summary>
        public bool IsEnableAcknowledgement
        {
            get { return _isEnableAcknowledgement; }
            set
            {
                _isEnableAcknowledgement = value;
                RaisePropertyChanged(() => IsEnableAcknowledgement);
            }
        }

        /// <summary>
        /// Key for every load and most dialogs here; the loaders refuse to run while it is blank.
        /// </summary>
        public string ActivityId
        {
            get { return Entity != null ? Entity.ActivityId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActivityId);
                }
            }
        }

        /// <summary>
        /// Sent as CharterId to the daily speed order dialog.
        /// </summary>
        public string ChtId
        {
            get { return Entity != null ? Entity.ChtId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChtId, value))
                    {
                        Entity.ChtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChtId);
                }
            }
        }

        /// <summary>
        /// Sent as VoyId to the speed order view.
        /// </summary>
        public string VoyId
        {
            get { return Entity != null ? Entity.VoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VoyId);
                }
            }
        }

        /// <summary>
        /// Chooses between the loaded and ballast sea-passage names during initialisation.
        /// </summary>
        public bool IsVesselLoadedFlag
        {
            get { return Entity != null ? Entity.IsVesselLoadedFlag : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsVesselLoadedFlag, value))
                    {
                        Entity.IsVesselLoadedFlag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsVesselLoadedFlag);
                }
            }
        }

        public string ActivityStatusName
        {
            get { return Entity != null ? Entity.ActivityStatusName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityStatusName, value))
                    {
                        Entity.ActivityStatusName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActivityStatusName);
                }
            }
        }

        /// <summary>
        /// Drives event indexing, labels, weather checks and dialog dates; changing it after
        /// construction does not re-run OnInitialised.
        /// </summary>
        public bool IsSeaPassageEvent
        {
            get { return Entity != null ? Entity.IsSeaPassageEvent : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSeaPassageEvent, value))
                    {
                        Entity.IsSeaPassageEvent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsSeaPassageEvent);
                }
            }
        }

        private List<VoyageActivitySpecificDetailsResponseViewModel> _robMissingListWithReason;
        public List<VoyageActivitySpecificDetailsResponseViewModel> RobMissingListWithReason
        {
            get { return _robMissingListWithReason; }
            // Uses the Set helper, unlike the assign-and-raise pattern of the other view-only
            // properties.
            set { Set(() => RobMissingListWithReason, ref _robMissingListWithReason, value); }
        }

        /// <summary>
        /// Stored on the wrapper, not the entity; the loaders and dialogs read it, so it must be
        /// set before they run.
        /// </summary>
        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Read once in OnInitialised to decide IsActivityStatusVisible; later changes do not
        /// update that flag.
        /// </summary>
        public string PlkIdActivityStatus
        {
            get { return Entity != null ? Entity.PlkIdActivityStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlkIdActivityStatus, value))
                    {
                        Entity.PlkIdActivityStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdActivityStatus);
                }
            }
        }

        /// <summary>
        /// Becomes ActivityName for port activities during initialisation.
        /// </summary>
        public string ActivityDescription
        {
            get { return Entity != null ? Entity.ActivityDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityDescription, value))
                    {
                        Entity.ActivityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivityDescription);
                }
            }
        }

        /// <summary>
        /// Joined with the country code into FromPort during initialisation.
        /// </summary>
        public string FromPortName
        {
            get { return Entity != null ? Entity.FromPortName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromPortName, value))
                    {
                        Entity.FromPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromPortName);
                }
            }
        }

        public string FromPortCountryCode
        {
            get { return Entity != null ? Entity.FromPortCountryCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromPortCountryCode, value))
                    {
                        Entity.FromPortCountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromPortCountryCode);
                }
            }
        }

        /// <summary>
        /// Shown as the charter value in the swell row of BadWeatherDetails.
        /// </summary>
        public string CharterSwellLengthDescription
        {
            get { return Entity != null ? Entity.CharterSwellLengthDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CharterSwellLengthDescription, value))
                    {
                        Entity.CharterSwellLengthDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterSwellLengthDescription);
                }
            }
        }

        /// <summary>
        /// Shown as the maximum value in the swell row; the numeric comparison uses
        /// MaxSeaPassageSwellLength.
        /// </summary>
        public string MaxSeaPassageSwellLengthDescription
        {
            get { return Entity != null ? Entity.MaxSeaPassageSwellLengthDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxSeaPassageSwellLengthDescription, value))
                    {
                        Entity.MaxSeaPassageSwellLengthDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxSeaPassageSwellLengthDescription);
                }
            }
        }

        /// <summary>
        /// Gates the from-port services command and is sent as PortId to that dialog.
        /// </summary>
        public string FromPortId
        {
            get { return Entity != null ? Entity.FromPortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromPortId, value))
                    {
                        Entity.FromPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromPortId);
                }
            }
        }

        /// <summary>
        /// Gates the to-port services command and is sent as PortId to that dialog.
        /// </summary>
        public string ToPortId
        {
            get { return Entity != null ? Entity.ToPortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToPortId, value))
                    {
                        Entity.ToPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortId);
                }
            }
        }

        /// <summary>
        /// Sent with the ice operation request and nowhere else in this class.
        /// </summary>
        public string PlaId
        {
            get { return Entity != null ? Entity.PlaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlaId);
                }
            }
        }

        /// <summary>
        /// Counted toward AgentCount only when HasPortAgent is true; Agent2Id and Agent3Id follow
        /// the same rule.
        /// </summary>
        public string Agent1Id
        {
            get { return Entity != null ? Entity.Agent1Id : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent1Id, value))
                    {
                        Entity.Agent1Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Agent1Id);
                }
            }
        }

        public string Agent2Id
        {
            get { return Entity != null ? Entity.Agent2Id : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent2Id, value))
                    {
                        Entity.Agent2Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Agent2Id);
                }
            }
        }

        public string Agent3Id
        {
            get { return Entity != null ? Entity.Agent3Id : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Agent3Id, value))
                    {
                        Entity.Agent3Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Agent3Id);
                }
            }
        }

        /// <summary>
        /// Adds BDN to the details request and sets IsBunkeringOrRobMissing on its own.
        /// </summary>
        public bool BDNDocsMissing
        {
            get { return Entity != null ? Entity.BDNDocsMissing : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BDNDocsMissing, value))
                    {
                        Entity.BDNDocsMissing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BDNDocsMissing);
                }
            }
        }

        /// <summary>
        /// Adds both bunkering specifics to the details request and sets IsBunkeringOrRobMissing on
        /// its own.
        /// </summary>
        public bool BunkeringEventMissing
        {
            get { return Entity != null ? Entity.BunkeringEventMissing : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BunkeringEventMissing, value))
                    {
                        Entity.BunkeringEventMissing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BunkeringEventMissing);
                }
            }
        }

        /// <summary>
        /// Must parse as an integer whenever it and the maximum swell length are both non-blank on
        /// a sea passage, or initialisation throws.
        /// </summary>
        public string CharterSwellLength
        {
            get { return Entity != null ? Entity.CharterSwellLength : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterSwellLength, value))
                    {
                        Entity.CharterSwellLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterSwellLength);
                }
            }
        }

        /// <summary>
        /// Only checked for blankness before the scales are compared; the text itself is shown in
        /// the wind row.
        /// </summary>
        public string CharterWindForce
        {
            get { return Entity != null ? Entity.CharterWindForce : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterWindForce, value))
                    {
                        Entity.CharterWindForce = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterWindForce);
                }
            }
        }

        /// <summary>
        /// Non-blank values enable the from indicator and select the from KPI and tooltip in
        /// SetAlertPriorityStatus.
        /// </summary>
        public string FromPortPriorityId
        {
            get { return Entity != null ? Entity.FromPortPriorityId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromPortPriorityId, value))
                    {
                        Entity.FromPortPriorityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromPortPriorityId);
                }
            }
        }

        /// <summary>
        /// Parsed as an integer and compared with CharterSwellLength; a larger value flags bad
        /// weather.
        /// </summary>
        public string MaxSeaPassageSwellLength
        {
            get { return Entity != null ? Entity.MaxSeaPassageSwellLength : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxSeaPassageSwellLength, value))
                    {
                        Entity.MaxSeaPassageSwellLength = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxSeaPassageSwellLength);
                }
            }
        }

        public string MaxSeaPassageWindForce
        {
            get { return Entity != null ? Entity.MaxSeaPassageWindForce : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxSeaPassageWindForce, value))
                    {
                        Entity.MaxSeaPassageWindForce = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxSeaPassageWindForce);
                }
            }
        }

        /// <summary>
        /// Adds ROBMission to the request; combined with ROBReasonMissing it decides between the
        /// two missing flags.
        /// </summary>
        public bool ROBMismatch
        {
            get { return Entity != null ? Entity.ROBMismatch : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ROBMismatch, value))
                    {
                        Entity.ROBMismatch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ROBMismatch);
                }
            }
        }

        /// <summary>
        /// Adds ROBReasonMission to the request, whose rows are then routed to
        /// RobMissingListWithReason.
        /// </summary>
        public bool ROBReasonMissing
        {
            get { return Entity != null ? Entity.ROBReasonMissing : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ROBReasonMissing, value))
                    {
                        Entity.ROBReasonMissing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ROBReasonMissing);
                }
            }
        }

        /// <summary>
        /// Appended to ToPort only when ToPortName is non-blank.
        /// </summary>
        public string ToPortCountryCode
        {
            get { return Entity != null ? Entity.ToPortCountryCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortCountryCode, value))
                    {
                        Entity.ToPortCountryCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortCountryCode);
                }
            }
        }

        public string ToPortName
        {
            get { return Entity != null ? Entity.ToPortName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortName, value))
                    {
                        Entity.ToPortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortName);
                }
            }
        }

        /// <summary>
        /// Non-blank values enable the to indicator and select the to KPI and tooltip in
        /// SetAlertPriorityStatus.
        /// </summary>
        public string ToPortPriorityId
        {
            get { return Entity != null ? Entity.ToPortPriorityId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortPriorityId, value))
                    {
                        Entity.ToPortPriorityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortPriorityId);
                }
            }
        }
    }
}
