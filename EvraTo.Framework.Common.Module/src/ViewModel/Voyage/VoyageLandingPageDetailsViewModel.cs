namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    using System;
    using System.Collections.Generic;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
    using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
    using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
    using EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification;
    using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
    using EvraTo.Framework.Common.Module.ViewModelBase;

    /// <summary>
    /// This view model is used to handle the details of the landing page data.
    /// </summary>
    public partial class VoyageLandingPageDetailsViewModel : BaseEntityWrapper<VoyageLandingPageDetails>
    {
        /// <summary>
        /// The is vessel master details loaded.
        /// </summary>
        private bool _isVesselMasterDetailsLoaded;

        /// <summary>
        /// The _is agents details loaded
        /// </summary>
        private bool _isAgentsDetailsLoaded;

        /// <summary>
        /// The parameters.
        /// </summary>
        private Dictionary<string, object> _parameters;

        /// <summary>
        /// The _alert acknowledgement start date.
        /// </summary>
        private DateTime? _alertAcknowledgementStartDate;

        /// <summary>
        /// The route forecast alerts.
        /// </summary>
        private List<JourneyRoutesWeather> _routeForecastAlerts;
        private EvraTo.Framework.Common.Model.Marine.VesselConsumption.RouteVesselProperties _routeVesselProperties;

        private bool _isSpeedPerformanceRed;
        private bool _isConsumptionPerformanceRed;
        private bool _isReplicationAmber;

        private bool _isReplicationRed;
        private bool _isAisDifference;
        private Sdcontracts.DtoClasses.ReplicationSummary _replicationInfo;
        private List<PosseapassageEntity> _seaPassages;

        /// <summary>
        /// <para>For left placed Arrow</para>
        /// </summary>
        public bool _arrowFlag;

        private bool _isSelected;
        private List<VoyageActivityBadWeatherDetailViewModel> _badWeatherDetails;

        /// <summary>
        /// The vessel age.
        /// </summary>
        private double _vesselAge;

        /// <summary>
        /// The vessel profile type icon.
        /// </summary>
        private string _vesselProfileTypeIcon;

        /// <summary>
        /// The vessel master name.
        /// </summary>
        private string _vesselMasterName;

        /// <summary>
        /// The chief engg name.
        /// </summary>
        private string _chiefEnggName;

        /// <summary>
        /// The fresh water detail list.
        /// </summary>
        private List<RobDetailViewModel> _freshWaterDetailList;

        /// <summary>
        /// The waste detail list.
        /// </summary>
        private List<RobDetailViewModel> _wasteDetailList;

        /// <summary>
        /// The agents
        /// </summary>
        private List<CompanyEntityDetails> _agents;

        /// <summary>
        /// The EOSP date header.
        /// </summary>
        private string _eospDateHeader;

        /// <summary>
        /// The FAOP date header.
        /// </summary>
        private string _faopDateHeader;

        /// <summary>
        /// The berth date header.
        /// </summary>
        private string _berthDateHeader;

        /// <summary>
        /// The un berth date header.
        /// </summary>
        private string _unBerthDateHeader;

        /// <summary>
        /// The EOSP seapassage header.
        /// </summary>
        private string _eospSeapassageHeader;

        /// <summary>
        /// The polstar details.
        /// </summary>
        private SpecialisedObservableCollection<VesselInsightInfoViewModel> _polstarDetails;

        /// <summary>
        /// The polstar details enumerator.
        /// </summary>
        private IEnumerator<VesselInsightInfoViewModel> _polstarDetailsEnumerator;

        /// <summary>
        /// The show Awt confirmation arrow flag.
        /// </summary>
        private bool _showAwtConfirmationArrowFlag;

        /// <summary>
        /// The show avg speed arrow flag.
        /// </summary>
        private bool _showAvgSpeedArrowFlag;

        /// <summary>
        /// The fuel consumption Details
        /// </summary>
        private List<VoyageFuelConsumptionDetailsViewModel> _fuelConsumptionDetails;

        /// <summary>
        /// The fuel rob list.
        /// </summary>
        private List<VoyageFuelConsumptionDetailsViewModel> _fuelROBList;

        /// <summary>
        /// The fuel consumption list.
        /// </summary>
        private List<VoyageFuelConsumptionDetailsViewModel> _fuelConsumptionList;

        /// <summary>
        /// The vessel sentinel value.
        /// </summary>
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;

        /// <summary>
        /// The voyage dashboard extra details.
        /// </summary>
        private VoyageDashboardDetailResponseViewModel _voyageDashboardExtraDetails;

        /// <summary>
        /// THE vessel header craft details response view model
        /// </summary>
        private VesselHeaderCraftDetailsResponseViewModel _craftDetails;

        /// <summary>
        /// The from port details alert status KPI.
        /// </summary>
        private KPI _fromPortAlertStatusKPI;

        /// <summary>
        /// The to port details alert status KPI.
        /// </summary>
        private KPI _toPortAlertStatusKPI;

        /// <summary>
        /// The from port alert status tooltip.
        /// </summary>
        private string _fromPortAlertStatusTooltip;

        /// <summary>
        /// The to port alert status tooltip.
        /// </summary>
        private string _toPortAlertStatusTooltip;

        /// <summary>
        /// The is from port alert indication
        /// </summary>
        private bool _isFromPortAlertIndication;

        /// <summary>
        /// The is to port alert indication
        /// </summary>
        private bool _isToPortAlertIndication;

        /// <summary>
        /// The vessel master command.
        /// </summary>
        private RelayCommand _vesselMasterCommand;

        /// <summary>
        /// The show agent information command.
        /// </summary>
        private RelayCommand _showAgentInformationCommand;

        /// <summary>
        /// The open from port services command.
        /// </summary>
        private RelayCommand _openFromPortServicesCommand;

        /// <summary>
        /// The open to port services command.
        /// </summary>
        private RelayCommand _openToPortServicesCommand;

        /// <summary>
        /// The view daily speed orders command.
        /// </summary>
        private RelayCommand _viewDailySpeedOrdersCommand;

        /// <summary>
        /// The view voyage speed orders command.
        /// </summary>
        private RelayCommand _viewVoyageSpeedOrdersCommand;

        /// <summary>
        /// The c i i with correction command.
        /// </summary>
        private RelayCommand _CIIWithCorrectionsCommand;

        /// <summary>
        /// The view vOI details command.
        /// </summary>
        private RelayCommand _viewVOIDetailsCommand;

        /// <summary>
        /// The voyage reporting command
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;

        /// <summary>
        /// Action for Selected Changed in Landing Page
        /// </summary>
        public Action<VoyageLandingPageDetailsViewModel, bool> SelectedChanged;

        /// <summary>
        /// Action Command Method which is used for action to be performed on respective VoyageType.
        /// </summary>
        // ReSharper disable once MemberCanBePrivate.Global
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Gets or sets the value for VES_ID.
        /// </summary>
        public string VES_ID
        {
            get
            {
                // With no entity attached this returns null, and the setter below ignores any
                // assignment, so bindings on a detached row read empty and writes are silently
                // dropped.
                return this.Entity?.VES_ID;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The Changing hook runs before the comparison and takes the value by
                    // reference, so a partial implementation can rewrite the incoming value; the
                    // equality test and the stored value both use the rewritten value, not the
                    // caller's.
                    this.OnVES_IDChanging(ref value);
                    // Equals(object, object) boxes both sides. Two nulls count as equal, and a
                    // null never equals an empty string, so setting "" over null (or null over "")
                    // marks the row dirty.
                    if (!Equals(this.Entity.VES_ID, value))
                    {
                        this.Entity.VES_ID = value;
                        // Dirty tracking is only touched when the stored value really changes.
                        // Assigning the same value again leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                        // The Changed hook fires after the entity already holds the new value, so
                        // a partial implementation reading the entity sees the updated field.
                        this.OnVES_IDChanged();
                    }

                    // This is raised even when the value did not change, because the hook may have
                    // rewritten it and the view has to show what was kept. It is skipped entirely
                    // when there is no entity.
                    this.RaisePropertyChanged(() => this.VES_ID);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for POS_ID of Vessel at start of event.
        /// </summary>
        public string POS_ID
        {
            get
            {
                // Same pattern as VES_ID: null when no entity is wrapped.
                return this.Entity?.POS_ID;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may replace the identifier before it is compared or stored.
                    this.OnPOS_IDChanging(ref value);
                    // String comparison here is ordinal and case-sensitive, so a change in case
                    // alone counts as a change and sets the dirty flag.
                    if (!Equals(this.Entity.POS_ID, value))
                    {
                        this.Entity.POS_ID = value;
                        this.AddConditionalIsDirty();
                        this.OnPOS_IDChanged();
                    }

                    // Notifies the view every time a value is assigned to an attached entity,
                    // whether or not the stored identifier changed.
                    this.RaisePropertyChanged(() => this.POS_ID);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for PLA_ID of Vessel at end of event.
        /// </summary>
        public string PLA_ID
        {
            get
            {
                return this.Entity?.PLA_ID;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook runs first and may rewrite the value; everything after it uses the
                    // rewritten value.
                    this.OnPLA_IDChanging(ref value);
                    if (!Equals(this.Entity.PLA_ID, value))
                    {
                        this.Entity.PLA_ID = value;
                        // Only a real change of the end-of-event position reaches dirty tracking.
                        this.AddConditionalIsDirty();
                        this.OnPLA_IDChanged();
                    }

                    this.RaisePropertyChanged(() => this.PLA_ID);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ActivityName.
        /// </summary>
        /// <value>
        /// The name of the activity.
        /// </value>
        public string ActivityName
        {
            get
            {
                return this.Entity?.ActivityName;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The activity name passes through the Changing hook before the comparison, so
                    // normalising it there (for example trimming) can turn an edit into a no-op.
                    this.OnActivityNameChanging(ref value);
                    if (!Equals(this.Entity.ActivityName, value))
                    {
                        this.Entity.ActivityName = value;
                        this.AddConditionalIsDirty();
                        this.OnActivityNameChanged();
                    }

                    // Raised even for a no-op assignment so the view reflects any value the hook
                    // rewrote.
                    this.RaisePropertyChanged(() => this.ActivityName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for PosType.
        /// </summary>
        public string PosType
        {
            get
            {
                return this.Entity?.PosType;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may rewrite the position type before it is compared.
                    this.OnPosTypeChanging(ref value);
                    if (!Equals(this.Entity.PosType, value))
                    {
                        this.Entity.PosType = value;
                        this.AddConditionalIsDirty();
                        this.OnPosTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.PosType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for FromDate.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                // Null both when the entity has no from date and when there is no entity at all;
                // callers cannot tell the two apart from this getter.
                return this.Entity?.FromDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFromDateChanging(ref value);
                    // Nullable DateTime values are compared through their boxed DateTime.Equals,
                    // which compares ticks only. Changing only the Kind (local, UTC, unspecified)
                    // with the same ticks is not treated as a change and does not mark the row
                    // dirty.
                    if (!Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                        // Runs only after a real change, with the entity already holding the new
                        // date.
                        this.OnFromDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ToDate.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return this.Entity?.ToDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnToDateChanging(ref value);
                    // Same tick-only comparison as FromDate: a Kind-only change is ignored.
                    // Nothing here checks that ToDate is on or after FromDate.
                    if (!Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                        this.OnToDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for FromPortName.
        /// </summary>
        public string FromPortName
        {
            get
            {
                return this.Entity?.FromPortName;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may rewrite the port name before the comparison and the store.
                    this.OnFromPortNameChanging(ref value);
                    // Case-sensitive comparison: renaming a port only by case still marks the row
                    // dirty.
                    if (!Equals(this.Entity.FromPortName, value))
                    {
                        this.Entity.FromPortName = value;
                        this.AddConditionalIsDirty();
                        this.OnFromPortNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.FromPortName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for FromCntCode.
        /// </summary>
        public string FromCntCode
        {
            get
            {
                return this.Entity?.FromCntCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The country code is stored exactly as the hook leaves it; no length or
                    // format check is done here.
                    this.OnFromCntCodeChanging(ref value);
                    if (!Equals(this.Entity.FromCntCode, value))
                    {
                        this.Entity.FromCntCode = value;
                        this.AddConditionalIsDirty();
                        this.OnFromCntCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.FromCntCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ToPortName.
        /// </summary>
        public string ToPortName
        {
            get
            {
                return this.Entity?.ToPortName;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may rewrite the destination port name before comparison.
                    this.OnToPortNameChanging(ref value);
                    if (!Equals(this.Entity.ToPortName, value))
                    {
                        this.Entity.ToPortName = value;
                        this.AddConditionalIsDirty();
                        this.OnToPortNameChanged();
                    }

                    this.RaisePropertyChanged(() => this.ToPortName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for ToCntCode.
        /// </summary>
        public string ToCntCode
        {
            get
            {
                return this.Entity?.ToCntCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    // As with FromCntCode, no format rule is enforced here; only the hook can
                    // normalise the code.
                    this.OnToCntCodeChanging(ref value);
                    if (!Equals(this.Entity.ToCntCode, value))
                    {
                        this.Entity.ToCntCode = value;
                        this.AddConditionalIsDirty();
                        this.OnToCntCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.ToCntCode);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the value for TotalDistance.
        /// </summary>
        public decimal TotalDistance
        {
            get
            {
                // Unlike the other numeric members this is not nullable: with no entity attached
                // it reads 0, so a detached row shows a zero distance rather than an empty cell.
                return this.Entity?.TotalDistance ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTotalDistanceChanging(ref value);
                    // Decimal equality ignores scale, so assigning 120.0 over a stored 120.00 is
                    // not a change and does not mark the row dirty.
                    if (!Equals(this.Entity.TotalDistance, value))
                    {
                        // No range check is made, so a negative distance is stored as given.
                        this.Entity.TotalDistance = value;
                        this.AddConditionalIsDirty();
                        this.OnTotalDistanceChanged();
                    }

                    this.RaisePropertyChanged(() => this.TotalDistance);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterCompany.
        /// </summary>
        public string CharterCompany
        {
            get
            {
                return this.Entity?.CharterCompany;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may rewrite the charter company name before it is compared.
                    this.OnCharterCompanyChanging(ref value);
                    if (!Equals(this.Entity.CharterCompany, value))
                    {
                        this.Entity.CharterCompany = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterCompanyChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterCompany);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterVesselCode.
        /// </summary>
        public string CharterVesselCode
        {
            get
            {
                return this.Entity?.CharterVesselCode;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The charter vessel code goes through the hook first, then a case-sensitive
                    // comparison.
                    this.OnCharterVesselCodeChanging(ref value);
                    if (!Equals(this.Entity.CharterVesselCode, value))
                    {
                        this.Entity.CharterVesselCode = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterVesselCodeChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterVesselCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterNumber.
        /// </summary>
        public string CharterNumber
        {
            get
            {
                return this.Entity?.CharterNumber;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The charter number is held as a string, so "007" and "7" are different
                    // values and switching between them marks the row dirty.
                    this.OnCharterNumberChanging(ref value);
                    if (!Equals(this.Entity.CharterNumber, value))
                    {
                        this.Entity.CharterNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterNumberChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterType .
        /// </summary>
        public string CharterType
        {
            get
            {
                return this.Entity?.CharterType;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may rewrite the charter type before comparison.
                    this.OnCharterTypeChanging(ref value);
                    if (!Equals(this.Entity.CharterType, value))
                    {
                        this.Entity.CharterType = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterTypeChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterVoyage.
        /// </summary>
        public int? CharterVoyage
        {
            get
            {
                return this.Entity?.CharterVoyage;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterVoyageChanging(ref value);
                    // For a nullable int, null and 0 are different values, so clearing a voyage
                    // number of 0 to null counts as a change.
                    if (!Equals(this.Entity.CharterVoyage, value))
                    {
                        this.Entity.CharterVoyage = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterVoyageChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterVoyage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterSpeed.
        /// </summary>
        public decimal? CharterSpeed
        {
            get
            {
                return this.Entity?.CharterSpeed;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCharterSpeedChanging(ref value);
                    // Decimal comparison ignores scale: 14.5 and 14.50 compare equal and leave the
                    // dirty state untouched. Null and 0 still differ.
                    if (!Equals(this.Entity.CharterSpeed, value))
                    {
                        // No range check is made on the charter speed; any decimal the hook lets
                        // through is stored.
                        this.Entity.CharterSpeed = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterSpeedChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterSpeed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterSwellLengthDesc.
        /// </summary>
        public string CharterSwellLengthDesc
        {
            get
            {
                return this.Entity?.CharterSwellLengthDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The swell length description and CharterSwellLengthId are set independently;
                    // nothing here keeps the two consistent.
                    this.OnCharterSwellLengthDescChanging(ref value);
                    if (!Equals(this.Entity.CharterSwellLengthDesc, value))
                    {
                        this.Entity.CharterSwellLengthDesc = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterSwellLengthDescChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterSwellLengthDesc);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterWindForceDesc.
        /// </summary>
        public string CharterWindForceDesc
        {
            get
            {
                return this.Entity?.CharterWindForceDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The wind force description and CharterWindForceScale are stored separately,
                    // and changing one does not update the other.
                    this.OnCharterWindForceDescChanging(ref value);
                    if (!Equals(this.Entity.CharterWindForceDesc, value))
                    {
                        this.Entity.CharterWindForceDesc = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterWindForceDescChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterWindForceDesc);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterWindForceScale.
        /// </summary>
        public int? CharterWindForceScale
        {
            get
            {
                return this.Entity?.CharterWindForceScale;
            }
            set
            {
                if (this.Entity != null)
                {
                    // No bounds are enforced on the scale value; only the hook could clamp it.
                    this.OnCharterWindForceScaleChanging(ref value);
                    // Null and 0 are different here, so clearing a scale of 0 marks the row dirty.
                    if (!Equals(this.Entity.CharterWindForceScale, value))
                    {
                        this.Entity.CharterWindForceScale = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterWindForceScaleChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterWindForceScale);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for CharterSwellLengthId.
        /// </summary>
        public string CharterSwellLengthId
        {
            get
            {
                return this.Entity?.CharterSwellLengthId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The swell length identifier is a string, compared case-sensitively after the
                    // hook runs.
                    this.OnCharterSwellLengthIdChanging(ref value);
                    if (!Equals(this.Entity.CharterSwellLengthId, value))
                    {
                        this.Entity.CharterSwellLengthId = value;
                        this.AddConditionalIsDirty();
                        this.OnCharterSwellLengthIdChanged();
                    }

                    this.RaisePropertyChanged(() => this.CharterSwellLengthId);
                }
            }
        }

        /// <summary>
        /// The related date time of the end of sea passage event
        /// </summary>
        /// <value>
        /// The eosp date.
        /// </value>
        public DateTime? EospDate
        {
            get
            {
                return this.Entity?.EospDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnEospDateChanging(ref value);
                    // Tick-only comparison: a Kind-only change to the end of sea passage time is
                    // not a change. No ordering against FaopDate or BerthDate is enforced.
                    if (!Equals(this.Entity.EospDate, value))
                    {
                        this.Entity.EospDate = value;
                        this.AddConditionalIsDirty();
                        this.OnEospDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.EospDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for BerthDate.
        /// </summary>
        public DateTime? BerthDate
        {
            get
            {
                return this.Entity?.BerthDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnBerthDateChanging(ref value);
                    // The berth time is not checked against EospDate or UnBerthDate; any order the
                    // caller sets is stored.
                    if (!Equals(this.Entity.BerthDate, value))
                    {
                        this.Entity.BerthDate = value;
                        this.AddConditionalIsDirty();
                        this.OnBerthDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.BerthDate);
                }
            }
        }

        /// <summary>
        /// The related date time of the unberthing event
        /// </summary>
        /// <value>
        /// The un berth date.
        /// </value>
        public DateTime? UnBerthDate
        {
            get
            {
                return this.Entity?.UnBerthDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnUnBerthDateChanging(ref value);
                    // The unberthing time is stored without checking it is after BerthDate.
                    if (!Equals(this.Entity.UnBerthDate, value))
                    {
                        this.Entity.UnBerthDate = value;
                        this.AddConditionalIsDirty();
                        this.OnUnBerthDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.UnBerthDate);
                }
            }
        }

        /// <summary>
        /// The related date time of the full away on passage event
        /// </summary>
        /// <value>
        /// The faop date.
        /// </value>
        public DateTime? FaopDate
        {
            get
            {
                return this.Entity?.FaopDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFaopDateChanging(ref value);
                    // The full away on passage time is stored without checking it is before
                    // EospDate.
                    if (!Equals(this.Entity.FaopDate, value))
                    {
                        this.Entity.FaopDate = value;
                        this.AddConditionalIsDirty();
                        this.OnFaopDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.FaopDate);
                }
            }
        }

        /// <summary>
        /// The EOSP status
        /// </summary>
        /// <value>
        /// The status of the eosp.
        /// </value>
        public string EospStatus
        {
            get
            {
                return this.Entity?.EospStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The status is free text. Its spelling and case decide equality, so a
                    // case-only change marks the row dirty.
                    this.OnEospStatusChanging(ref value);
                    if (!Equals(this.Entity.EospStatus, value))
                    {
                        this.Entity.EospStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnEospStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.EospStatus);
                }
            }
        }

        /// <summary>
        /// The berth status
        /// </summary>
        /// <value>
        /// The status of the berth.
        /// </value>
        public string BerthStatus
        {
            get
            {
                return this.Entity?.BerthStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    // As with EospStatus, the value is compared case-sensitively after the hook
                    // runs.
                    this.OnBerthStatusChanging(ref value);
                    if (!Equals(this.Entity.BerthStatus, value))
                    {
                        this.Entity.BerthStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnBerthStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.BerthStatus);
                }
            }
        }

        /// <summary>
        /// The un berth status
        /// </summary>
        /// <value>
        /// The status of the un berth.
        /// </value>
        public string UnBerthStatus
        {
            get
            {
                return this.Entity?.UnBerthStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The unberth status is stored as free text; no link to UnBerthDate is
                    // enforced.
                    this.OnUnBerthStatusChanging(ref value);
                    if (!Equals(this.Entity.UnBerthStatus, value))
                    {
                        this.Entity.UnBerthStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnUnBerthStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.UnBerthStatus);
                }
            }
        }

        /// <summary>
        /// The FAOP status
        /// </summary>
        /// <value>
        /// The status of the faop.
        /// </value>
        public string FaopStatus
        {
            get
            {
                return this.Entity?.FaopStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The FAOP status is independent of FaopDate here; setting one does not touch
                    // the other.
                    this.OnFaopStatusChanging(ref value);
                    if (!Equals(this.Entity.FaopStatus, value))
                    {
                        this.Entity.FaopStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnFaopStatusChanged();
                    }

                    this.RaisePropertyChanged(() => this.FaopStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the average speed.
        /// </summary>
        /// <value>
        /// The average speed.
        /// </value>
        public decimal? AvgSpeed
        {
            get
            {
                return this.Entity?.AvgSpeed;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook may rewrite the average speed; the comparison then ignores decimal
                    // scale, so 12.3 over 12.30 is not a change.
                    this.OnAvgSpeedChanging(ref value);
                    if (!Equals(this.Entity.AvgSpeed, value))
                    {
                        this.Entity.AvgSpeed = value;
                        this.AddConditionalIsDirty();
                        this.OnAvgSpeedChanged();
                    }

                    this.RaisePropertyChanged(() => this.AvgSpeed);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the MECount.
        /// </summary>
        public int? MECount
        {
            get
            {
                return this.Entity?.MECount;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnMECountChanging(ref value);
                    // Null and 0 are distinct counts: setting 0 over null marks the row dirty, and
                    // no negative check is made.
                    if (!Equals(this.Entity.MECount, value))
                    {
                        this.Entity.MECount = value;
                        this.AddConditionalIsDirty();
                        this.OnMECountChanged();
                    }

                    this.RaisePropertyChanged(() => this.MECount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the DGCount.
        /// </summary>
        public int? DGCount
        {
            get
            {
                return this.Entity?.DGCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDGCountChanging(ref value);
                    // Same rule as MECount: null and 0 differ, and any integer is accepted.
                    if (!Equals(this.Entity.DGCount, value))
                    {
                        this.Entity.DGCount = value;
                        this.AddConditionalIsDirty();
                        this.OnDGCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.DGCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the TGCount.
        /// </summary>
        public int? TGCount
        {
            get
            {
                return this.Entity?.TGCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnTGCountChanging(ref value);
                    // Same rule as MECount for this count.
                    if (!Equals(this.Entity.TGCount, value))
                    {
                        this.Entity.TGCount = value;
                        this.AddConditionalIsDirty();
                        this.OnTGCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.TGCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the FWGCount.
        /// </summary>
        public int? FWGCount
        {
            get
            {
                return this.Entity?.FWGCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFWGCountChanging(ref value);
                    // Same rule as MECount for this count.
                    if (!Equals(this.Entity.FWGCount, value))
                    {
                        this.Entity.FWGCount = value;
                        this.AddConditionalIsDirty();
                        this.OnFWGCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.FWGCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the SGCount.
        /// </summary>
        public int? SGCount
        {
            get
            {
                return this.Entity?.SGCount;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnSGCountChanging(ref value);
                    // Same rule as MECount for this count.
                    if (!Equals(this.Entity.SGCount, value))
                    {
                        this.Entity.SGCount = value;
                        this.AddConditionalIsDirty();
                        this.OnSGCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.SGCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the DomesticFWRob.
        /// </summary>
        /// <value>
        /// The domestic fw rob.
        /// </value>
        public decimal? DomesticFWRob
        {
            get
            {
                return this.Entity?.DomesticFWRob;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The remaining-on-board amount may be rewritten by the hook. Decimal equality
                    // ignores scale, and no negative check is made.
                    this.OnDomesticFWRobChanging(ref value);
                    if (!Equals(this.Entity.DomesticFWRob, value))
                    {
                        this.Entity.DomesticFWRob = value;
                        this.AddConditionalIsDirty();
                        this.OnDomesticFWRobChanged();
                    }

                    this.RaisePropertyChanged(() => this.DomesticFWRob);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the TechnicalFWRob.
        /// </summary>
        /// <value>
        /// The technical fw rob.
        /// </value>
        public decimal? TechnicalFWRob
        {
            get
            {   
                return this.Entity?.TechnicalFWRob;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Stored separately from DomesticFWRob; no total of the two is kept in this
                    // class.
                    this.OnTechnicalFWRobChanging(ref value);
                    if (!Equals(this.Entity.TechnicalFWRob, value))
                    {
                        this.Entity.TechnicalFWRob = value;
                        this.AddConditionalIsDirty();
                        this.OnTechnicalFWRobChanged();
                    }

                    this.RaisePropertyChanged(() => this.TechnicalFWRob);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value for the SludgeRob.
        /// </summary>
        /// <value>
        /// The sludge rob.
        /// </value>
        public decimal? SludgeRob
        {
            get
            {
                return this.Entity?.SludgeRob;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Same rules as the fresh water amounts: scale-insensitive comparison, null
                    // distinct from 0, no range check.
                    this.OnSludgeRobChanging(ref value);
                    if (!Equals(this.Entity.SludgeRob, value))
                    {
                        this.Entity.SludgeRob = value;
                        this.AddConditionalIsDirty();
                        this.OnSludgeRobChanged();
                    }

                    // Raised even for a no-op assignment, so the sludge cell re-reads the value
                    // any hook rewrote.
                    this.RaisePropertyChanged(() => this.SludgeRob);
                }
            }
        }
    }
}
