/*
 * Presents one voyage row of a landing page by wrapping a VoyageLandingPageDetails entity. Most
 * properties pass straight through to the entity, marking it dirty and raising change
 * notifications. Construction through the entity or context constructors runs OnInitialised, which
 * works out vessel age, the profile icon, ROB lists, the bad-weather list, date headers, the top
 * two fuel consumptions and three LandingPageDetails tiles that share one parameter dictionary.
 * Speed and consumption figures are recomputed on every read from the "NN" entries in SeaPassages,
 * and the colour and alert helpers compare them with charter values and tolerance settings.
 * Commands open dialogs or start background loads that share one cancellation token slot, and
 * Cleanup releases child view models, commands and handlers before the base cleanup runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using PosType = EvraTo.Contracts.Custom.EnvironmentalManagement.PosType;
using VoyageActivityBadWeatherDetail = EvraTo.Framework.Common.Model.Marine.VesselDashboard.VoyageActivityBadWeatherDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  public partial class VoyageLandingPageDetailsViewModel : BaseEntityWrapper<VoyageLandingPageDetails>
  {
    /// <summary>
    /// Public delegate field that owners attach to. Cleanup removes every attached handler one by
    /// one and then nulls the field.
    /// </summary>
    public Action<VoyageLandingPageDetailsViewModel, bool> SelectedChanged;
    /// <summary>
    /// Handler that ActionMethod forwards to. The three landing-page tiles hold ActionMethod as
    /// their command, so clicking a tile reaches this delegate. It is null until an owner sets it,
    /// and Cleanup clears it.
    /// </summary>
    public Action<LandingPageDetails> ActionCommandMethod;
    /// <summary>
    /// Becomes true only after the senior-officer request returns without cancellation. Until then
    /// each use of the vessel-master command starts a new request.
    /// </summary>
    private bool _isVesselMasterDetailsLoaded;
    /// <summary>
    /// Becomes true only after every agent lookup has finished. While false, each use of the agent
    /// command fetches the position list again.
    /// </summary>
    private bool _isAgentsDetailsLoaded;
    /// <summary>
    /// One dictionary handed to all three tiles as their parameters. It is filled once in
    /// OnInitialised from the row's values at that moment.
    /// </summary>
    private Dictionary<string, object> _parameters;
    /// <summary>
    /// Supplies sort indexes that break ROB ties in InitialiseFuelDetailList. While it is null
    /// every fuel gets sort order 0.
    /// </summary>
    private List<SeempAttributeLookup> _robSortingList;
    /// <summary>
    /// Backing field for RouteForecastAlerts. AddRouteForecastAlertsToBadWeather turns each item
    /// into a bad-weather entry.
    /// </summary>
    private List<JourneyRoutesWeather> _routeForecastAlerts;
    private EvraTo.Framework.Common.Model.Marine.VesselConsumption.RouteVesselProperties _routeVesselProperties;
    /// <summary>
    /// Backing fields for the alert flags that SetVesselAlerts sets.
    /// </summary>
    private bool _isSpeedPerformanceRed;
    private bool _isConsumptionPerformanceRed;
    private bool _isReplicationAmber;
    private bool _isReplicationRed;
    private bool _isAisDifference;
    /// <summary>
    /// Backing field for ReplicationInfo, whose overdue day count drives the two replication flags.
    /// </summary>
    private Sdcontracts.DtoClasses.ReplicationSummary _replicationInfo;
    /// <summary>
    /// Backing field for SeaPassages. Every speed and consumption figure in this class is
    /// recomputed from it on each read.
    /// </summary>
    private List<PosseapassageDetails> _seaPassages;
    public bool _arrowFlag;
    private bool _isSelected;
    private List<VoyageActivityBadWeatherDetailViewModel> _badWeatherDetails;
    private double _vesselAge;
    private string _vesselProfileTypeIcon;
    private string _vesselMasterName;
    private string _chiefEnggName;
    private List<RobDetailViewModel> _fuelDetailList;
    private List<RobDetailViewModel> _freshWaterDetailList;
    private List<RobDetailViewModel> _wasteDetailList;
    private List<CompanyEntityDetails> _agents;
    private string _eospDateHeader;
    private string _faopDateHeader;
    private string _berthDateHeader;
    private string _unBerthDateHeader;
    private string _eospSeapassageHeader;
    private decimal? _fuelTypeFirstComsumption;
    private decimal? _chtFuelTypeFirstComsumption;
    private string _fuelTypeFirstLabel;
    private decimal? _fuelTypeSecondComsumption;
    private decimal? _chtFuelTypeSecondComsumption;
    private string _fuelTypeSecondLabel;
    /// <summary>
    /// Backing field for PolstarDetails. Setting the collection does not touch the enumerator
    /// below.
    /// </summary>
    private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<VesselInsightInfoViewModel> _polstarDetails;
    /// <summary>
    /// Enumerator read by GetCurrentItem. While it is null that property returns null. Cleanup sets
    /// it to null.
    /// </summary>
    private IEnumerator<VesselInsightInfoViewModel> _polstarDetailsEnumerator;

    private bool _showAwtConfirmationArrowFlag;

    private bool _showAvgSpeedArrowFlag;
    /// <summary>
    /// Threshold below which speeds and consumptions count as zero. It keeps near-zero decimals
    /// from forming tolerance bands or alerts.
    /// </summary>
    private readonly decimal DecimalTolerance = 0.001M;

    #region Public Properties
    /// <summary>
    /// Entity-backed properties in this class share one pattern. With no entity the getter returns
    /// null, or 0 for the non-nullable ones, and the setter does nothing, not even notify. With an
    /// entity the value is written and the dirty marker added only when object.Equals finds a
    /// difference. The change notification is raised on every assignment, including one that
    /// repeats the current value.
    /// </summary>
    public DateTime? FromDate
    {
      get
      {
        return (Entity == null) ? null : Entity.FromDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.FromDate, value))
          {
            Entity.FromDate = value;
            // Assigning the same value again adds no further dirty marker, because the equality
            // check above skips this block.
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => FromDate);
        }
      }
    }

    public DateTime? ToDate
    {
      get
      {
        return (Entity == null) ? null : Entity.ToDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.ToDate, value))
          {
            Entity.ToDate = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => ToDate);
        }
      }
    }

    /// <summary>
    /// Non-nullable, so a missing entity reads as 0. OnInitialised may overwrite the entity's value
    /// directly for departed rows, bypassing this setter.
    /// </summary>
    public decimal TotalDistance
    {
      get
      {
        return (Entity == null) ? 0 : Entity.TotalDistance;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.TotalDistance, value))
          {
            Entity.TotalDistance = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => TotalDistance);
        }
      }
    }

    public int? CharterVoyage
    {
      get
      {
        return (Entity == null) ? null : Entity.CharterVoyage;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CharterVoyage, value))
          {
            Entity.CharterVoyage = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => CharterVoyage);
        }
      }
    }

    /// <summary>
    /// Charter speed that the speed colour and the speed alert compare against. Null or near zero
    /// turns off both the colour band and the alert.
    /// </summary>
    public decimal? CharterSpeed
    {
      get
      {
        return (Entity == null) ? null : Entity.CharterSpeed;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CharterSpeed, value))
          {
            Entity.CharterSpeed = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => CharterSpeed);
        }
      }
    }

    /// <summary>
    /// The charter fuel rates are combined by CharterConsumption. Each rate is also paired with the
    /// matching actual consumption in GetFuelConsumByFuelType.
    /// </summary>
    public decimal? CharterestFoCons
    {
      get
      {
        return (Entity == null) ? null : Entity.CharterestFoCons;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CharterestFoCons, value))
          {
            Entity.CharterestFoCons = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => CharterestFoCons);
        }
      }
    }

    public decimal? CharterestLsFoCons
    {
      get
      {
        return (Entity == null) ? null : Entity.CharterestLsFoCons;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CharterestLsFoCons, value))
          {
            Entity.CharterestLsFoCons = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => CharterestLsFoCons);
        }
      }
    }

    public decimal? CharterestDoCons
    {
      get
      {
        return (Entity == null) ? null : Entity.CharterestDoCons;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CharterestDoCons, value))
          {
            Entity.CharterestDoCons = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => CharterestDoCons);
        }
      }
    }

    public decimal? CharterestGoCons
    {
      get
      {
        return (Entity == null) ? null : Entity.CharterestGoCons;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CharterestGoCons, value))
          {
            Entity.CharterestGoCons = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => CharterestGoCons);
        }
      }
    }

    public decimal? CharterestLNGCons
    {
      get
      {
        return (Entity == null) ? null : Entity.CharterestLNGCons;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CharterestLNGCons, value))
          {
            Entity.CharterestLNGCons = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => CharterestLNGCons);
        }
      }
    }

    /// <summary>
    /// Limit on wind force for the CP-adjusted speed and consumption. While it is null both of
    /// those figures are null.
    /// </summary>
    public int? CharterWindForceScale
    {
      get
      {
        return (Entity == null) ? null : Entity.CharterWindForceScale;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.CharterWindForceScale, value))
          {
            Entity.CharterWindForceScale = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => CharterWindForceScale);
        }
      }
    }

    /// <summary>
    /// EOSP, FAOP, berth and unberth dates each have a matching status string, and OnInitialised
    /// turns that status into a header label.
    /// </summary>
    public DateTime? EospDate
    {
      get
      {
        return (Entity == null) ? null : Entity.EospDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.EospDate, value))
          {
            Entity.EospDate = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => EospDate);
        }
      }
    }

    public DateTime? BerthDate
    {
      get
      {
        return (Entity == null) ? null : Entity.BerthDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.BerthDate, value))
          {
            Entity.BerthDate = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => BerthDate);
        }
      }
    }

    public DateTime? UnBerthDate
    {
      get
      {
        return (Entity == null) ? null : Entity.UnBerthDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.UnBerthDate, value))
          {
            Entity.UnBerthDate = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => UnBerthDate);
        }
      }
    }

    public DateTime? FaopDate
    {
      get
      {
        return (Entity == null) ? null : Entity.FaopDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.FaopDate, value))
          {
            Entity.FaopDate = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => FaopDate);
        }
      }
    }

    /// <summary>
    /// The actual consumption values below feed the top-two fuel summary. A value counts as used
    /// only when it is neither null nor zero.
    /// </summary>
    public decimal? FOConsumption
    {
      get
      {
        return (Entity == null) ? null : Entity.FOConsumption;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.FOConsumption, value))
          {
            Entity.FOConsumption = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => FOConsumption);
        }
      }
    }

    public decimal? LSFOConsumption
    {
      get
      {
        return (Entity == null) ? null : Entity.LSFOConsumption;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LSFOConsumption, value))
          {
            Entity.LSFOConsumption = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LSFOConsumption);
        }
      }
    }

    public decimal? DOConsumption
    {
      get
      {
        return (Entity == null) ? null : Entity.DOConsumption;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.DOConsumption, value))
          {
            Entity.DOConsumption = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => DOConsumption);
        }
      }
    }

    public decimal? GOConsumption
    {
      get
      {
        return (Entity == null) ? null : Entity.GOConsumption;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.GOConsumption, value))
          {
            Entity.GOConsumption = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => GOConsumption);
        }
      }
    }

    public decimal? LNGConsumption
    {
      get
      {
        return (Entity == null) ? null : Entity.LNGConsumption;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LNGConsumption, value))
          {
            Entity.LNGConsumption = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LNGConsumption);
        }
      }
    }

    public decimal? LNGCargoConsumption
    {
      get
      {
        return (Entity == null) ? null : Entity.LNGCargoConsumption;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LNGCargoConsumption, value))
          {
            Entity.LNGCargoConsumption = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LNGCargoConsumption);
        }
      }
    }

    public decimal? AvgSpeed
    {
      get
      {
        return (Entity == null) ? null : Entity.AvgSpeed;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.AvgSpeed, value))
          {
            Entity.AvgSpeed = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => AvgSpeed);
        }
      }
    }

    /// <summary>
    /// Engine and generator counts pass through unchanged. No logic in this class reads them.
    /// </summary>
    public int? MECount
    {
      get
      {
        return (Entity == null) ? null : Entity.MECount;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.MECount, value))
          {
            Entity.MECount = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => MECount);
        }
      }
    }

    public int? DGCount
    {
      get
      {
        return (Entity == null) ? null : Entity.DGCount;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.DGCount, value))
          {
            Entity.DGCount = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => DGCount);
        }
      }
    }

    public int? TGCount
    {
      get
      {
        return (Entity == null) ? null : Entity.TGCount;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.TGCount, value))
          {
            Entity.TGCount = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => TGCount);
        }
      }
    }

    public int? FWGCount
    {
      get
      {
        return (Entity == null) ? null : Entity.FWGCount;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.FWGCount, value))
          {
            Entity.FWGCount = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => FWGCount);
        }
      }
    }

    public int? SGCount
    {
      get
      {
        return (Entity == null) ? null : Entity.SGCount;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.SGCount, value))
          {
            Entity.SGCount = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => SGCount);
        }
      }
    }

    /// <summary>
    /// ROB values and the capacities further down are copied into the ROB detail lists when the
    /// view model is built. Changing them later does not rebuild those lists unless
    /// InitialiseFuelDetailList runs again, and the fresh-water and waste lists are never rebuilt.
    /// </summary>
    public decimal? FORob
    {
      get
      {
        return (Entity == null) ? null : Entity.FORob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.FORob, value))
          {
            Entity.FORob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => FORob);
        }
      }
    }

    public decimal? LSFORob
    {
      get
      {
        return (Entity == null) ? null : Entity.LSFORob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LSFORob, value))
          {
            Entity.LSFORob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LSFORob);
        }
      }
    }

    public decimal? DORob
    {
      get
      {
        return (Entity == null) ? null : Entity.DORob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.DORob, value))
          {
            Entity.DORob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => DORob);
        }
      }
    }

    public decimal? GORob
    {
      get
      {
        return (Entity == null) ? null : Entity.GORob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.GORob, value))
          {
            Entity.GORob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => GORob);
        }
      }
    }

    public decimal? LNGRob
    {
      get
      {
        return (Entity == null) ? null : Entity.LNGRob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LNGRob, value))
          {
            Entity.LNGRob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LNGRob);
        }
      }
    }

    public decimal? LNGCargoRob
    {
      get
      {
        return (Entity == null) ? null : Entity.LNGCargoRob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LNGCargoRob, value))
          {
            Entity.LNGCargoRob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LNGCargoRob);
        }
      }
    }

    /// <summary>
    /// Copied with its capacity into the "Dom." entry of FreshWaterDetailList during
    /// initialisation.
    /// </summary>
    public decimal? DomesticFWRob
    {
      get
      {
        return (Entity == null) ? null : Entity.DomesticFWRob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.DomesticFWRob, value))
          {
            Entity.DomesticFWRob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => DomesticFWRob);
        }
      }
    }

    public decimal? TechnicalFWRob
    {
      get
      {
        return (Entity == null) ? null : Entity.TechnicalFWRob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.TechnicalFWRob, value))
          {
            Entity.TechnicalFWRob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => TechnicalFWRob);
        }
      }
    }

    /// <summary>
    /// Sludge is the only waste value that goes into WasteDetailList. Bilge, slops and sewage are
    /// only passed through.
    /// </summary>
    public decimal? SludgeRob
    {
      get
      {
        return (Entity == null) ? null : Entity.SludgeRob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.SludgeRob, value))
          {
            Entity.SludgeRob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => SludgeRob);
        }
      }
    }

    public decimal? BilgeRob
    {
      get
      {
        return (Entity == null) ? null : Entity.BilgeRob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.BilgeRob, value))
          {
            Entity.BilgeRob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => BilgeRob);
        }
      }
    }

    public decimal? SlopsRob
    {
      get
      {
        return (Entity == null) ? null : Entity.SlopsRob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.SlopsRob, value))
          {
            Entity.SlopsRob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => SlopsRob);
        }
      }
    }

    public decimal? SewageRob
    {
      get
      {
        return (Entity == null) ? null : Entity.SewageRob;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.SewageRob, value))
          {
            Entity.SewageRob = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => SewageRob);
        }
      }
    }

    /// <summary>
    /// Float rather than decimal, unlike the other distances, so it is not mixed into decimal
    /// arithmetic here.
    /// </summary>
    public float? RemainingDistance
    {
      get
      {
        return (Entity == null) ? null : Entity.RemainingDistance;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.RemainingDistance, value))
          {
            Entity.RemainingDistance = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => RemainingDistance);
        }
      }
    }

    public decimal DistanceTravelled
    {
      get
      {
        // A stored null reads as 0. Assigning 0 while the entity holds null still counts as a
        // change, because object.Equals finds a boxed null and a boxed 0 different, so the entity
        // ends up holding 0 and is marked dirty.
        return (Entity == null) ? 0 : Entity.DistanceTravelled ?? 0;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.DistanceTravelled, value))
          {
            Entity.DistanceTravelled = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => DistanceTravelled);
        }
      }
    }

    /// <summary>
    /// Capacities are paired with their ROB values in the detail lists built during initialisation.
    /// </summary>
    public decimal? FoCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.FoCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.FoCapacity, value))
          {
            Entity.FoCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => FoCapacity);
        }
      }
    }

    public decimal? LSFOCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.LSFOCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LSFOCapacity, value))
          {
            Entity.LSFOCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LSFOCapacity);
        }
      }
    }

    public decimal? DOCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.DOCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.DOCapacity, value))
          {
            Entity.DOCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => DOCapacity);
        }
      }
    }

    public decimal? GOCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.GOCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.GOCapacity, value))
          {
            Entity.GOCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => GOCapacity);
        }
      }
    }

    public decimal? LNGCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.LNGCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LNGCapacity, value))
          {
            Entity.LNGCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LNGCapacity);
        }
      }
    }

    public decimal? LNGCargoCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.LNGCargoCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LNGCargoCapacity, value))
          {
            Entity.LNGCargoCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LNGCargoCapacity);
        }
      }
    }

    public decimal? FWDomesticCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.FWDomesticCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.FWDomesticCapacity, value))
          {
            Entity.FWDomesticCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => FWDomesticCapacity);
        }
      }
    }

    public decimal? FWTechnicalCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.FWTechnicalCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.FWTechnicalCapacity, value))
          {
            Entity.FWTechnicalCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => FWTechnicalCapacity);
        }
      }
    }

    public decimal? BilgeCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.BilgeCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.BilgeCapacity, value))
          {
            Entity.BilgeCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => BilgeCapacity);
        }
      }
    }

    public decimal? SludgeCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.SludgeCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.SludgeCapacity, value))
          {
            Entity.SludgeCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => SludgeCapacity);
        }
      }
    }

    public decimal? SlopCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.SlopCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.SlopCapacity, value))
          {
            Entity.SlopCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => SlopCapacity);
        }
      }
    }

    public decimal? SewageCapacity
    {
      get
      {
        return (Entity == null) ? null : Entity.SewageCapacity;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.SewageCapacity, value))
          {
            Entity.SewageCapacity = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => SewageCapacity);
        }
      }
    }

    /// <summary>
    /// Read once in OnInitialised to work out VesselAge.
    /// </summary>
    public DateTime? VesselBuiltDate
    {
      get
      {
        return (Entity == null) ? null : Entity.VesselBuiltDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.VesselBuiltDate, value))
          {
            Entity.VesselBuiltDate = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => VesselBuiltDate);
        }
      }
    }

    /// <summary>
    /// Copied into the shared tile parameters under "LastestEventDate", spelled as the property is.
    /// </summary>
    public DateTime? LastestEventDate
    {
      get
      {
        return (Entity == null) ? null : Entity.LastestEventDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LastestEventDate, value))
          {
            Entity.LastestEventDate = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LastestEventDate);
        }
      }
    }

    public bool? IsAgentAvailable
    {
      get
      {
        return (Entity == null) ? null : Entity.IsAgentAvailable;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.IsAgentAvailable, value))
          {
            Entity.IsAgentAvailable = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => IsAgentAvailable);
        }
      }
    }

    /// <summary>
    /// The degree, minute and direction parts are joined by LastEventPosition. There is no numeric
    /// position value.
    /// </summary>
    public int? LantitudeDegree
    {
      get
      {
        return (Entity == null) ? null : Entity.LantitudeDegree;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LantitudeDegree, value))
          {
            Entity.LantitudeDegree = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LantitudeDegree);
        }
      }
    }

    public int? LantitudeMinute
    {
      get
      {
        return (Entity == null) ? null : Entity.LantitudeMinute;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LantitudeMinute, value))
          {
            Entity.LantitudeMinute = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LantitudeMinute);
        }
      }
    }

    public int? LongitudeDegree
    {
      get
      {
        return (Entity == null) ? null : Entity.LongitudeDegree;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LongitudeDegree, value))
          {
            Entity.LongitudeDegree = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LongitudeDegree);
        }
      }
    }

    public int? LongitudeMinute
    {
      get
      {
        return (Entity == null) ? null : Entity.LongitudeMinute;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LongitudeMinute, value))
          {
            Entity.LongitudeMinute = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LongitudeMinute);
        }
      }
    }

    /// <summary>
    /// For a row that has not departed, a true value adds a placeholder delay entry to
    /// BadWeatherDetails during initialisation.
    /// </summary>
    public bool? IsDelay
    {
      get
      {
        return (Entity == null) ? null : Entity.IsDelay;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.IsDelay, value))
          {
            Entity.IsDelay = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => IsDelay);
        }
      }
    }

    public DateTime? NextPortDate
    {
      get
      {
        return (Entity == null) ? null : Entity.NextPortDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.NextPortDate, value))
          {
            Entity.NextPortDate = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => NextPortDate);
        }
      }
    }

    public decimal? DivisionFactor
    {
      get
      {
        return (Entity == null) ? null : Entity.DivisionFactor;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.DivisionFactor, value))
          {
            Entity.DivisionFactor = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => DivisionFactor);
        }
      }
    }

    /// <summary>
    /// For a row that has not departed, a true value adds a placeholder port bad-weather entry
    /// during initialisation.
    /// </summary>
    public bool? IsPortBadWeather
    {
      get
      {
        return (Entity == null) ? null : Entity.IsPortBadWeather;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.IsPortBadWeather, value))
          {
            Entity.IsPortBadWeather = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => IsPortBadWeather);
        }
      }
    }

    /// <summary>
    /// Sent as "HasAlertTab" when the from-port services dialog opens.
    /// </summary>
    public bool? HasFromPortAlert
    {
      get
      {
        return (Entity == null) ? null : Entity.HasFromPortAlert;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.HasFromPortAlert, value))
          {
            Entity.HasFromPortAlert = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => HasFromPortAlert);
        }
      }
    }

    /// <summary>
    /// Sent as "HasAlertTab" for the to-port services dialog. It also makes IsToPortAlertVisible
    /// true.
    /// </summary>
    public bool? HasToPortAlert
    {
      get
      {
        return (Entity == null) ? null : Entity.HasToPortAlert;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.HasToPortAlert, value))
          {
            Entity.HasToPortAlert = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => HasToPortAlert);
        }
      }
    }

    /// <summary>
    /// Affects only IsToPortAlertVisible. It is not part of the to-port dialog parameters.
    /// </summary>
    public bool? HasNextPortAlert
    {
      get
      {
        return (Entity == null) ? null : Entity.HasNextPortAlert;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.HasNextPortAlert, value))
          {
            Entity.HasNextPortAlert = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => HasNextPortAlert);
        }
      }
    }

    public decimal GrossTonnage
    {
      get
      {
        // A stored null reads as 0. As with DistanceTravelled, assigning 0 over a stored null
        // counts as a change.
        return (Entity == null) ? 0 : Entity.GrossTonnage ?? 0;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.GrossTonnage, value))
          {
            Entity.GrossTonnage = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => GrossTonnage);
        }
      }
    }

    public DateTime? LastVerifiedEventDate
    {
      get
      {
        return (Entity == null) ? null : Entity.LastVerifiedEventDate;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.LastVerifiedEventDate, value))
          {
            Entity.LastVerifiedEventDate = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => LastVerifiedEventDate);
        }
      }
    }

    public DateTime? VerifiedOn
    {
      get
      {
        return (Entity == null) ? null : Entity.VerifiedOn;
      }
      set
      {
        if (Entity != null)
        {
          if (!object.Equals(Entity.VerifiedOn, value))
          {
            Entity.VerifiedOn = value;
            AddConditionalIsDirty();
          }

          RaisePropertyChanged(() => VerifiedOn);
        }
      }
    }
    #endregion

    /// <summary>
    /// Read from the application settings when the instance is created, before any constructor body
    /// runs, so the parameterless constructor gets it too. A missing key gives null.
    /// SetVesselAlerts compares it exactly with "CPADJ" and "24HR", so any other text, including a
    /// different case, selects the overall average.
    /// </summary>
    private readonly string SpeedUnderperformance = ConfigurationManager.AppSettings["SpeedUnderperformance"];
    /// <summary>
    /// Chooses the consumption figure for SetVesselAlerts, following the same rules as the speed
    /// setting above.
    /// </summary>
    private readonly string ConsumptionUnderperformance = ConfigurationManager.AppSettings["ConsumptionUnderperformance"];

    #region Constructor
    /// <summary>
    /// Both of these constructors run OnInitialised. The parameterless one skips it, so its lists
    /// and headers stay unset.
    /// </summary>
    public VoyageLandingPageDetailsViewModel(VoyageLandingPageDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
    {
      OnInitialised();
    }

    /// <summary>
    /// Builds a new empty entity, so the vessel id is blank and the shared tile parameter
    /// dictionary stays empty.
    /// </summary>
    public VoyageLandingPageDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VoyageLandingPageDetails(), context, true, isStartMarkingDirty, true)
    {
      OnInitialised();
    }

    /// <summary>
    /// Chains to the first constructor with isStartMarkingDirty set to true, so OnInitialised runs
    /// here as well.
    /// </summary>
    public VoyageLandingPageDetailsViewModel(VoyageLandingPageDetails entity, INavigationContext context) : this(entity, context, true)
    {
    }

    public VoyageLandingPageDetailsViewModel()
    {
    }

    /// <summary>
    /// Runs once per instance, and the order matters. The lists and headers read the entity's
    /// values first. The top-two fuel summary comes next, then the shared parameters, and the tiles
    /// last because they need the filled dictionary. Running it twice would throw when the
    /// dictionary keys are added again.
    /// </summary>
    private void OnInitialised()
    {
      // The age is computed once at construction, so a later change to VesselBuiltDate does not
      // update it.
      VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
      // With no profile type, the tanker description is used. Otherwise the stored key value is
      // mapped to the enum member's name and parsed, and Enum.Parse throws if the value has no
      // match.
      VesselProfileTypeIcon = string.IsNullOrWhiteSpace(this.VesselProfileType) ? EnumsHelper.GetDescription(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselProfileType.Tanker) : EnumsHelper.GetDescription((EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselProfileType)Enum.Parse(typeof(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselProfileType), EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselProfileType), this.VesselProfileType)));

      // Runs with whatever sorting list exists at this moment. If none has been set, ROB ties fall
      // back to sort order 0 for every fuel.
      InitialiseFuelDetailList();

      // Two fixed rows, domestic and technical, each built from the ROB value and capacity read at
      // this moment.
      FreshWaterDetailList = new List<RobDetailViewModel>
        {
          new RobDetailViewModel("Dom.", DomesticFWRob, FWDomesticCapacity),
          new RobDetailViewModel("Tech.", TechnicalFWRob, FWTechnicalCapacity)
        };

      // Holds one sludge row. The other waste ROB values are not shown in this list.
      WasteDetailList = new List<RobDetailViewModel>
        {
          new RobDetailViewModel("Sludge", SludgeRob, SludgeCapacity)
        };

      // A row counts as departed when it has a position id and its place id is "SP". Rows with a
      // position id but another place id take the not-departed branch. Rows with no position id
      // take neither branch, so BadWeatherDetails stays as it was.
      bool isDepartedPort = !string.IsNullOrWhiteSpace(POS_ID) && PLA_ID == "SP";
      if (isDepartedPort)
      {
        //Passage
        BadWeatherDetails = Entity != null && Entity.WeatherDetail != null && Entity.WeatherDetail.Any() ? Entity.WeatherDetail.Where(obj => obj.IsBreakInPassage || obj.BadWeatherAlert).Select(obj => new VoyageActivityBadWeatherDetailViewModel(obj, this.NavigationContext)).ToList() : new List<VoyageActivityBadWeatherDetailViewModel>();

        // Example: with EOSP actual, 250 nm travelled and a stored total of 400 nm, the total
        // becomes 250. With any other status the total is written back unchanged as 400.
        if (Entity != null)
        {
          // Once EOSP is actual, the total distance is overwritten with the distance travelled.
          // The entity itself is written directly, bypassing the property setter, so no dirty flag
          // or change notification is raised.
          Entity.TotalDistance = (this.EospStatus == EnumsHelper.GetKeyValue(PositionListDateStatus.Actual)) ? this.DistanceTravelled : Convert.ToDecimal(Entity.TotalDistance);
        }
      }
      else if (!string.IsNullOrWhiteSpace(POS_ID))
      {
        //Not Departed
        List<VoyageActivityBadWeatherDetailViewModel> badweatherdetail = new List<VoyageActivityBadWeatherDetailViewModel>();

        // In port, delay and port bad weather are turned into placeholder entries with zero
        // passage distance, so that the same bad-weather list can show them.
        if (IsDelay == true)
        {
          // This block runs only when IsDelay is true, so IsBreakInPassage is always true here.
          badweatherdetail.Add(new VoyageActivityBadWeatherDetailViewModel(new VoyageActivityBadWeatherDetail
          {
            DistanceOnPassage = 0,
            DistanceLog = 0,
            IsBreakInPassage = IsDelay.GetValueOrDefault()
          }, NavigationContext, false)
          {
            // The ids tie the placeholder to this row's vessel, position and place.
            VesId = VES_ID,
            PosId = POS_ID,
            PlaId = PLA_ID
          });
        }

        if (IsPortBadWeather == true)
        {
          // When a delay entry was also added, this entry gets a log distance of 5 instead of 0,
          // so the list holds the delay entry at 0 followed by the weather entry at 5.
          badweatherdetail.Add(
            new VoyageActivityBadWeatherDetailViewModel(
              new VoyageActivityBadWeatherDetail
              {
                DistanceOnPassage = 0M,
                DistanceLog = IsDelay == true ? 5 : 0,
                BadWeatherAlert = IsPortBadWeather.GetValueOrDefault()
              },
              NavigationContext, false)
            {
              VesId = VES_ID,
              PosId = POS_ID,
              PlaId = PLA_ID
            });
        }

        // Assigned even when neither flag is set, so a row with a position id that has not
        // departed always ends up with a list, possibly empty.
        BadWeatherDetails = badweatherdetail;
      }

      // The EOSP status is parsed once and kept, because it is needed both for its header and for
      // the sea-passage header below.
      PositionListDateStatus? EospDateType = GetPositionListDateStatus(EospStatus);
      // The EOSP header uses the departure event type. With no status it falls back to "ETA".
      EospDateHeader = GetDateHeader(EospDateType, PortEventType.ActualDepartureTime);
      // The FAOP header uses the arrival event type. Example: a blank FaopStatus parses to null
      // and the header becomes "ETS".
      FaopDateHeader = GetDateHeader(GetPositionListDateStatus(FaopStatus), PortEventType.ActualArrivalTime);
      BerthDateHeader = GetDateHeader(GetPositionListDateStatus(BerthStatus), PortEventType.BerthTime);
      UnBerthDateHeader = GetDateHeader(GetPositionListDateStatus(UnBerthStatus), PortEventType.UnBerthTime);
      // The sea-passage header is set only for departed rows: the departure label when EOSP is
      // actual, and "ETA" when it is estimated or has no status. Rows that are not departed leave
      // it unset.
      if (isDepartedPort && EospDateType.HasValue && EospDateType.Value == PositionListDateStatus.Actual)
      {
        // This uses the enum member's name through ToString, not a header string from
        // GetDateHeader.
        EospSeapassageHeader = PortEventType.ActualDepartureTime.ToString();
      }
      else if (isDepartedPort && (!EospDateType.HasValue || EospDateType.Value == PositionListDateStatus.Estimated))
      {
        EospSeapassageHeader = "ETA";
      }

      // Runs after the entity values are in place, because it reads the consumption and charter
      // rates directly.
      SetTopTwoFuelCounsumtionDetail();

      // The three landing-page entries below share this one dictionary instance, so a change made
      // through any of them is seen by all three.
      if (this._parameters == null)
        _parameters = new Dictionary<string, object>();

      // Entity is dereferenced here without a null check. The parameterless constructor never
      // calls OnInitialised, and the other constructors pass an entity. Without a vessel id the
      // dictionary stays empty.
      if (!string.IsNullOrWhiteSpace(Entity.VES_ID))
      {
        // Add throws on a duplicate key, so this block depends on OnInitialised running only once
        // per instance.
        _parameters.Add("VesselId", Entity.VES_ID);
        // These values are copied now. Later changes to CharterId, FromDate or the other
        // properties do not reach the dictionary. Null values are stored as they are.
        _parameters.Add("CharterId", CharterId);
        // Inside this class the simple name PosType finds this string property before the PosType
        // type alias, so the row's position type string is stored.
        _parameters.Add("PosType", PosType);
        _parameters.Add("FromDate", FromDate);
        _parameters.Add("LastestEventDate", LastestEventDate);
        _parameters.Add("VesselImoNumber", VesselImoNumber);
      }

      // A null count shows as 0. Clicking the tile calls ActionMethod with this tile, which
      // forwards to ActionCommandMethod if one is attached.
      AwtOfficeConfirmation = new LandingPageDetails() { ValueData = AwtOfficeConfirmationCount ?? 0, CommandData = ActionMethod, ParametersData = _parameters, Type = VoyageRepotingOverviewFlag.Office };
      AwtVesselConfirmation = new LandingPageDetails() { ValueData = AwtVesselConfirmationCount ?? 0, CommandData = ActionMethod, ParametersData = _parameters, Type = VoyageRepotingOverviewFlag.Vessel };

      AvgSpeedCount = new LandingPageDetails()
      {
        DecimalValue = Convert.ToDouble(AvgSpeed),
        CommandData = ActionMethod,
        ParametersData = _parameters,
        Type = VoyageRepotingOverviewFlag.Speed
      };
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Returns a hex colour string. Both bands are open intervals around the charter speed in
    /// percent. Example: charter 12 kn with green limits of 5 % gives 11.4 to 12.6 and amber limits
    /// of 10 % give 10.8 to 13.2. So 12.5 is green, 11 is amber and 10 is red, and a speed exactly
    /// on a limit drops to the next band.
    /// </summary>
    private string GetSpeedToleranceColour(decimal? speed)
    {
      // Blue means "no judgement": the speed or the charter speed is null or effectively zero, so
      // no percentage band can be formed.
      if (speed == null || speed < DecimalTolerance || CharterSpeed == null || CharterSpeed < DecimalTolerance)
        return "#0000FF";

      // Tolerances are whole percentages read from VesselPerformanceTolerances by key.
      int speedToleranceOverCpGreen = 0;
      int speedToleranceUnderCpGreen = 0;
      int speedToleranceOverCpAmber = 0;
      int speedToleranceUnderCpAmber = 0;
      // Any tolerance key that is missing stays 0. With both of a band's limits at 0, its open
      // interval around the charter speed is empty, so that colour can never be returned.
      if (VesselPerformanceTolerances != null && VesselPerformanceTolerances.Any())
      {
        // With duplicate keys, the first matching entry wins.
        speedToleranceOverCpGreen = VesselPerformanceTolerances.Any(x => x.Key == "SpeedToleranceOverCPGreen") ? VesselPerformanceTolerances.First(x => x.Key == "SpeedToleranceOverCPGreen").Value : 0;
        speedToleranceUnderCpGreen = VesselPerformanceTolerances.Any(x => x.Key == "SpeedToleranceUnderCPGreen") ? VesselPerformanceTolerances.First(x => x.Key == "SpeedToleranceUnderCPGreen").Value : 0;
        speedToleranceOverCpAmber = VesselPerformanceTolerances.Any(x => x.Key == "SpeedToleranceOverCPAmber") ? VesselPerformanceTolerances.First(x => x.Key == "SpeedToleranceOverCPAmber").Value : 0;
        speedToleranceUnderCpAmber = VesselPerformanceTolerances.Any(x => x.Key == "SpeedToleranceUnderCPAmber") ? VesselPerformanceTolerances.First(x => x.Key == "SpeedToleranceUnderCPAmber").Value : 0;
      }

      //Green
      if (speed.Value < (CharterSpeed + ((CharterSpeed.Value * speedToleranceOverCpGreen) / 100))
        && speed.Value > (CharterSpeed - ((CharterSpeed.Value * speedToleranceUnderCpGreen) / 100)))
      {
        // Green is checked first, so when the amber band is narrower than the green one the amber
        // colour cannot appear inside the green range.
        return "#006400";
      }
      //Amber
      else if (speed.Value < (CharterSpeed + ((CharterSpeed.Value * speedToleranceOverCpAmber) / 100))
        && speed.Value > (CharterSpeed - ((CharterSpeed.Value * speedToleranceUnderCpAmber) / 100)))
      {
        return "#EA5F02";
      }

      //Red
      return "#FF0000";
    }

    /// <summary>
    /// Every "NN" passage counts once whatever its length. Example: speeds 10, 12 and 14 give 12.
    /// CPAdjustedAverageSpeed instead weights by steaming time.
    /// </summary>
    public decimal? AverageSpeed
    {
      get
      {
        // Only "NN" sea passages count toward speed and consumption figures. With none present the
        // result is null rather than an exception from Average.
        return SeaPassages == null || !SeaPassages.Any(x => x.PlaId == "NN") ? default(decimal?) : SeaPassages.Where(x => x.PlaId == "NN").Select(x => x.SpaSpeed).Average();
      }
    }

    public decimal? Last24HourAverageSpeed
    {
      get
      {
        // The most recent "NN" passage by date stands for the last 24 hours. Ties keep whichever
        // one comes first after ordering.
        return SeaPassages == null || !SeaPassages.Any(x => x.PlaId == "NN") ? default(decimal?) : SeaPassages.Where(x => x.PlaId == "NN").OrderByDescending(o => o.SpaDate).First().SpaSpeed;
      }
    }

    /// <summary>
    /// A numeric text such as "5" gives 5. An empty or non-numeric text gives null, and a null
    /// compared with &lt;= is false, which is why non-numeric wind forces fail the charter filter.
    /// </summary>
    private static int? ParseWindForce(string windForce)
    {
      int force;
      return int.TryParse(windForce, out force) ? force : null;
    }

    /// <summary>
    /// Example with a charter scale of 4: wind "3" and a blank wind are kept, "5" is dropped, and a
    /// non-numeric value is dropped because it parses to null.
    /// </summary>
    public decimal? CPAdjustedAverageSpeed
    {
      get
      {
        // The charter wind-force rule keeps only noon passages whose wind force is blank or at
        // most the charter scale. A blank wind force counts as within the charter. A non-numeric
        // wind force counts as above it.
        if (!CharterWindForceScale.HasValue || SeaPassages == null || !SeaPassages.Any(x => x.PlaId == "NN" && (string.IsNullOrWhiteSpace(x.SpaWindForce) || (ParseWindForce(x.SpaWindForce) <= CharterWindForceScale.Value))))
          return default(decimal?);
        else
        {
          // This filter repeats the wind-force condition from the guard above and also drops
          // passages without distance or steaming time. Those extra conditions can empty the set
          // even after the guard passed, so the empty case is checked again.
          var passages = SeaPassages.Where(x => x.PlaId == "NN" && (string.IsNullOrWhiteSpace(x.SpaWindForce) || ParseWindForce(x.SpaWindForce) <= CharterWindForceScale.Value) && x.SpaDisToGr > 0 && x.SpaSteamD > 0);
          // The result is total distance over total steaming time, not an average of per-day
          // speeds, so longer days weigh more. Example: 300 nm over 24 h plus 100 nm over 12 h
          // gives 400 / 36 ≈ 11.1 knots rather than 10.4. Passages with zero distance or steaming
          // time are left out, so the divisor is never zero.
          return (passages == null || !passages.Any()) ? default(decimal?) : (decimal?)(passages.Sum(x => x.SpaDisToGr) / passages.Sum(x => x.SpaSteamD));
        }
      }
    }
    public decimal? CharterConsumption
    {
      get
      {
        // A null charter rate counts as 0 in the list, so it never becomes the maximum unless
        // every rate is 0.
        var consumptionList = new List<decimal>();

        consumptionList.Add(CharterestDoCons ?? 0);
        consumptionList.Add(CharterestFoCons ?? 0);
        consumptionList.Add(CharterestGoCons ?? 0);
        consumptionList.Add(CharterestLNGCons ?? 0);
        consumptionList.Add(CharterestLsFoCons ?? 0);

        // The largest charter rate is the base figure that the smaller rates are judged against.
        decimal cpConsumption = consumptionList.Max();

        // Any non-zero charter rate below a tenth of the largest rate is added on top of the
        // largest, and larger ones are dropped. Example: DO 2, FO 30, GO 5, LNG 0, LSFO 25 gives a
        // max of 30 plus 2 (the only value under 3), so 32; LSFO 25 and GO 5 are not added. Zeros
        // add nothing either way.
        cpConsumption += consumptionList.Where(x => x < cpConsumption / 10).Sum();

        // If every charter rate is null or zero, the total stays under the tolerance and the
        // result is null rather than zero. Callers then treat consumption as unknown, and the
        // colour helper shows blue.
        if (cpConsumption < DecimalTolerance)
          return null;

        return cpConsumption;
      }
    }
    /// <summary>
    /// Each "NN" passage becomes a daily consumption through CalculateConsumption, and those daily
    /// figures are averaged.
    /// </summary>
    public decimal? AverageConsumption
    {
      get
      {
        if (this.SeaPassages == null || !this.SeaPassages.Any(x => x.PlaId == "NN"))
          return default(decimal?);
        // Every "NN" passage is included, with no wind-force or distance filter.
        var seaPassages = this.SeaPassages.Where(x => x.PlaId == "NN").ToList();
        return CalculateConsumption(seaPassages);
      }
    }

    /// <summary>
    /// Returns the daily consumption of the latest "NN" passage by SpaDate, or null when there are
    /// none.
    /// </summary>
    public decimal? Last24HourConsumption
    {
      get
      {
        if (this.SeaPassages == null || !this.SeaPassages.Any(x => x.PlaId == "NN"))
          return default(decimal?);
        var seaPassanges = new List<PosseapassageDetails>();
        // The single latest "NN" passage is wrapped in a list so that it goes through the same
        // per-day scaling as the full average.
        var seaPassage = this.SeaPassages.Where(x => x.PlaId == "NN").OrderByDescending(o => o.SpaDate).First();
        seaPassanges.Add(seaPassage);
        return CalculateConsumption(seaPassanges);
      }
    }

    /// <summary>
    /// Unlike CPAdjustedAverageSpeed, passages with zero distance or steaming time are not removed
    /// here. Zero steaming time leads to a non-finite daily figure, which CalculateConsumption then
    /// leaves out.
    /// </summary>
    public decimal? CPAdjustedConsumption
    {
      get
      {
        // The charter wind-force filter here matches the one in CPAdjustedAverageSpeed. If the two
        // drift apart, speed and consumption would be judged over different days.
        if (!CharterWindForceScale.HasValue || SeaPassages == null || !SeaPassages.Any(x => x.PlaId == "NN" && (string.IsNullOrWhiteSpace(x.SpaWindForce) || ParseWindForce(x.SpaWindForce) <= CharterWindForceScale.Value)))
          return default(decimal?);
        else
        {
          // Example: with a scale of 4, a passage with wind "6" is left out and one with a blank
          // wind is kept.
          var seaPassages = this.SeaPassages.Where(x => x.PlaId == "NN" && (string.IsNullOrWhiteSpace(x.SpaWindForce) || ParseWindForce(x.SpaWindForce) <= CharterWindForceScale.Value)).ToList();
          return CalculateConsumption(seaPassages);
        }
      }
    }

    /// <summary>
    /// Each passage's fuel total is scaled to a 24-hour day using its steaming time, and the daily
    /// figures are averaged. Example: 12 t burnt over 18 hours gives 12 * 24 / 18 = 16 t per day.
    /// </summary>
    private decimal? CalculateConsumption(List<PosseapassageDetails> seaPassages)
    {
      // Daily figures are computed in float, so decimal inputs lose precision before the final
      // average is widened back.
      var consumptionList = new List<float>();
      foreach (var seaPassage in seaPassages)
      {
        // Any null fuel reading counts as 0. A missing steaming time is taken as 24 hours, so that
        // passage's total counts as one day. Example: 20 t with no steaming time gives 20. A
        // steaming time of 0 gives infinity, or NaN when the fuel total is also 0.
        float mefuelConsumed = ((seaPassage.SpaFoMe.HasValue ? seaPassage.SpaFoMe.Value : 0) + (seaPassage.SpaFoDiesAlt.HasValue ? seaPassage.SpaFoDiesAlt.Value : 0) +
                               (seaPassage.SpaLsfoMe.HasValue ? seaPassage.SpaLsfoMe.Value : 0) + (seaPassage.SpaLsfoDiesAlt.HasValue ? seaPassage.SpaLsfoDiesAlt.Value : 0) +
                               (seaPassage.SpaDo.HasValue ? seaPassage.SpaDo.Value : 0) + (seaPassage.SpaDoDiesAlt.HasValue ? seaPassage.SpaDoDiesAlt.Value : 0) +
                               (seaPassage.SpaGoMe.HasValue ? seaPassage.SpaGoMe.Value : 0) + (seaPassage.SpaGoDiesAlt.HasValue ? seaPassage.SpaGoDiesAlt.Value : 0) +
                               (float)(seaPassage.SpaLngMainEng ?? 0) + (float)(seaPassage.SpaLngDiesAlt ?? 0) + (float)(seaPassage.LngCargoMain ?? 0) + (float)(seaPassage.LngCargoDies ?? 0))
                               * 24 / (seaPassage.SpaSteamD.HasValue ? seaPassage.SpaSteamD.Value : 24);

        // Every passage is added, even one with a non-finite figure. The finite filter below
        // removes those.
        consumptionList.Add(mefuelConsumed);
      }

      // Only finite daily figures are averaged. If none are finite, or the list is empty, the
      // result is null instead of an exception from Average. The float average is widened to
      // decimal here.
      return !consumptionList.Any(x => !float.IsNaN(x) && !float.IsInfinity(x)) ? default(decimal?) : (decimal?)consumptionList.Where(x => !float.IsNaN(x) && !float.IsInfinity(x)).Average(x => x);
    }

    /// <summary>
    /// Returns a hex colour string. Example: charter consumption 32 t with green limits of 5 %
    /// gives the open band 30.4 to 33.6, so 33 is green and 34 falls through to the amber check.
    /// CharterConsumption is recomputed on every read in the comparisons below.
    /// </summary>
    private string GetConsumptionToleranceColour(decimal? consumption)
    {
      // Divisor that turns the whole-percentage tolerances into fractions.
      decimal currentPerformanceConversionValue = 100;
      // This follows the same blue/green/amber/red scheme as the speed colour, but uses the
      // combined charter consumption from CharterConsumption instead of a single rate.
      if (consumption == null || consumption < DecimalTolerance || CharterConsumption == null || CharterConsumption < DecimalTolerance)
        return "#0000FF";

      int consumptionToleranceOverCpGreen = 0;
      int consumptionToleranceUnderCpGreen = 0;
      int consumptionToleranceOverCpAmber = 0;
      int consumptionToleranceUnderCpAmber = 0;
      // These are the consumption keys, read from the same tolerance list that holds the speed
      // keys.
      if (VesselPerformanceTolerances != null && VesselPerformanceTolerances.Any())
      {
        consumptionToleranceOverCpGreen = VesselPerformanceTolerances.Any(x => x.Key == "ConsumptionToleranceOverCPGreen") ? VesselPerformanceTolerances.First(x => x.Key == "ConsumptionToleranceOverCPGreen").Value : 0;
        consumptionToleranceUnderCpGreen = VesselPerformanceTolerances.Any(x => x.Key == "ConsumptionToleranceUnderCPGreen") ? VesselPerformanceTolerances.First(x => x.Key == "ConsumptionToleranceUnderCPGreen").Value : 0;
        consumptionToleranceOverCpAmber = VesselPerformanceTolerances.Any(x => x.Key == "ConsumptionToleranceOverCPAmber") ? VesselPerformanceTolerances.First(x => x.Key == "ConsumptionToleranceOverCPAmber").Value : 0;
        consumptionToleranceUnderCpAmber = VesselPerformanceTolerances.Any(x => x.Key == "ConsumptionToleranceUnderCPAmber") ? VesselPerformanceTolerances.First(x => x.Key == "ConsumptionToleranceUnderCPAmber").Value : 0;
      }

      //Green
      if (consumption.Value < (CharterConsumption + ((CharterConsumption * consumptionToleranceOverCpGreen) / currentPerformanceConversionValue))
        && consumption.Value > (CharterConsumption - ((CharterConsumption * consumptionToleranceUnderCpGreen) / currentPerformanceConversionValue)))
      {
        return "#006400";
      }
      //Amber
      else if (consumption.Value < (CharterConsumption + ((CharterConsumption * consumptionToleranceOverCpAmber) / currentPerformanceConversionValue))
        && consumption.Value > (CharterConsumption - ((CharterConsumption * consumptionToleranceUnderCpAmber) / currentPerformanceConversionValue)))
      {
        return "#EA5F02";
      }

      //Red
      return "#FF0000";
    }

    /// <summary>
    /// Example: 51, 30, "N", 1, 5, "W" gives "51°, 30' N 1°, 5' W".
    /// </summary>
    public string LastEventPosition
    {
      get
      {
        // A null degree or minute becomes an empty string, so missing values leave gaps instead of
        // throwing.
        return LantitudeDegree.ToString() + "°, " + LantitudeMinute.ToString() + "' " + LantitudeDirection + " " + LongitudeDegree.ToString() + "°, " + LongitudeMinute.ToString() + "' " + LongitudeDirection;
      }
    }

    public VesselInsightInfoViewModel GetCurrentItem
    {
      get
      {
        // Each read moves the enumerator forward, so reading this property twice returns two
        // different items. It returns null at the end or when there is no enumerator.
        if (_polstarDetailsEnumerator != null && _polstarDetailsEnumerator.MoveNext())
        {
          return _polstarDetailsEnumerator.Current;
        }
        return null;
      }
    }

    /// <summary>
    /// A null alert value counts as false. Either the to-port or the next-port alert is enough.
    /// </summary>
    public bool IsToPortAlertVisible
    {
      get
      {
        return (HasToPortAlert.HasValue && HasToPortAlert.Value) || (HasNextPortAlert.HasValue && HasNextPortAlert.Value);
      }
    }

    /// <summary>
    /// Each command is created on first read and cached, so later reads return the same instance.
    /// </summary>
    private RelayCommand _vesselMasterCommand;
    public RelayCommand VesselMasterCommand
    {
      get
      {
        // The command has no can-execute check. GetVesselMaster itself skips the load once the
        // master is loaded.
        return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
      }
    }

    private RelayCommand _showAgentInformationCommand;
    public RelayCommand ShowAgentInformationCommand
    {
      get
      {
        // Has no can-execute check. ShowAgentInformation decides whether a load starts.
        return _showAgentInformationCommand ?? (_showAgentInformationCommand = new RelayCommand(ShowAgentInformation));
      }
    }

    private RelayCommand _openFromPortServicesCommand;
    public RelayCommand OpenFromPortServicesCommand
    {
      get
      {
        // Each use builds a new parameter dictionary, so the dialog gets the row's current values.
        return _openFromPortServicesCommand ?? (_openFromPortServicesCommand = new RelayCommand(OpenFromPortServices));
      }
    }

    private RelayCommand _openToPortServicesCommand;
    public RelayCommand OpenToPortServicesCommand
    {
      get
      {
        // Uses the to-port parameters, which fall back to the next port when no to-port id is set.
        return _openToPortServicesCommand ?? (_openToPortServicesCommand = new RelayCommand(OpenToPortServices));
      }
    }

    private RelayCommand _viewDailySpeedOrdersCommand;
    public RelayCommand ViewDailySpeedOrdersCommand
    {
      get
      {
        // Opens the daily speed orders read-only.
        return _viewDailySpeedOrdersCommand ?? (_viewDailySpeedOrdersCommand = new RelayCommand(ViewDailySpeedOrders));
      }
    }

    private RelayCommand _viewVoyageSpeedOrdersCommand;
    public RelayCommand ViewVoyageSpeedOrdersCommand
    {
      get
      {
        // Opens the voyage speed orders for this row's vessel, position and voyage.
        return _viewVoyageSpeedOrdersCommand ?? (_viewVoyageSpeedOrdersCommand = new RelayCommand(ViewVoyageSpeedOrders));
      }
    }

    private RelayCommand _CIIWithCorrectionsCommand;
    public RelayCommand CIIWithCorrectionsCommand
    {
      get
      {
        // Opens the CII dialog only when both the vessel id and the position id are present.
        return _CIIWithCorrectionsCommand ?? (_CIIWithCorrectionsCommand = new RelayCommand(ViewCIIWithCorrections));
      }
    }

    /// <summary>
    /// Sets the performance, replication and AIS flags from the current data. Unlike the colour
    /// helpers, the speed and consumption checks use no tolerance bands, so any shortfall or excess
    /// past the near-zero threshold raises the alert.
    /// </summary>
    private void SetVesselAlerts()
    {
      // The app settings pick which speed figure is compared: "CPADJ" uses the wind-filtered
      // value, "24HR" the latest day, and anything else, including a missing setting, the overall
      // average. Comparisons involving a null value are false, so no alert is raised.
      decimal? averageSpeed = SpeedUnderperformance == "CPADJ" ? this.CPAdjustedAverageSpeed : SpeedUnderperformance == "24HR" ? this.Last24HourAverageSpeed : this.AverageSpeed;
      // This is only ever set to true here, never reset to false. Running it again after data
      // changes cannot clear an alert that was already raised.
      if (averageSpeed > DecimalTolerance && CharterSpeed > DecimalTolerance && averageSpeed < CharterSpeed)
      {
        // Example: in "CPADJ" mode, an adjusted speed of 11.5 kn against a charter speed of 12 kn
        // sets the speed alert.
        IsSpeedPerformanceRed = true;
      }

      // Chosen by the consumption setting in the same way as the speed figure above.
      decimal? averageConsumption = ConsumptionUnderperformance == "CPADJ" ? this.CPAdjustedConsumption : ConsumptionUnderperformance == "24HR" ? this.Last24HourConsumption : this.AverageConsumption;
      // Consumption is an alert when it is above the charter value. Speed is an alert when it is
      // below.
      if (averageConsumption > DecimalTolerance && CharterConsumption > DecimalTolerance && averageConsumption > CharterConsumption)
      {
        // Example: an average consumption of 33 t against a combined charter figure of 32 t sets
        // the consumption alert.
        IsConsumptionPerformanceRed = true;
      }

      // One day overdue or less changes nothing. Exactly 2 days is amber only. More than 2 is red
      // only. When the count drops to 1 or below, both flags keep their earlier values.
      if (ReplicationInfo != null && ReplicationInfo.OverdueReplicationDays > 1)
      {
        // Example: 3 overdue days sets amber to false and red to true.
        IsReplicationAmber = ReplicationInfo.OverdueReplicationDays == 2;
        IsReplicationRed = ReplicationInfo.OverdueReplicationDays > 2;
      }

      // Only error code 6 from the route properties counts as an AIS difference. Any other code,
      // or no report, clears the flag.
      IsAisDifference = RouteVesselProperties != null && RouteVesselProperties.ErrorReport != null && RouteVesselProperties.ErrorReport.ErrorCode == 6;
    }

    /// <summary>
    /// Each forecast alert becomes a bad-weather entry placed ahead of the distance already
    /// travelled. Example: 300 nm travelled and an alert 120 nm ahead give an on-passage distance
    /// of 420 and a log distance of 300.
    /// </summary>
    private void AddRouteForecastAlertsToBadWeather()
    {
      if (RouteForecastAlerts != null)
      {
        // The list is created if it is missing. Otherwise forecast entries are appended, so
        // calling this twice duplicates them.
        if (BadWeatherDetails == null)
        {
          // Created only when missing, so entries already built during initialisation stay and the
          // forecast entries follow them.
          BadWeatherDetails = new List<VoyageActivityBadWeatherDetailViewModel>();
        }

        foreach (JourneyRoutesWeather forecastAlert in RouteForecastAlerts)
        {
          VoyageActivityBadWeatherDetail detail = new VoyageActivityBadWeatherDetail
          {
            DistanceOnPassage = DistanceTravelled + Convert.ToDecimal(forecastAlert.Distance),
            DistanceLog = DistanceTravelled,
            BadWeatherAlert = true
          };

          // The place id is always "SP" here, whatever this row's PLA_ID is. Distance and
          // DistanceOnPassage both carry the summed figure.
          BadWeatherDetails.Add(new VoyageActivityBadWeatherDetailViewModel(detail, forecastAlert, NavigationContext, false)
          {
            VesId = VES_ID,
            PosId = POS_ID,
            PlaId = "SP",
            Distance = detail.DistanceOnPassage,
            DistanceLog = detail.DistanceLog,
            DistanceOnPassage = detail.DistanceOnPassage
          });
        }
      }
    }

    /// <summary>
    /// Up to three fuels are shown, those with the most remaining on board first. Ties are broken
    /// by the configured sort index. A fuel with no configured index gets 0 and so sorts ahead of
    /// indexed fuels on a tie.
    /// </summary>
    public void InitialiseFuelDetailList()
    {
      // Each fuel's sort index comes from the sorting entry whose SalId equals that fuel's key
      // value. A missing entry or a missing index gives 0. The labels match the fuel keys used in
      // the consumption summary.
      List<RobDetailViewModel> fuels = new List<RobDetailViewModel>
      {
        new RobDetailViewModel("HFO", FORob, FoCapacity) { SortOrder = _robSortingList == null || !_robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.FO)) || !_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.FO)).SortIndex.HasValue ? 0 : Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.FO)).SortIndex.Value) },
        new RobDetailViewModel("LFO", LSFORob, LSFOCapacity) { SortOrder = _robSortingList == null || !_robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LSFO)) || !_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LSFO)).SortIndex.HasValue ? 0 : Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LSFO)).SortIndex.Value) },
        new RobDetailViewModel("DO", DORob, DOCapacity) { SortOrder = _robSortingList == null || !_robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.DO)) || !_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.DO)).SortIndex.HasValue ? 0 : Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.DO)).SortIndex.Value) },
        new RobDetailViewModel("GO", GORob, GOCapacity) { SortOrder = _robSortingList == null || !_robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.GO)) || !_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.GO)).SortIndex.HasValue ? 0 : Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.GO)).SortIndex.Value) },
        new RobDetailViewModel("LNG Bunker", LNGRob, LNGCapacity) { SortOrder = _robSortingList == null || !_robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LNG)) || !_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LNG)).SortIndex.HasValue ? 0 : Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LNG)).SortIndex.Value) },
      };

      // At most three of the five fuels are shown.
      const int MaxFuelToShow = 3;
      int robCount = 0;

      // A new list is assigned on each call, so running it again replaces the fuels instead of
      // adding more.
      FuelDetailList = new List<RobDetailViewModel>();

      // OrderByDescending puts null remaining-on-board values last, after every number.
      foreach (var fuel in fuels.OrderByDescending(fuel => fuel.ROB).ThenBy(fuel => fuel.SortOrder))
      {
        // Example: HFO 500, LFO 200, DO 200, GO null, LNG 0. HFO comes first, LFO and DO are tied
        // at 200 and ordered by sort index, and those three are added before the loop stops.
        FuelDetailList.Add(fuel);
        robCount++;

        // The cap is checked after each add, so exactly three are added when five are available,
        // and fewer only if the source list is shorter.
        if (robCount >= MaxFuelToShow)
          break;
      }
    }

    /// <summary>
    /// The parameter dictionary is built at the moment of the click.
    /// </summary>
    private void OpenFromPortServices()
    {
        VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetFromPortServicesDialog());
    }

    private void OpenToPortServices()
    {
        VMService.ModuleNavigationService.Common.NavigateToPortServicesDialog(NavigationContext, GetToPortServicesDialog());
    }

    /// <summary>
    /// The dialog gets this row's id as parent, the from port, and a one-item list holding this
    /// row's position id.
    /// </summary>
    private Dictionary<string, object> GetFromPortServicesDialog()
    {
      return new Dictionary<string, object>()
        {
          {"ParentId", this.ID},
          {"PortId", FromPortId},
          {"VesselId", VES_ID},
          {"HasAlertTab", HasFromPortAlert.HasValue && HasFromPortAlert.Value},
          {"IsVesselView", IsVesselView},
          {"PosIdList", new List<string>(){POS_ID}}
        };
    }

    /// <summary>
    /// The port falls back to NextPortId when ToPortId is blank. HasAlertTab uses only
    /// HasToPortAlert, while IsToPortAlertVisible also looks at the next-port alert.
    /// </summary>
    private Dictionary<string, object> GetToPortServicesDialog()
    {
      return new Dictionary<string, object>()
        {
          {"ParentId", this.ID},
          {"PortId", (string.IsNullOrWhiteSpace(ToPortId)) ? NextPortId : ToPortId},
          {"VesselId", VES_ID},
          {"HasAlertTab", HasToPortAlert.HasValue && HasToPortAlert.Value},
          {"IsVesselView", IsVesselView},
          {"PosIdList", new List<string>(){POS_ID}}
        };
    }

    /// <summary>
    /// A null or blank status gives null. An unrecognised key value makes Enum.Parse throw.
    /// </summary>
    private PositionListDateStatus? GetPositionListDateStatus(string status)
    {
      // The stored key value is mapped to an enum member name and then parsed by that name.
      if (!string.IsNullOrWhiteSpace(status))
      {
        return
          (PositionListDateStatus)
            Enum.Parse(typeof(PositionListDateStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionListDateStatus), status));
      }

      return null;
    }

    /// <summary>
    /// A missing or unrecognised status falls back to the estimated label for each event type. Only
    /// an event type not listed here returns null.
    /// </summary>
    private string GetDateHeader(PositionListDateStatus? dateStatus, PortEventType eventType)
    {
      // OnInitialised maps EOSP to the departure event type and FAOP to the arrival event type.
      // Each event type has one label for actual and one for estimated.
      switch (eventType)
      {
        case PortEventType.BerthTime:
          switch (dateStatus)
          {
            case PositionListDateStatus.Actual:
              return "BTHD";
            case PositionListDateStatus.Estimated:
              return "ETB";
          }
          return "ETB";

        case PortEventType.ActualDepartureTime:
          switch (dateStatus)
          {
            case PositionListDateStatus.Actual:
              return "E.O.S.P.";
            case PositionListDateStatus.Estimated:
              return "ETA";
          }
          return "ETA";

        case PortEventType.ActualArrivalTime:
          switch (dateStatus)
          {
            case PositionListDateStatus.Actual:
              return "F.A.O.P.";
            case PositionListDateStatus.Estimated:
              return "ETS";
          }
          return "ETS";

        case PortEventType.UnBerthTime:
          switch (dateStatus)
          {
            case PositionListDateStatus.Actual:
              return "UNBTHD";
            case PositionListDateStatus.Estimated:
              return "ETD BRTH";
          }
          return "ETD BRTH";
      }

      return null;
    }

    /// <summary>
    /// The master's name is loaded the first time the callout asks for it.
    /// </summary>
    private void GetVesselMaster()
    {
        // The load is started and not awaited. Repeated clicks before it finishes start new loads,
        // and each new load cancels the one before it.
        if (!_isVesselMasterDetailsLoaded)
        {
            _ = SetVesselMasterAsync();
        }
    }

    /// <summary>
    /// Any request already in flight is cancelled before a new token is issued, so an older
    /// response cannot overwrite newer data. When cancelled, the loaded flag stays false and the
    /// names are left unchanged.
    /// </summary>
    private async Task SetVesselMasterAsync()
    {
      // With no vessel id nothing happens, and the loaded flag stays false.
      if (!string.IsNullOrWhiteSpace(VES_ID))
      {
        ReleaseCurrentCancelationToken();

        var token = CreateCurrentCancelationToken();

        List<OnboardSeniorOfficer> seniorOfficers = null;

        // The busy count is raised before the await and always lowered in finally, even on a
        // fault.
        AddIsBusy();
        try
        {
          // Only cancellation is caught. Any other fault skips the flag and the name updates and
          // leaves this task faulted. The caller discards the task.
          seniorOfficers = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VES_ID, token);
          _isVesselMasterDetailsLoaded = true;
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
          RemoveIsBusy();
        }

        if (seniorOfficers != null && seniorOfficers.Any())
        {
          // Officers are matched by the rank key value. With several matches the first one is
          // used.
          var master = seniorOfficers.FirstOrDefault(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master));
          // When the list is non-empty but has no holder of a rank, that name is set to null. An
          // empty or missing list leaves both names untouched.
          VesselMasterName = master != null ? master.FullName : null;

          var chiefEngg = seniorOfficers.FirstOrDefault(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChF));
          ChiefEnggName = chiefEngg != null ? chiefEngg.FullName : null;
        }
      }
    }

    private void ShowAgentInformation()
    {
      // Agents are fetched only once they have all loaded. A cancelled or failed load leaves the
      // flag false, so the next click tries again. The task is not awaited, so faults are not
      // observed here.
      if (!_isAgentsDetailsLoaded && !string.IsNullOrWhiteSpace(POS_ID) && !string.IsNullOrWhiteSpace(VES_ID))
      {
        // The task is stored in a local only and never awaited.
        Task agentInformationTask = SetAgentInformationAsync();
      }
    }

    private async Task SetAgentInformationAsync()
    {
      // This shares the cancellation token slot with the vessel-master load. Starting either load
      // cancels the other.
      ReleaseCurrentCancelationToken();

      var token = CreateCurrentCancelationToken();

      PoslistDetails poslist = null;
      // Raised before the request is built and lowered in finally after the position list call
      // ends.
      AddIsBusy();

      // The position list is looked up by this row's activity and vessel ids.
      PoslistRequest request = new PoslistRequest
      {
        ActivityId = this.POS_ID,
        VesselId = this.VES_ID
      };

      try
      {
        // On cancellation the result stays null, no agent lookups start and the loaded flag stays
        // false.
        poslist = await VMService.DataService.SSMarineVoyageReportingAPI.GetPosListByVesselAndPosId(request, token);
      }
      catch (OperationCanceledException)
      {
      }
      finally
      {
        RemoveIsBusy();
      }

      // The same token is reused for the agent lookups, so a later cancellation also stops them.
      List<Task<CompanyEntityDetails>> tasks = new List<Task<CompanyEntityDetails>>();

      // Only the agents that are set are looked up, in the order agent 1, agent 2, then agent 3V,
      // and Agents keeps that order.
      if (poslist != null && poslist.PosAgent1 != null)
      {
        tasks.Add(VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(poslist.PosAgent1, token));
      }

      if (poslist != null && poslist.PosAgent2 != null)
      {
        tasks.Add(VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(poslist.PosAgent2, token));
      }

      if (poslist != null && poslist.PosAgent3V != null)
      {
        tasks.Add(VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(poslist.PosAgent3V, token));
      }

      // When the position list has no agents, the task list is empty, the flag stays false and
      // Agents is left unchanged.
      if (tasks != null && tasks.Any())
      {
        // A second busy count covers the agent lookups, separate from the one for the position
        // list.
        AddIsBusy();
        try
        {
          // Only cancellation is caught. Any other fault from a lookup leaves the busy count
          // balanced through finally but propagates out of this unobserved task.
          await Task.WhenAll(tasks.ToArray());
          // Set only after every lookup has succeeded. A cancellation skips it, and the next click
          // then starts over.
          _isAgentsDetailsLoaded = true;
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
          RemoveIsBusy();
        }

        if (_isAgentsDetailsLoaded && tasks != null && tasks.Any())
        {
          // This is reached only after WhenAll succeeded, so reading Result does not block.
          // Lookups that returned null are dropped.
          Agents = tasks.Where(task => task.Result != null).Select(task => task.Result).ToList();
        }
      }
    }

    public void SetTopTwoFuelCounsumtionDetail()
    {
      // Each entry holds the fuel label, then the actual consumption as Item1 and the charter rate
      // as Item2. Example: HFO 20 t and DO 3 t used gives HFO first and DO second, each with its
      // charter rate.
      var fuelConsumptionDetails = GetTopTwoFuelConsumptionDetails();

      // Fewer than two entries leave the second fuel's fields unchanged, not cleared.
      if (fuelConsumptionDetails.Count >= 1)
      {
        this.FuelTypeFirstLabel = fuelConsumptionDetails.First().Key;
        this.FuelTypeFirstComsumption = fuelConsumptionDetails.First().Value.Item1;
        this.ChtFuelTypeFirstComsumption = fuelConsumptionDetails.First().Value.Item2;
      }
      if (fuelConsumptionDetails.Count >= 2)
      {
        this.FuelTypeSecondLabel = fuelConsumptionDetails.Skip(1).First().Key;
        this.FuelTypeSecondComsumption = fuelConsumptionDetails.Skip(1).First().Value.Item1;
        // Dictionary enumeration here follows insertion order because no keys are removed. The
        // top-two logic relies on that order.
        this.ChtFuelTypeSecondComsumption = fuelConsumptionDetails.Skip(1).First().Value.Item2;
      }
    }

    /// <summary>
    /// Fuels with real consumption come first, in the fixed order. The result is then padded to two
    /// entries: if only one fuel was used, DO is added, or, when that one fuel is DO, the first
    /// other fuel in the order (HFO). With nothing used, HFO and DO are shown with their zero or
    /// null values.
    /// </summary>
    private Dictionary<string, Tuple<decimal?, decimal?>> GetTopTwoFuelConsumptionDetails()
    {
      // The isConsumption results from the padding calls are ignored, because padded fuels are
      // added whether or not they were used.
      bool isConsumption;
      var fuelConsDetails = GetMappedFuelConsumByFuelTypeInRequiredOrder();

      // Example: only GO used gives GO, then DO. Only DO used gives DO, then HFO, because
      // insertion order puts the padded fuel second.
      if (fuelConsDetails.Count == 1)
      {
        if (!fuelConsDetails.Keys.Contains("DO"))
        {
          var fuelConsDetailForDO = GetFuelConsumByFuelType("DO", out isConsumption);
          fuelConsDetails.Add(fuelConsDetailForDO.Key, fuelConsDetailForDO.Value);
        }
        else
        {
          foreach (var fuel in GetFuelTypeByConsumptionOrder())
          {
            if (!fuelConsDetails.Keys.Contains(fuel))
            {
              var fuelConsDetail = GetFuelConsumByFuelType(fuel, out isConsumption);
              fuelConsDetails.Add(fuelConsDetail.Key, fuelConsDetail.Value);

              break;
            }
          }
        }
      }
      else if (fuelConsDetails.Count == 0)
      {
        // Both keys are always missing when the dictionary is empty, so HFO and then DO are added.
        foreach (var fuel in new string[] { "HFO", "DO" })
        {
          if (!fuelConsDetails.Keys.Contains(fuel))
          {
            var fuelConsDetail = GetFuelConsumByFuelType(fuel, out isConsumption);
            fuelConsDetails.Add(fuelConsDetail.Key, fuelConsDetail.Value);
          }
        }
      }

      // With more than two fuels used, every used fuel stays in the result. Only the caller limits
      // the display to the first two.
      return fuelConsDetails;
    }

    /// <summary>
    /// Walks the fixed order and keeps each fuel whose actual consumption is neither null nor zero.
    /// A negative value counts as used.
    /// </summary>
    private Dictionary<string, Tuple<decimal?, decimal?>> GetMappedFuelConsumByFuelTypeInRequiredOrder()
    {
      bool isConsumption;
      Dictionary<string, Tuple<decimal?, decimal?>> arrFuelConsumption = new Dictionary<string, Tuple<decimal?, decimal?>>();

      foreach (var fuelType in GetFuelTypeByConsumptionOrder())
      {
        var fuelConsumption = GetFuelConsumByFuelType(fuelType, out isConsumption);
        if (isConsumption)
        {
          arrFuelConsumption.Add(fuelConsumption.Key, fuelConsumption.Value);
        }
      }

      return arrFuelConsumption;
    }

    /// <summary>
    /// Pairs a fuel's actual consumption with its charter rate under a display label that matches
    /// the names in GetFuelTypeByConsumptionOrder.
    /// </summary>
    private KeyValuePair<string, Tuple<decimal?, decimal?>> GetFuelConsumByFuelType(string fuelType, out bool isConsumption)
    {
      KeyValuePair<string, Tuple<decimal?, decimal?>> item;

      switch (fuelType)
      {
        case "HFO":
          // Used means the value is neither null nor zero.
          isConsumption = FOConsumption != null && FOConsumption != 0;
          item = new KeyValuePair<string, Tuple<decimal?, decimal?>>("HFO", new Tuple<decimal?, decimal?>(FOConsumption, CharterestFoCons));
          break;

        case "GO":
          isConsumption = GOConsumption != null && GOConsumption != 0;
          item = new KeyValuePair<string, Tuple<decimal?, decimal?>>("GO", new Tuple<decimal?, decimal?>(GOConsumption, CharterestGoCons));
          break;

        case "LFO":
          isConsumption = LSFOConsumption != null && LSFOConsumption != 0;
          item = new KeyValuePair<string, Tuple<decimal?, decimal?>>("LFO", new Tuple<decimal?, decimal?>(LSFOConsumption, CharterestLsFoCons));
          break;

        case "DO":
          isConsumption = DOConsumption != null && DOConsumption != 0;
          item = new KeyValuePair<string, Tuple<decimal?, decimal?>>("DO", new Tuple<decimal?, decimal?>(DOConsumption, CharterestDoCons));
          break;

        case "LNG Bunker":
          isConsumption = LNGConsumption != null && LNGConsumption != 0;
          item = new KeyValuePair<string, Tuple<decimal?, decimal?>>("LNG Bunker", new Tuple<decimal?, decimal?>(LNGConsumption, CharterestLNGCons));
          break;

        case "Cargo Boil Off":
          isConsumption = LNGCargoConsumption != null && LNGCargoConsumption != 0;
          // Cargo boil-off is compared against the LNG charter rate, since there is no separate
          // charter figure for it.
          item = new KeyValuePair<string, Tuple<decimal?, decimal?>>("Cargo Boil Off", new Tuple<decimal?, decimal?>(LNGCargoConsumption, CharterestLNGCons));
          break;

        // For an unknown fuel name, isConsumption is false and the pair is default, with a null
        // key. Adding that pair to a dictionary would throw.
        default:
          isConsumption = false;
          item = new KeyValuePair<string, Tuple<decimal?, decimal?>>();
          break;
      }

      return item;
    }

    private List<string> GetFuelTypeByConsumptionOrder()
    {
      // This order decides which two fuels appear first when more than two have consumption.
      return new List<string> { "HFO", "GO", "LFO", "DO", "LNG Bunker", "Cargo Boil Off" };
    }

    /// <summary>
    /// The dialog opens with the vessel, position, charter and parent ids, and no vessel detail or
    /// voyage activity. IsEditable is false, so it is read-only.
    /// </summary>
    private void ViewDailySpeedOrders()
    {
      Dictionary<string, object> data = new Dictionary<string, object>
      {
        { "VesselId", VES_ID },
        { "PositionId", POS_ID },
        { "CharterId", CharterId },
        { "ParentId", ID },
        { "VesselDetail", null },
        { "VoyageActivity", null },
        { "IsEditable", false }
      };

      // Uses the key "PositionId", while the voyage speed order dialog below receives "PosId".
      VMService.ModuleNavigationService.VoyageReporting.OpenDialoguespeedorder(this.NavigationContext, data);
    }

    /// <summary>
    /// Passes the vessel, position and voyage ids, with no charter id.
    /// </summary>
    private void ViewVoyageSpeedOrders()
    {
      Dictionary<string, object> data = new Dictionary<string, object>
      {
        { "VesselId", VES_ID },
        { "PosId", POS_ID },
        { "VoyId", VoyId }
      };

      VMService.ModuleNavigationService.VoyageReporting.OpenViewSpeedOrderDialog(this.NavigationContext, data);
    }

    private void ViewCIIWithCorrections()
    {
      // With either id blank, the click does nothing.
      if (!string.IsNullOrWhiteSpace(VES_ID) && !string.IsNullOrWhiteSpace(POS_ID))
      {
        EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameters = new EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter()
        {
          VesselId = VES_ID,
          PosId = POS_ID
        };

        VMService.ModuleNavigationService.Common.NavigateToCIIWithCorrectionDialogView(this.NavigationContext, parameters);
      }
    }

    /// <summary>
    /// This forwards to the handler that the owner attached, and does nothing when none is
    /// attached. Cleanup detaches it.
    /// </summary>
    public void ActionMethod(LandingPageDetails details)
    {
      if (ActionCommandMethod != null)
      {
        ActionCommandMethod(details);
      }
    }
    #endregion

    #region IDisposable
    /// <summary>
    /// The command fields are cleared so the getters would rebuild them. The vessel-master and
    /// agent-information commands are not cleared here.
    /// </summary>
    public override void Cleanup()
    {
      // Releases this view model's own state first and calls the base cleanup last. The tiles,
      // lists and handlers are nulled, so the object should not be used afterwards.
      _polstarDetailsEnumerator = null;
      _openFromPortServicesCommand = null;
      _openToPortServicesCommand = null;
      _viewDailySpeedOrdersCommand = null;
      _viewVoyageSpeedOrdersCommand = null;
      _CIIWithCorrectionsCommand = null;
      ActionCommandMethod = null;

      // Each tile is cleaned up before its reference is dropped. The three tiles share the same
      // parameter dictionary object.
      if (AwtOfficeConfirmation != null)
      {
        AwtOfficeConfirmation.Cleanup();
        AwtOfficeConfirmation = null;
      }

      if (AwtVesselConfirmation != null)
      {
        AwtVesselConfirmation.Cleanup();
        AwtVesselConfirmation = null;
      }

      if (AvgSpeedCount != null)
      {
        AvgSpeedCount.Cleanup();
        AvgSpeedCount = null;
      }

      if (BadWeatherDetails != null)
      {
        // The items are cast to BaseViewModel so that the base Cleanup is the one called.
        BadWeatherDetails.ForEach(obj => obj.Cleanup());
        BadWeatherDetails.Clear();
        BadWeatherDetails = null;
      }

      if (FuelDetailList != null)
      {
        // Each ROB row is cleaned up before the list is emptied and dropped.
        FuelDetailList.ForEach(obj => obj.Cleanup());
        FuelDetailList.Clear();
        FuelDetailList = null;
      }

      if (FreshWaterDetailList != null)
      {
        FreshWaterDetailList.ForEach(obj => obj.Cleanup());
        FreshWaterDetailList.Clear();
        FreshWaterDetailList = null;
      }

      if (WasteDetailList != null)
      {
        WasteDetailList.ForEach(obj => obj.Cleanup());
        WasteDetailList.Clear();
        WasteDetailList = null;
      }

      // Agents are plain data objects, so the list is only emptied and dropped, with no per-item
      // cleanup.
      if (Agents != null)
      {
        Agents.Clear();
        Agents = null;
      }

      if (PolstarDetails != null)
      {
        // The collection's own Cleanup runs before the reference is dropped. The enumerator over
        // it was already cleared at the start.
        PolstarDetails.Cleanup();
        PolstarDetails = null;
      }

      if (SelectedChanged != null)
      {
        // GetInvocationList returns a copy, so removing handlers while looping over it is valid.
        // The field is then nulled anyway.
        foreach (Action<VoyageLandingPageDetailsViewModel, bool> handler in SelectedChanged.GetInvocationList())
        {
          SelectedChanged -= handler;
        }

        SelectedChanged = null;
      }

      // Runs after this class has released its own children.
      base.Cleanup();
    }
    #endregion

        /// <summary>
        /// The setter raises a notification even when the same list is assigned again. It does not
        /// add anything to BadWeatherDetails; AddRouteForecastAlertsToBadWeather reads this list to
        /// do that.
        /// </summary>
        public List<JourneyRoutesWeather> RouteForecastAlerts
        {
            get { return _routeForecastAlerts; }
            set
            {
                _routeForecastAlerts = value;
                RaisePropertyChanged(() => RouteForecastAlerts);
            }
        }

        /// <summary>
        /// The vessel's properties from the route forecast; an AIS difference in its error report
        /// raises IsAisDifference.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marine.VesselConsumption.RouteVesselProperties RouteVesselProperties
        {
            get { return _routeVesselProperties; }
            set
            {
                _routeVesselProperties = value;
                RaisePropertyChanged(() => RouteVesselProperties);
            }
        }

        /// <summary>
        /// The speed and consumption flags are set by SetVesselAlerts. They notify on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool IsSpeedPerformanceRed
        {
            get { return _isSpeedPerformanceRed; }
            set
            {
                _isSpeedPerformanceRed = value;
                RaisePropertyChanged(() => IsSpeedPerformanceRed);
            }
        }

        public bool IsConsumptionPerformanceRed
        {
            get { return _isConsumptionPerformanceRed; }
            set
            {
                _isConsumptionPerformanceRed = value;
                RaisePropertyChanged(() => IsConsumptionPerformanceRed);
            }
        }

        /// <summary>
        /// The replication flags are set together in SetVesselAlerts when more than one day is
        /// overdue.
        /// </summary>
        public bool IsReplicationAmber
        {
            get { return _isReplicationAmber; }
            set
            {
                _isReplicationAmber = value;
                RaisePropertyChanged(() => IsReplicationAmber);
            }
        }

        public bool IsReplicationRed
        {
            get { return _isReplicationRed; }
            set
            {
                _isReplicationRed = value;
                RaisePropertyChanged(() => IsReplicationRed);
            }
        }

        /// <summary>
        /// Recalculated on every SetVesselAlerts call, unlike the performance flags.
        /// </summary>
        public bool IsAisDifference
        {
            get { return _isAisDifference; }
            set
            {
                _isAisDifference = value;
                RaisePropertyChanged(() => IsAisDifference);
            }
        }

        /// <summary>
        /// Gets or sets the replication summary of the voyage's vessel; its overdue days colour the
        /// replication flags.
        /// </summary>
        public Sdcontracts.DtoClasses.ReplicationSummary ReplicationInfo
        {
            get { return _replicationInfo; }
            // The MVVM Light Set call raises a notification only when the new value differs from
            // the stored one.
            set { Set(() => ReplicationInfo, ref _replicationInfo, value); }
        }

        /// <summary>
        /// A plain List, so adding entries, as AddRouteForecastAlertsToBadWeather does, raises no
        /// notification. Only assigning a new list notifies.
        /// </summary>
        public List<VoyageActivityBadWeatherDetailViewModel> BadWeatherDetails
        {
            get { return _badWeatherDetails; }
            set
            {
                _badWeatherDetails = value;
                RaisePropertyChanged(() => BadWeatherDetails);
            }
        }

        /// <summary>
        /// Computed once from VesselBuiltDate during initialisation.
        /// </summary>
        public double VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        /// <summary>
        /// The description text of the vessel profile type, with the tanker description used when
        /// no profile type is set.
        /// </summary>
        public string VesselProfileTypeIcon
        {
            get { return _vesselProfileTypeIcon; }
            set
            {
                _vesselProfileTypeIcon = value;
                RaisePropertyChanged(() => VesselProfileTypeIcon);
            }
        }

        /// <summary>
        /// Filled by the vessel-master load and set to null when the officer list has no master.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Rebuilt with up to three fuels by InitialiseFuelDetailList.
        /// </summary>
        public List<RobDetailViewModel> FuelDetailList
        {
            get { return _fuelDetailList; }
            set
            {
                _fuelDetailList = value;
                RaisePropertyChanged(() => FuelDetailList);
            }
        }

        public List<RobDetailViewModel> FreshWaterDetailList
        {
            get { return _freshWaterDetailList; }
            set
            {
                _freshWaterDetailList = value;
                RaisePropertyChanged(() => FreshWaterDetailList);
            }
        }

        public List<RobDetailViewModel> WasteDetailList
        {
            get { return _wasteDetailList; }
            set
            {
                _wasteDetailList = value;
                RaisePropertyChanged(() => WasteDetailList);
            }
        }

        /// <summary>
        /// Filled only after every agent lookup has succeeded. Lookups that returned null are left
        /// out.
        /// </summary>
        public List<CompanyEntityDetails> Agents
        {
            get { return _agents; }
            set
            {
                _agents = value;
                RaisePropertyChanged(() => Agents);
            }
        }

        /// <summary>
        /// These header labels are set once in OnInitialised and stay as they are when the matching
        /// status changes later.
        /// </summary>
        public string EospDateHeader
        {
            get { return _eospDateHeader; }
            set
            {
                _eospDateHeader = value;
                RaisePropertyChanged(() => EospDateHeader);
            }
        }

        public string FaopDateHeader
        {
            get { return _faopDateHeader; }
            set
            {
                _faopDateHeader = value;
                RaisePropertyChanged(() => FaopDateHeader);
            }
        }

        public string BerthDateHeader
        {
            get { return _berthDateHeader; }
            set
            {
                _berthDateHeader = value;
                RaisePropertyChanged(() => BerthDateHeader);
            }
        }

        public string UnBerthDateHeader
        {
            get { return _unBerthDateHeader; }
            set
            {
                _unBerthDateHeader = value;
                RaisePropertyChanged(() => UnBerthDateHeader);
            }
        }

        /// <summary>
        /// Left unset for rows that have not departed.
        /// </summary>
        public string EospSeapassageHeader
        {
            get { return _eospSeapassageHeader; }
            set
            {
                _eospSeapassageHeader = value;
                RaisePropertyChanged(() => EospSeapassageHeader);
            }
        }

        /// <summary>
        /// The first and second fuel fields are filled by SetTopTwoFuelCounsumtionDetail. The Cht
        /// fields hold the charter rate paired with each fuel.
        /// </summary>
        public decimal? FuelTypeFirstComsumption
        {
            get { return _fuelTypeFirstComsumption; }
            set
            {
                _fuelTypeFirstComsumption = value;
                RaisePropertyChanged(() => FuelTypeFirstComsumption);
            }
        }

        public decimal? ChtFuelTypeFirstComsumption
        {
            get { return _chtFuelTypeFirstComsumption; }
            set
            {
                _chtFuelTypeFirstComsumption = value;
                RaisePropertyChanged(() => ChtFuelTypeFirstComsumption);
            }
        }

        public string FuelTypeFirstLabel
        {
            get { return _fuelTypeFirstLabel; }
            set
            {
                _fuelTypeFirstLabel = value;
                RaisePropertyChanged(() => FuelTypeFirstLabel);
            }
        }

        public decimal? FuelTypeSecondComsumption
        {
            get { return _fuelTypeSecondComsumption; }
            set
            {
                _fuelTypeSecondComsumption = value;
                RaisePropertyChanged(() => FuelTypeSecondComsumption);
            }
        }

        public decimal? ChtFuelTypeSecondComsumption
        {
            get { return _chtFuelTypeSecondComsumption; }
            set
            {
                _chtFuelTypeSecondComsumption = value;
                RaisePropertyChanged(() => ChtFuelTypeSecondComsumption);
            }
        }

        public string FuelTypeSecondLabel
        {
            get { return _fuelTypeSecondLabel; }
            set
            {
                _fuelTypeSecondLabel = value;
                RaisePropertyChanged(() => FuelTypeSecondLabel);
            }
        }

        /// <summary>
        /// Replacing this collection does not reset the enumerator that GetCurrentItem reads.
        /// </summary>
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<VesselInsightInfoViewModel> PolstarDetails
        {
            get { return _polstarDetails; }
            set
            {
                _polstarDetails = value;
                RaisePropertyChanged(() => PolstarDetails);
            }
        }

        /// <summary>
        /// OnInitialised compares this with "SP" to decide whether the row has departed. The speed
        /// and consumption figures use only passages whose own place id is "NN".
        /// </summary>
        public string PLA_ID
        {
            get { return Entity != null ? Entity.PLA_ID : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PLA_ID, value))
                    {
                        Entity.PLA_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PLA_ID);
                }
            }
        }

        /// <summary>
        /// Used as the to-port services port when ToPortId is blank.
        /// </summary>
        public string NextPortId
        {
            get { return Entity != null ? Entity.NextPortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextPortId, value))
                    {
                        Entity.NextPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextPortId);
                }
            }
        }

        public string ToPortId
        {
            get { return Entity != null ? Entity.ToPortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortId, value))
                    {
                        Entity.ToPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToPortId);
                }
            }
        }

        /// <summary>
        /// Almost every load and dialog in this class checks this first. A blank value leaves the
        /// shared tile parameters empty.
        /// </summary>
        public string VES_ID
        {
            get { return Entity != null ? Entity.VES_ID : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VES_ID, value))
                    {
                        Entity.VES_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VES_ID);
                }
            }
        }

        public string VesselImoNumber
        {
            get { return Entity != null ? Entity.VesselImoNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselImoNumber, value))
                    {
                        Entity.VesselImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselImoNumber);
                }
            }
        }

        /// <summary>
        /// Copied into the tile parameters and the daily speed order dialog data.
        /// </summary>
        public string CharterId
        {
            get { return Entity != null ? Entity.CharterId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterId, value))
                    {
                        Entity.CharterId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CharterId);
                }
            }
        }

        public string PosType
        {
            get { return Entity != null ? Entity.PosType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PosType, value))
                    {
                        Entity.PosType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PosType);
                }
            }
        }

        public string FromPortId
        {
            get { return Entity != null ? Entity.FromPortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromPortId, value))
                    {
                        Entity.FromPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromPortId);
                }
            }
        }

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
        /// Read once for the vessel confirmation tile, where null shows as 0. Later changes do not
        /// update the tile.
        /// </summary>
        public int? AwtVesselConfirmationCount
        {
            get { return Entity != null ? Entity.AwtVesselConfirmationCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AwtVesselConfirmationCount, value))
                    {
                        Entity.AwtVesselConfirmationCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AwtVesselConfirmationCount);
                }
            }
        }

        /// <summary>
        /// Read once for the office confirmation tile, where null shows as 0.
        /// </summary>
        public int? AwtOfficeConfirmationCount
        {
            get { return Entity != null ? Entity.AwtOfficeConfirmationCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AwtOfficeConfirmationCount, value))
                    {
                        Entity.AwtOfficeConfirmationCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AwtOfficeConfirmationCount);
                }
            }
        }

        /// <summary>
        /// Needed for the bad-weather branches, the agent lookup, the services dialogs and the CII
        /// dialog. Blank means a not-departed row gets no bad-weather list.
        /// </summary>
        public string POS_ID
        {
            get { return Entity != null ? Entity.POS_ID : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.POS_ID, value))
                    {
                        Entity.POS_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.POS_ID);
                }
            }
        }

        /// <summary>
        /// Parsed into a date status for the EOSP header and the sea-passage header. Compared with
        /// the "Actual" key value to decide whether the travelled distance replaces the total
        /// distance.
        /// </summary>
        public string EospStatus
        {
            get { return Entity != null ? Entity.EospStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EospStatus, value))
                    {
                        Entity.EospStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EospStatus);
                }
            }
        }

        public string BerthStatus
        {
            get { return Entity != null ? Entity.BerthStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthStatus, value))
                    {
                        Entity.BerthStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BerthStatus);
                }
            }
        }

        public string UnBerthStatus
        {
            get { return Entity != null ? Entity.UnBerthStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnBerthStatus, value))
                    {
                        Entity.UnBerthStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UnBerthStatus);
                }
            }
        }

        public string FaopStatus
        {
            get { return Entity != null ? Entity.FaopStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FaopStatus, value))
                    {
                        Entity.FaopStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FaopStatus);
                }
            }
        }

        /// <summary>
        /// Holds the key value that OnInitialised maps to a profile-type icon. Blank means tanker.
        /// </summary>
        public string VesselProfileType
        {
            get { return Entity != null ? Entity.VesselProfileType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselProfileType, value))
                    {
                        Entity.VesselProfileType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselProfileType);
                }
            }
        }

        /// <summary>
        /// Added after the latitude minute in LastEventPosition. A null direction adds nothing.
        /// </summary>
        public string LantitudeDirection
        {
            get { return Entity != null ? Entity.LantitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LantitudeDirection, value))
                    {
                        Entity.LantitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LantitudeDirection);
                }
            }
        }

        public string LongitudeDirection
        {
            get { return Entity != null ? Entity.LongitudeDirection : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongitudeDirection, value))
                    {
                        Entity.LongitudeDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LongitudeDirection);
                }
            }
        }

        /// <summary>
        /// The MVVM Light Set call notifies only on change. The computed speed and consumption
        /// properties read this list on every access but raise no notification of their own.
        /// </summary>
        public List<PosseapassageDetails> SeaPassages
        {
            get { return _seaPassages; }
            set { Set(() => SeaPassages, ref _seaPassages, value); }
        }

        private LandingPageDetails _avgSpeedCount;
        /// <summary>
        /// The average-speed tile. It holds the speed converted once during initialisation and the
        /// shared parameters.
        /// </summary>
        public LandingPageDetails AvgSpeedCount
        {
            get { return _avgSpeedCount; }
            set { Set(() => AvgSpeedCount, ref _avgSpeedCount, value); }
        }

        private LandingPageDetails _awtOfficeConfirmation;
        /// <summary>
        /// The office confirmation tile, built in OnInitialised and cleaned up in Cleanup.
        /// </summary>
        public LandingPageDetails AwtOfficeConfirmation
        {
            get { return _awtOfficeConfirmation; }
            set { Set(() => AwtOfficeConfirmation, ref _awtOfficeConfirmation, value); }
        }

        private LandingPageDetails _awtVesselConfirmation;
        public LandingPageDetails AwtVesselConfirmation
        {
            get { return _awtVesselConfirmation; }
            set { Set(() => AwtVesselConfirmation, ref _awtVesselConfirmation, value); }
        }

        /// <summary>
        /// Backing list of name and whole-percent pairs, searched by key with the first match used.
        /// </summary>
        private List<KeyValuePair<string, int>> _vesselPerformanceTolerances;
        /// <summary>
        /// The fleet's speed tolerance settings, by setting name, used for the speed colours.
        /// </summary>
        public List<KeyValuePair<string, int>> VesselPerformanceTolerances
        {
            get { return _vesselPerformanceTolerances; }
            set { Set(() => VesselPerformanceTolerances, ref _vesselPerformanceTolerances, value); }
        }

        /// <summary>
        /// Passes through to the entity like the other string properties. No logic in this class
        /// reads it.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
  }
}
