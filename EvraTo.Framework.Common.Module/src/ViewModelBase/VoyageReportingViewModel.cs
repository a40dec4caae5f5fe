/*
 * Wraps one voyage-reporting record for a vessel dashboard. Most properties read and write the
 * entity, while view-only values live in fields of the view model: date captions, the two fuel
 * consumption slots and the ROB, fresh water, waste and bad-weather lists. Construction creates a
 * fresh entity and runs OnInitialised, which derives all those values from the entity's current
 * figures in one pass; the entity setters never rerun it, though the two public fuel methods can
 * be called again. The commands build parameter dictionaries from the current ids and pass them to
 * the navigation service, and the agent command loads company details asynchronously under a
 * cancellation token. Cleanup drops commands and child rows before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using static EvraTo.Contracts.Custom.VesselDashboard.VoyageReporting;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Dialog;
using VesselProfileTypeEnum = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselProfileType;
using VoyageActivityBadWeatherDetail = EvraTo.Framework.Common.Model.Marine.VesselDashboard.VoyageActivityBadWeatherDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is the view model class representing the VoyageReporting entity.
    /// </summary>
    public partial class VoyageReportingViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.VesselDashboard.VoyageReporting>
    {
        /// <summary>
        /// The new entity is created inline and handed to the base, which stores it as Entity.
        /// OnInitialised reads every derived value through Entity, so it has to follow the base
        /// call.
        /// </summary>
        public VoyageReportingViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.VesselDashboard.VoyageReporting(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Short form that passes isStartMarkingDirty as true.
        /// </summary>
        public VoyageReportingViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        #region Private Fields
        /// <summary>
        /// Kept on the view model and not on the entity, so setting VesselId never calls
        /// AddConditionalIsDirty.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Rows keyed by SalId whose SortIndex orders fuels that have equal ROB in
        /// InitialiseFuelDetailList. Cleanup empties and releases it.
        /// </summary>
        private List<SeempAttributeLookup> _robSortingList;
        /// <summary>
        /// Caption fields filled from the status values in OnInitialised. They keep no link to
        /// those statuses, so a later status change does not update them.
        /// </summary>
        private string _eospDateHeader;
        private string _faopDateHeader;
        private string _berthDateHeader;
        private string _unBerthDateHeader;
        private string _eospSeapassageHeader;
        private string _vesselProfileTypeIcon;
        /// <summary>
        /// Null means the agents are not loaded yet. ShowAgentInformation starts a lookup only in
        /// that state, and SetAgentInformationAsync assigns the list only when at least one agent
        /// slot was filled.
        /// </summary>
        private List<EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails> _agents;
        /// <summary>
        /// Filled in OnInitialised: from stored weather rows for a sea passage, or from the delay
        /// and port-weather flags for a port stay.
        /// </summary>
        private List<VoyageActivityBadWeatherDetailViewModel> _badWeatherDetails;
        /// <summary>
        /// Holds exactly three rows once InitialiseFuelDetailList has run, because that method
        /// always has six fuels to choose from.
        /// </summary>
        private List<RobDetailViewModel> _currentRobList;
        private List<RobDetailViewModel> _freshWaterList;
        private List<RobDetailViewModel> _wastList;
        /// <summary>
        /// Values for the two fuel slots: actual consumption, charter estimate (the Cht prefix) and
        /// display label for each. SetTopTwoFuelCounsumtionDetail writes them through their
        /// properties.
        /// </summary>
        private decimal? _fuelTypeFirstComsumption;
        private decimal? _chtFuelTypeFirstComsumption;
        private string _fuelTypeFirstLabel;
        private decimal? _fuelTypeSecondComsumption;
        private decimal? _chtFuelTypeSecondComsumption;
        private string _fuelTypeSecondLabel;
        #endregion Private Fields
        #region Properties
        /// <summary>
        /// Shown for an alert on either the destination port or the next port, so the to-port
        /// services dialog (which falls back to the next port) has an alert to show. A null flag
        /// counts as no alert.
        /// </summary>
        public bool IsToPortAlertVisible
        {
            get
            {
                // Example: HasToPortAlert null and HasNextPortAlert true gives true; both null
                // gives false.
                var visible = (HasToPortAlert.HasValue && HasToPortAlert.Value) || (HasNextPortAlert.HasValue && HasNextPortAlert.Value);
                return visible;
            }
        }

        /// <summary>
        /// FromDate and ToDate are stored independently; neither setter checks that FromDate comes
        /// before ToDate.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity != null ? Entity.FromDate : null; }
            // Every setter in this region follows the same rule: with no Entity the value is
            // dropped and nothing is raised. The dirty flag is only added when the value really
            // changes, but the change notification is raised on every set, so bindings refresh
            // even when the same value is written back.
            set
            {
                if (Entity != null)
                {
                    // The two nullable dates are compared after boxing. Null over null is no
                    // change, and because DateTime equality compares ticks only, the same instant
                    // written with a different Kind also counts as no change and is not stored.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return Entity != null ? Entity.ToDate : null; }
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
        /// Not nullable, unlike most of the figures here, so with no Entity it reads as 0 and not
        /// as empty. OnInitialised may overwrite the stored value with DistanceTravelled for sea
        /// passages.
        /// </summary>
        public decimal TotalDistance
        {
            get { return Entity != null ? Entity.TotalDistance : 0m; }
            set
            {
                if (Entity != null)
                {
                    // Compared by decimal value after boxing, so writing 12.50 over a stored 12.5
                    // counts as no change. Nothing is marked dirty and the entity keeps 12.5,
                    // though the notification is still raised.
                    if (!object.Equals(Entity.TotalDistance, value))
                    {
                        Entity.TotalDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalDistance);
                }
            }
        }

        /// <summary>
        /// The charter figures follow. Each Charterest consumption value becomes the second item of
        /// a fuel pair in GetFuelConsumByFuelType, which is how it reaches the Cht slot values.
        /// </summary>
        public int? CharterVoyage
        {
            get { return Entity != null ? Entity.CharterVoyage : null; }
            set
            {
                if (Entity != null)
                {
                    // Nullable ints compare after boxing, so going from null to 0 counts as a
                    // change and marks the record.
                    if (!object.Equals(Entity.CharterVoyage, value))
                    {
                        Entity.CharterVoyage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CharterVoyage);
                }
            }
        }

        public decimal? CharterSpeed
        {
            get { return Entity != null ? Entity.CharterSpeed : null; }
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
        /// Charter estimate paired with FOConsumption under the HFO label.
        /// </summary>
        public decimal? CharterestFoCons
        {
            get { return Entity != null ? Entity.CharterestFoCons : null; }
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

        /// <summary>
        /// Paired with LSFOConsumption under the LFO label, the same label the ROB list gives the
        /// LSFO row.
        /// </summary>
        public decimal? CharterestLsFoCons
        {
            get { return Entity != null ? Entity.CharterestLsFoCons : null; }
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

        /// <summary>
        /// Paired with DOConsumption under the DO label.
        /// </summary>
        public decimal? CharterestDoCons
        {
            get { return Entity != null ? Entity.CharterestDoCons : null; }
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

        /// <summary>
        /// Paired with GOConsumption under the GO label.
        /// </summary>
        public decimal? CharterestGoCons
        {
            get { return Entity != null ? Entity.CharterestGoCons : null; }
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

        /// <summary>
        /// Feeds both the LNG Bunker and the Cargo Boil Off pairs. When both of those fuels fill
        /// the slots, the two slots show the same charter estimate.
        /// </summary>
        public decimal? CharterestLNGCons
        {
            get { return Entity != null ? Entity.CharterestLNGCons : null; }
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

        public int? CharterWindForceScale
        {
            get { return Entity != null ? Entity.CharterWindForceScale : null; }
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
        /// The four event dates are stored as given. The captions built in OnInitialised come from
        /// the matching status strings, not from whether a date is present.
        /// </summary>
        public DateTime? EospDate
        {
            get { return Entity != null ? Entity.EospDate : null; }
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
            get { return Entity != null ? Entity.BerthDate : null; }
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
            get { return Entity != null ? Entity.UnBerthDate : null; }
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
            get { return Entity != null ? Entity.FaopDate : null; }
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
        /// The consumption figures decide which fuels fill the two slots; a value counts only when
        /// it is neither null nor zero. The slots are computed when SetTopTwoFuelCounsumtionDetail
        /// runs, so setting one of these figures later changes nothing shown there until that
        /// method is called again.
        /// </summary>
        public decimal? FOConsumption
        {
            get { return Entity != null ? Entity.FOConsumption : null; }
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
            get { return Entity != null ? Entity.LSFOConsumption : null; }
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
            get { return Entity != null ? Entity.DOConsumption : null; }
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
            get { return Entity != null ? Entity.GOConsumption : null; }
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
            get { return Entity != null ? Entity.LNGConsumption : null; }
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

        /// <summary>
        /// Comes last in the consumption priority order. It fills a slot only when it is consumed
        /// and at most one other fuel is; with only cargo consumed, the slots read Cargo Boil Off
        /// then DO.
        /// </summary>
        public decimal? LNGCargoConsumption
        {
            get { return Entity != null ? Entity.LNGCargoConsumption : null; }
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

        /// <summary>
        /// Passed through as given; nothing here derives it from distance and time.
        /// </summary>
        public decimal? AvgSpeed
        {
            get { return Entity != null ? Entity.AvgSpeed : null; }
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
        /// The equipment counts are nullable ints. Null stays distinct from 0, and no setter
        /// rejects a negative count.
        /// </summary>
        public int? MECount
        {
            get { return Entity != null ? Entity.MECount : null; }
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
            get { return Entity != null ? Entity.DGCount : null; }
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
            get { return Entity != null ? Entity.TGCount : null; }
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
            get { return Entity != null ? Entity.FWGCount : null; }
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
            get { return Entity != null ? Entity.SGCount : null; }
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
        /// The running hours are nullable decimals stored as given, with no link to the equipment
        /// counts above.
        /// </summary>
        public decimal? MERunningHour
        {
            get { return Entity != null ? Entity.MERunningHour : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MERunningHour, value))
                    {
                        Entity.MERunningHour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MERunningHour);
                }
            }
        }

        public decimal? DGRunningHour
        {
            get { return Entity != null ? Entity.DGRunningHour : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DGRunningHour, value))
                    {
                        Entity.DGRunningHour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DGRunningHour);
                }
            }
        }

        public decimal? TGRunningHour
        {
            get { return Entity != null ? Entity.TGRunningHour : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TGRunningHour, value))
                    {
                        Entity.TGRunningHour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TGRunningHour);
                }
            }
        }

        public decimal? FWGRunningHour
        {
            get { return Entity != null ? Entity.FWGRunningHour : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FWGRunningHour, value))
                    {
                        Entity.FWGRunningHour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FWGRunningHour);
                }
            }
        }

        public decimal? SGRunningHour
        {
            get { return Entity != null ? Entity.SGRunningHour : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SGRunningHour, value))
                    {
                        Entity.SGRunningHour = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SGRunningHour);
                }
            }
        }

        /// <summary>
        /// The ROB figures. InitialiseFuelDetailList ranks the six fuel ROBs, so FORob through
        /// LNGCargoRob decide which three fuels appear in CurrentRobList, but only as they stand
        /// when that method runs.
        /// </summary>
        public decimal? FORob
        {
            get { return Entity != null ? Entity.FORob : null; }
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
            get { return Entity != null ? Entity.LSFORob : null; }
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
            get { return Entity != null ? Entity.DORob : null; }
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
            get { return Entity != null ? Entity.GORob : null; }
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
            get { return Entity != null ? Entity.LNGRob : null; }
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
            get { return Entity != null ? Entity.LNGCargoRob : null; }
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
        /// Shown as the Dom. row of FreshWaterList, with FWDomesticCapacity beside it.
        /// </summary>
        public decimal? DomesticFWRob
        {
            get { return Entity != null ? Entity.DomesticFWRob : null; }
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

        /// <summary>
        /// Shown as the Tech. row of FreshWaterList, with FWTechnicalCapacity beside it.
        /// </summary>
        public decimal? TechnicalFWRob
        {
            get { return Entity != null ? Entity.TechnicalFWRob : null; }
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
        /// Paired with SludgeCapacity in the waste row.
        /// </summary>
        public decimal? SludgeRob
        {
            get { return Entity != null ? Entity.SludgeRob : null; }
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
            get { return Entity != null ? Entity.BilgeRob : null; }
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
            get { return Entity != null ? Entity.SlopsRob : null; }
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
            get { return Entity != null ? Entity.SewageRob : null; }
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
        /// Stored as given. OnInitialised does not use it when it replaces TotalDistance.
        /// </summary>
        public decimal? RemainingDistance
        {
            get { return Entity != null ? Entity.RemainingDistance : null; }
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

        /// <summary>
        /// Not nullable; reads as 0 with no Entity. OnInitialised copies it into TotalDistance when
        /// the sea passage EOSP is actual.
        /// </summary>
        public decimal DistanceTravelled
        {
            get { return Entity != null ? Entity.DistanceTravelled : 0m; }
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
        /// Each capacity is passed with the matching ROB into its RobDetailViewModel row, and a
        /// null capacity is passed on as null.
        /// </summary>
        public decimal? FoCapacity
        {
            get { return Entity != null ? Entity.FoCapacity : null; }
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
            get { return Entity != null ? Entity.LSFOCapacity : null; }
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
            get { return Entity != null ? Entity.DOCapacity : null; }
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
            get { return Entity != null ? Entity.GOCapacity : null; }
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
            get { return Entity != null ? Entity.LNGCapacity : null; }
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
            get { return Entity != null ? Entity.LNGCargoCapacity : null; }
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
            get { return Entity != null ? Entity.FWDomesticCapacity : null; }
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
            get { return Entity != null ? Entity.FWTechnicalCapacity : null; }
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
            get { return Entity != null ? Entity.BilgeCapacity : null; }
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
            get { return Entity != null ? Entity.SludgeCapacity : null; }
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
            get { return Entity != null ? Entity.SlopCapacity : null; }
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
            get { return Entity != null ? Entity.SewageCapacity : null; }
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

        public DateTime? VesselBuiltDate
        {
            get { return Entity != null ? Entity.VesselBuiltDate : null; }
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

        public DateTime? LastestEventDate
        {
            get { return Entity != null ? Entity.LastestEventDate : null; }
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

        /// <summary>
        /// ShowAgentInformation does not consult this flag; it decides from Agents and the two ids.
        /// </summary>
        public bool? IsAgentAvailable
        {
            get { return Entity != null ? Entity.IsAgentAvailable : null; }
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
        /// Vessel position as whole degrees and minutes, unlike the decimal port coordinates
        /// further down. There is no range check, so a minute value of 75 is stored as is.
        /// </summary>
        public int? LantitudeDegree
        {
            get { return Entity != null ? Entity.LantitudeDegree : null; }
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
            get { return Entity != null ? Entity.LantitudeMinute : null; }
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
            get { return Entity != null ? Entity.LongitudeDegree : null; }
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
            get { return Entity != null ? Entity.LongitudeMinute : null; }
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
        /// Read in OnInitialised for a port stay. True adds a break-in-passage row, while false and
        /// null add none.
        /// </summary>
        public bool? IsDelay
        {
            get { return Entity != null ? Entity.IsDelay : null; }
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
            get { return Entity != null ? Entity.NextPortDate : null; }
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

        /// <summary>
        /// Stored and raised like the other figures; nothing in this class reads it.
        /// </summary>
        public decimal? DivisionFactor
        {
            get { return Entity != null ? Entity.DivisionFactor : null; }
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
        /// Read in OnInitialised for a port stay, where true adds a bad-weather alert row.
        /// </summary>
        public bool? IsPortBadWeather
        {
            get { return Entity != null ? Entity.IsPortBadWeather : null; }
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
        /// Sent as HasAlertTab to the from-port services dialog.
        /// </summary>
        public bool? HasFromPortAlert
        {
            get { return Entity != null ? Entity.HasFromPortAlert : null; }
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
        /// Part of IsToPortAlertVisible, but that computed property gets no change notification of
        /// its own when this flag is set.
        /// </summary>
        public bool? HasToPortAlert
        {
            get { return Entity != null ? Entity.HasToPortAlert : null; }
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
        /// Also feeds IsToPortAlertVisible, which is not re-raised when this flag changes.
        /// </summary>
        public bool? HasNextPortAlert
        {
            get { return Entity != null ? Entity.HasNextPortAlert : null; }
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

        /// <summary>
        /// The from, to and next port coordinates are decimal degrees and minutes, passed through
        /// with no range check.
        /// </summary>
        public decimal? FromPortLatDegree
        {
            get { return Entity != null ? Entity.FromPortLatDegree : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromPortLatDegree, value))
                    {
                        Entity.FromPortLatDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromPortLatDegree);
                }
            }
        }

        public decimal? FromPortLatMinute
        {
            get { return Entity != null ? Entity.FromPortLatMinute : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromPortLatMinute, value))
                    {
                        Entity.FromPortLatMinute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromPortLatMinute);
                }
            }
        }

        public decimal? FromPortLongDegree
        {
            get { return Entity != null ? Entity.FromPortLongDegree : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromPortLongDegree, value))
                    {
                        Entity.FromPortLongDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromPortLongDegree);
                }
            }
        }

        public decimal? FromPortLongMinute
        {
            get { return Entity != null ? Entity.FromPortLongMinute : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromPortLongMinute, value))
                    {
                        Entity.FromPortLongMinute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromPortLongMinute);
                }
            }
        }

        public decimal? ToPortLatDegree
        {
            get { return Entity != null ? Entity.ToPortLatDegree : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortLatDegree, value))
                    {
                        Entity.ToPortLatDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortLatDegree);
                }
            }
        }

        public decimal? ToPortLatMinute
        {
            get { return Entity != null ? Entity.ToPortLatMinute : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortLatMinute, value))
                    {
                        Entity.ToPortLatMinute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortLatMinute);
                }
            }
        }

        public decimal? ToPortLongDegree
        {
            get { return Entity != null ? Entity.ToPortLongDegree : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortLongDegree, value))
                    {
                        Entity.ToPortLongDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortLongDegree);
                }
            }
        }

        public decimal? ToPortLongMinute
        {
            get { return Entity != null ? Entity.ToPortLongMinute : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToPortLongMinute, value))
                    {
                        Entity.ToPortLongMinute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToPortLongMinute);
                }
            }
        }

        public decimal? NextPortLatDegree
        {
            get { return Entity != null ? Entity.NextPortLatDegree : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextPortLatDegree, value))
                    {
                        Entity.NextPortLatDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextPortLatDegree);
                }
            }
        }

        public decimal? NextPortLatMinute
        {
            get { return Entity != null ? Entity.NextPortLatMinute : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextPortLatMinute, value))
                    {
                        Entity.NextPortLatMinute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextPortLatMinute);
                }
            }
        }

        public decimal? NextPortLongDegree
        {
            get { return Entity != null ? Entity.NextPortLongDegree : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextPortLongDegree, value))
                    {
                        Entity.NextPortLongDegree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextPortLongDegree);
                }
            }
        }

        public decimal? NextPortLongMinute
        {
            get { return Entity != null ? Entity.NextPortLongMinute : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextPortLongMinute, value))
                    {
                        Entity.NextPortLongMinute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextPortLongMinute);
                }
            }
        }

        #endregion Properties

        #region Commands
        /// <summary>
        /// Cached in a field, so a binding gets the same command object on each read until Cleanup
        /// runs.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _showAgentInformationCommand;
        /// <summary>
        /// Built lazily and cached; Cleanup nulls the field, so a later read builds a new command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ShowAgentInformationCommand
        {
            get
            {
                return _showAgentInformationCommand ?? (_showAgentInformationCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowAgentInformation));
            }
        }

        //Services
        private GalaSoft.MvvmLight.Command.RelayCommand _openFromPortServicesCommand;
        /// <summary>
        /// Created on first read and dropped in Cleanup like the other commands.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand OpenFromPortServicesCommand
        {
            get
            {
                return this._openFromPortServicesCommand ?? (_openFromPortServicesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenFromPortServices));
            }
        }

        /// <summary>
        /// Each command wraps its action with no CanExecute delegate, so RelayCommand reports it as
        /// always executable. Only the agent action has a guard of its own.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _openToPortServicesCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand OpenToPortServicesCommand
        {
            get
            {
                return this._openToPortServicesCommand ?? (_openToPortServicesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenToPortServices));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _viewDailySpeedOrdersCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewDailySpeedOrdersCommand
        {
            get
            {
                return this._viewDailySpeedOrdersCommand ?? (_viewDailySpeedOrdersCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewDailySpeedOrders));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _viewVoyageSpeedOrdersCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewVoyageSpeedOrdersCommand
        {
            get
            {
                return this._viewVoyageSpeedOrdersCommand ?? (_viewVoyageSpeedOrdersCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewVoyageSpeedOrders));
            }
        }
        #endregion Commands

        #region Methods
        /// <summary>
        /// Builds the fuel tank list from the ROB and capacity figures and keeps at most three
        /// entries in CurrentRobList. Call it after the ROB figures and _robSortingList are in
        /// place; it reads them once and does not track later changes.
        /// </summary>
        public void InitialiseFuelDetailList()
        {
            // Six rows are built, one per fuel, each with its ROB, its capacity and a SortOrder
            // looked up the same way.
            var robList = new List<RobDetailViewModel>();
            // SortOrder comes from the SalId match in _robSortingList. When the list is null, has
            // no row for this fuel, or the row has no SortIndex, SortOrder stays at the default 0.
            // That puts the fuel ahead of configured fuels with the same ROB.
            robList.Add(new RobDetailViewModel("HFO", this.FORob, this.FoCapacity)
            {
                SortOrder = ((_robSortingList != null && _robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.FO)))
                    && _robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.FO)).SortIndex.HasValue) ?
                     Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.FO)).SortIndex) : default
            });

            // Same lookup as for HFO, keyed by the LSFO value. The label "LFO" has to match the
            // key used by GetFuelConsumByFuelType.
            robList.Add(new RobDetailViewModel("LFO", this.LSFORob, this.LSFOCapacity)
            {
                SortOrder = ((_robSortingList != null && _robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LSFO)))
                    && _robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LSFO)).SortIndex.HasValue) ?
                     Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LSFO)).SortIndex) : default
            });

            // For each fuel, the lookup scans _robSortingList up to three times. Because Any has
            // already found a match, FirstOrDefault never yields null there, and when several rows
            // share a SalId the first row wins.
            robList.Add(new RobDetailViewModel("DO", this.DORob, this.DOCapacity)
            {
                SortOrder = ((_robSortingList != null && _robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.DO)))
                    && _robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.DO)).SortIndex.HasValue) ?
                     Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.DO)).SortIndex) : default
            });

            // The GO label matches the GO case in GetFuelConsumByFuelType.
            robList.Add(new RobDetailViewModel("GO", this.GORob, this.GOCapacity)
            {
                SortOrder = ((_robSortingList != null && _robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.GO)))
                    && _robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.GO)).SortIndex.HasValue) ?
                     Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.GO)).SortIndex) : default
            });

            // The LNG Bunker label is also a key in the consumption priority list.
            robList.Add(new RobDetailViewModel("LNG Bunker", this.LNGRob, this.LNGCapacity)
            {
                SortOrder = ((_robSortingList != null && _robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LNG)))
                    && _robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LNG)).SortIndex.HasValue) ?
                     Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LNG)).SortIndex) : default
            });

            // The label "Cargo Boil Off" is the same string that GetFuelTypeByConsumptionOrder
            // uses for LNG cargo.
            robList.Add(new RobDetailViewModel("Cargo Boil Off", this.LNGCargoRob, this.LNGCargoCapacity)
            {
                SortOrder = ((_robSortingList != null && _robSortingList.Any(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LNGCargo)))
                    && _robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LNGCargo)).SortIndex.HasValue) ?
                     Convert.ToInt32(_robSortingList.FirstOrDefault(rob => rob.SalId == EnumsHelper.GetKeyValue(ROBFuelType.LNGCargo)).SortIndex) : default
            });
            // Cap on how many fuels the dashboard shows at once.
            var numberOfFuelType = 3;
            // Counts the rows taken so far from the ordered sequence.
            var rowNumber = 0;
            // Replaced on every call, not appended to, so calling this twice does not duplicate
            // rows.
            CurrentRobList = new List<RobDetailViewModel>();
            var fuelList = new List<RobDetailViewModel>();
            // Largest ROB first, with SortOrder breaking ties. A null ROB ranks below any value
            // when sorted descending, so empty tanks come last. Example: HFO 120, DO 40, GO 40
            // (SortOrder 2), LFO 40 (SortOrder 5) gives HFO, DO, GO. DO keeps SortOrder 0 when it
            // has no configured index.
            foreach (var fuel in robList.OrderByDescending(fuel => fuel.ROB).ThenBy(y => y.SortOrder))
            {
                fuelList.Add(fuel);
                rowNumber++;
                // robList always has six rows, so the loop always stops here after the third row.
                // Example: with no sorting list and all six ROBs null, every key ties and the
                // stable sort keeps the insertion order, giving HFO, LFO and DO.
                if (rowNumber >= numberOfFuelType)
                {
                    break;
                }
            }

            // fuelList is never null here; the Any check only skips AddRange when robList gave
            // nothing.
            if (fuelList != null && fuelList.Any())
            {
                // CurrentRobList ends up holding the same row objects that were built in robList,
                // not copies.
                CurrentRobList.AddRange(fuelList);
            }
        }
        
        /// <summary>
        /// The parameters are built at the moment of the click, so they reflect the current ids and
        /// alert flag.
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
        /// Parameters for the from-port services dialog. The alert tab is shown only when
        /// HasFromPortAlert is true; null counts as false.
        /// </summary>
        private Dictionary<string , object> GetFromPortServicesDialog()
        {
            // ParentId is the base wrapper's ID, and a null FromPortId is passed on as null.
            var parameters = new Dictionary<string, object>
            {
                { "ParentId",  this.ID },
                { "PortId",  this.FromPortId },
                { "VesselId",  this.VES_ID },
                { "HasAlertTab", this.HasFromPortAlert.HasValue && this.HasFromPortAlert.Value }
            };
            return parameters;
        }

        /// <summary>
        /// Uses the next port when no destination port is set, in line with IsToPortAlertVisible
        /// also counting the next-port alert. Only HasToPortAlert decides whether the alert tab is
        /// shown.
        /// </summary>
        private Dictionary<string, object> GetToPortServicesDialog()
        {
            // Example: a blank ToPortId with NextPortId set sends NextPortId. If both are blank,
            // NextPortId is still sent, whatever it holds.
            var parameters = new Dictionary<string, object>
            {
                { "ParentId",  this.ID },
                { "PortId", string.IsNullOrWhiteSpace(this.ToPortId) ? this.NextPortId: this.ToPortId },
                { "VesselId",  this.VES_ID },
                { "HasAlertTab", this.HasToPortAlert.HasValue && this.HasToPortAlert.Value }
            };
            return parameters;
        }

        /// <summary>
        /// Agents are loaded only once: after a load sets Agents, later clicks do nothing. A
        /// position id and a vessel id are both needed before any request is made.
        /// </summary>
        private void ShowAgentInformation()
        {
            // While a load is still running, Agents is still null, so a second click passes this
            // guard and starts another load.
            if (this.Agents == null
                && !string.IsNullOrWhiteSpace(this.POS_ID)
                && !string.IsNullOrWhiteSpace(this._vesselId))
            {
                // Fire and forget. The command returns at once, the busy indicator covers the
                // wait, and exceptions other than cancellation are not observed here.
                _ = this.SetAgentInformationAsync();
            }
        }

        /// <summary>
        /// Loads the position list entry for this activity, then fetches up to three agent
        /// companies in parallel and stores the ones that came back.
        /// </summary>
        private async Task SetAgentInformationAsync()
        {
            // Cancels any earlier load before starting a new one, so only the latest request keeps
            // a live token.
            this.ReleaseCurrentCancelationToken();
            // The same token serves the position list call and the agent lookups below, so one
            // cancellation stops both phases.
            var token = this.CreateCurrentCancelationToken();

            // Stays null when the call is cancelled, and in that case no agent lookup is started.
            PoslistDetails poslist = null;
            // The guard in ShowAgentInformation checks _vesselId, but the request is sent with
            // VES_ID.
            var request = new PoslistRequest()
            {
                ActivityId = this.POS_ID,
                VesselId = this.VES_ID
            };
            // Every AddIsBusy is paired with RemoveIsBusy in a finally block, so a failed or
            // cancelled call does not leave the view busy.
            this.AddIsBusy();
            try
            {
                // An exception other than cancellation leaves the method once the finally block
                // has run, so no agent lookup starts.
                poslist = await base.VMService.DataService.SSMarineVoyageReportingAPI
                                                             .GetPosListByVesselAndPosId(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // One lookup per filled agent slot (PosAgent1, PosAgent2, PosAgent3V). An empty slot
            // adds no task, so there may be zero to three.
            var agents = new List<Task<EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails>>();
            // Each slot is checked on its own, so a filled PosAgent2 is still looked up when
            // PosAgent1 is empty.
            if (poslist != null && poslist.PosAgent1 != null)
            {
                agents.Add(base.VMService.DataService.ShipsureMaintainerService
                                                             .GetCompanyEntityDetails(poslist.PosAgent1, token));
            }
            if (poslist != null && poslist.PosAgent2 != null)
            {
                agents.Add(base.VMService.DataService.ShipsureMaintainerService
                                                             .GetCompanyEntityDetails(poslist.PosAgent2, token));
            }
            if (poslist != null && poslist.PosAgent3V != null)
            {
                agents.Add(base.VMService.DataService.ShipsureMaintainerService
                                                             .GetCompanyEntityDetails(poslist.PosAgent3V, token));
            }
            // With no agent slots filled, Agents is never assigned and stays null, so the next
            // click will query again.
            if (agents != null && agents.Any())
            {
                // Busy is marked again for the agent phase and matched by the RemoveIsBusy in the
                // finally block below.
                this.AddIsBusy();
                try
                {
                    // Waits for all lookups together rather than one at a time, so the total wait
                    // is that of the slowest call.
                    await Task.WhenAll(agents.ToArray());
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                if (agents != null && agents.Any())
                {
                    // Lookups that returned null are left out, so Agents may hold fewer entries
                    // than there were slots.
                    this.Agents = agents.Where(task => task.Result != null).Select(task => task.Result).ToList();
                }
            }
        }
        
        /// <summary>
        /// A blank status gives null. A non-blank one is mapped from its stored key to the enum
        /// member name and then parsed. Enum.Parse throws when the key maps to no member.
        /// </summary>
        private PositionListDateStatus? GetPositionListDateStatus(string status)
        {
            // Example: a null, empty or whitespace status returns null without calling
            // EnumsHelper.
            return string.IsNullOrWhiteSpace(status) ? new PositionListDateStatus?() : (PositionListDateStatus)Enum.Parse(typeof(PositionListDateStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PositionListDateStatus),status));
        }

        /// <summary>
        /// Picks the column caption for a port event. Any status other than Actual, including null,
        /// gets the estimated caption. An event type not listed returns null.
        /// </summary>
        private string GetDateHeader(PositionListDateStatus? dateStatus, PortEventType eventType)
        {
            // Example: Berth with Actual gives BTHD, and with Estimated or null gives ETB. EOSP
            // gives E.O.S.P. or ETA, FAOP gives F.A.O.P. or ETS, and Unberth gives UNBTHD or ETD
            // BRTH.
            switch (eventType)
            {
                case PortEventType.Berth:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "BTHD";
                        case PositionListDateStatus.Estimated:
                        default:
                            return "ETB";
                    }
                case PortEventType.EOSP:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "E.O.S.P.";
                        case PositionListDateStatus.Estimated:
                        default:
                            return "ETA";
                    }
                case PortEventType.FAOP:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "F.A.O.P.";
                        case PositionListDateStatus.Estimated:
                        default:
                            return "ETS";
                    }
                case PortEventType.Unberth:
                    switch (dateStatus)
                    {
                        case PositionListDateStatus.Actual:
                            return "UNBTHD";
                        case PositionListDateStatus.Estimated:
                        default:
                            return "ETD BRTH";
                    }
                default:
                    return default;
            }
        }

        /// <summary>
        /// Copies the first two entries from GetTopTwoFuelConsumptionDetails into the two fuel
        /// slots: actual consumption as Item1, charter estimate as Item2. When fewer than two
        /// entries are found, the unused slot keeps whatever value it had before.
        /// </summary>
        public void SetTopTwoFuelCounsumtionDetail()
        {
            // The helper pads its result to at least two entries, so in practice both branches
            // below run and every slot is overwritten on each call.
            var fuelConsumptionsByFuelType = this.GetTopTwoFuelConsumptionDetails();

            //Set first fuel type detail
            if (fuelConsumptionsByFuelType.Count >= 1)
            {
                this.FuelTypeFirstLabel = fuelConsumptionsByFuelType.First().Key;
                this.FuelTypeFirstComsumption = fuelConsumptionsByFuelType.First().Value.Item1;
                this.ChtFuelTypeFirstComsumption = fuelConsumptionsByFuelType.First().Value.Item2;
            }

            //Set second fuel type detail
            if (fuelConsumptionsByFuelType.Count >= 2)
            {
                // Second entry in enumeration order. The dictionary is only ever added to, in the
                // priority order of GetFuelTypeByConsumptionOrder followed by any fill-ins.
                this.FuelTypeSecondLabel = fuelConsumptionsByFuelType.Skip(1).First().Key;
                this.FuelTypeSecondComsumption = fuelConsumptionsByFuelType.Skip(1).First().Value.Item1;
                this.ChtFuelTypeSecondComsumption = fuelConsumptionsByFuelType.Skip(1).First().Value.Item2;
            }
        }

        /// <summary>
        /// Always returns at least two entries. Fuels with real consumption come first, in priority
        /// order, and are padded with fill-ins that may carry null or zero. With two or more
        /// consumed fuels, all of them are returned and the caller uses only the first two.
        /// </summary>
        private Dictionary<string, Tuple<decimal?, decimal?>> GetTopTwoFuelConsumptionDetails()
        {
            // Receives the out flag that GetFuelConsumByFuelType requires. Its value is not used
            // in this method, because padding entries are added whether or not they show
            // consumption.
            bool isConsumption;
	        var  fuelConsumptionsByFuelType = this.GetMappedFuelConsumByFuelTypeInRequiredOrder();
            // Exactly one fuel consumed. DO is added as the partner. If DO is the one consumed,
            // the first other fuel in priority order is added instead, which is always HFO.
            // Example: only GO consumed gives GO then DO; only DO consumed gives DO then HFO.
            if(fuelConsumptionsByFuelType.Count == 1){
                if(!fuelConsumptionsByFuelType.Keys.Contains("DO"))
                {
                    var fuelConsumption = GetFuelConsumByFuelType("DO", out isConsumption);
                    fuelConsumptionsByFuelType.Add(fuelConsumption.Key, fuelConsumption.Value);
                }
                else
                {
                    foreach (var fuelType in GetFuelTypeByConsumptionOrder())
                    {
                        if (!fuelConsumptionsByFuelType.Keys.Contains(fuelType))
                        {
                            var fuelConsumption = GetFuelConsumByFuelType(fuelType, out isConsumption);
                            fuelConsumptionsByFuelType.Add(fuelConsumption.Key, fuelConsumption.Value);
                            break;
                        }
                    }
                }
            }
            else if (fuelConsumptionsByFuelType.Count == 0)
            {
                // With no fuel consumed the dictionary is empty, so both checks pass and the
                // result is HFO then DO, each carrying its zero or null consumption and its
                // charter estimate.
                foreach (var fuelType in new string[] { "HFO", "DO" })
                {
                    if (!fuelConsumptionsByFuelType.Keys.Contains(fuelType))
                    {
                        var fuelConsumption = GetFuelConsumByFuelType(fuelType, out isConsumption);
                        fuelConsumptionsByFuelType.Add(fuelConsumption.Key, fuelConsumption.Value);
                    }
                }
            }
            // With two or more consumed fuels, the dictionary is returned unchanged and may hold
            // up to six entries.
            return fuelConsumptionsByFuelType;
        }

        /// <summary>
        /// Keeps only fuels whose consumption is non-null and non-zero, inserted in priority order.
        /// Keys are unique because each fuel name is visited once.
        /// </summary>
        private Dictionary<string, Tuple<decimal?, decimal?>> GetMappedFuelConsumByFuelTypeInRequiredOrder()
        {
            // Example: FO 12.5, GO 0, LSFO null and DO 3 give HFO then DO. GO is left out because
            // zero does not count.
            var fuelConsumptionsByFuelType = new Dictionary<string, Tuple<decimal?, decimal?>>();
            foreach (var fuelType in GetFuelTypeByConsumptionOrder())
            {
                var fuelConsumption = GetFuelConsumByFuelType(fuelType, out bool isConsumption);
                // The pair is built for every fuel, and only the flag decides whether it is kept.
                if (isConsumption)
                {
                    fuelConsumptionsByFuelType.Add(fuelConsumption.Key, fuelConsumption.Value);
                }
            }
            return fuelConsumptionsByFuelType;
        }

        /// <summary>
        /// Maps a display name to (consumption, charter estimate). The names must match the labels
        /// used in InitialiseFuelDetailList and GetFuelTypeByConsumptionOrder.
        /// </summary>
        private KeyValuePair<string, Tuple<decimal?, decimal?>> GetFuelConsumByFuelType(string fuelType, out bool isConsumption) {
            // Matching is exact and case-sensitive, so "hfo" falls to the default case.
            switch (fuelType)
            {
                case "HFO":
                    // Null and zero both count as no consumption; negative values count as
                    // consumption.
                    isConsumption = this.FOConsumption != null && this.FOConsumption != 0;
                    return new KeyValuePair<string, Tuple<decimal?, decimal?>>(
                        "HFO",
                        new Tuple<decimal?, decimal?>(this.FOConsumption, this.CharterestFoCons)
                    );
                case "GO":
                    isConsumption = this.GOConsumption != null && this.GOConsumption != 0;
                    return new KeyValuePair<string, Tuple<decimal?, decimal?>>(
                        "GO",
                        new Tuple<decimal?, decimal?>(this.GOConsumption, this.CharterestGoCons)
                    );
                // The LFO label reads the LSFO properties.
                case "LFO":
                    isConsumption = this.LSFOConsumption != null && this.LSFOConsumption != 0;
                    return new KeyValuePair<string, Tuple<decimal?, decimal?>>(
                        "LFO",
                        new Tuple<decimal?, decimal?>(this.LSFOConsumption, this.CharterestLsFoCons)
                    );
                case "DO":
                    isConsumption = this.DOConsumption != null && this.DOConsumption != 0;
                    return new KeyValuePair<string, Tuple<decimal?, decimal?>>(
                        "DO",
                        new Tuple<decimal?, decimal?>(this.DOConsumption, this.CharterestDoCons)
                    );
                case "LNG Bunker":
                    isConsumption = this.LNGConsumption != null && this.LNGConsumption != 0;
                    return new KeyValuePair<string, Tuple<decimal?, decimal?>>(
                        "LNG Bunker",
                        new Tuple<decimal?, decimal?>(this.LNGConsumption, this.CharterestLNGCons)
                    );
                case "Cargo Boil Off":
                    isConsumption = this.LNGCargoConsumption != null && this.LNGCargoConsumption != 0;
                    // Cargo boil-off is paired with the same charter LNG estimate as LNG Bunker;
                    // no separate charter figure is used for cargo.
                    return new KeyValuePair<string, Tuple<decimal?, decimal?>>(
                        "Cargo Boil Off",
                        new Tuple<decimal?, decimal?>(this.LNGCargoConsumption, this.CharterestLNGCons)
                    );
                // An unknown name yields a pair with a null key. Adding that pair to a dictionary
                // would throw, so callers pass only the names listed here.
                default:
                    isConsumption = false;
                    return default;
            }
        }

        /// <summary>
        /// Priority order for choosing which fuels fill the two consumption slots. A new list is
        /// returned on every call.
        /// </summary>
        private List<string> GetFuelTypeByConsumptionOrder()
        {
            // Example: with GO and DO both consumed, GO fills the first slot and DO the second,
            // because GO comes before DO here; HFO would lead if it were consumed too.
            return new List<string>
            {
                "HFO",
                "GO",
                "LFO",
                "DO",
                "LNG Bunker",
                "Cargo Boil Off",
            };
        }

        /// <summary>
        /// Opens the speed order dialog read-only for this position. VesselDetail and
        /// VoyageActivity are passed as null, leaving the dialog to work from the ids.
        /// </summary>
        private void ViewDailySpeedOrders()
        {
            // VES_ID, POS_ID and CharterId come from the entity. With no entity they are all null
            // and are sent as null.
            var parameters = new Dictionary<string, object>
            {
                { "VesselId", this.VES_ID },
                { "PositionId", this.POS_ID },
                { "CharterId", this.CharterId },
                { "ParentId", this.ID },
                { "VesselDetail", null },
                { "VoyageActivity", null },
                { "IsEditable", false }
            };
            // Opened through the voyage-reporting navigation service with this view's own
            // navigation context.
            base.VMService.ModuleNavigationService.VoyageReporting.OpenDialoguespeedorder(base.NavigationContext, parameters);
        }

        /// <summary>
        /// The voyage speed order view uses its own key names (PosId, VoyId), which differ from the
        /// daily dialog's PositionId.
        /// </summary>
        private void ViewVoyageSpeedOrders()
        {
            // VoyId comes from the entity and is null when there is none.
            var parameters = new Dictionary<string, object>
            {
                { "VesselId", this.VES_ID },
                { "PosId", this.POS_ID },
                { "VoyId", this.VoyId }
            };
            base.VMService.ModuleNavigationService.VoyageReporting.OpenViewSpeedOrderDialog(base.NavigationContext, parameters);
        }

        /// <summary>
        /// Child row view models are cleaned before their lists are dropped. Agents are plain
        /// models and are only cleared. The base cleanup runs last, after this class's own state is
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            // The dialog commands are released first. ShowAgentInformationCommand is released at
            // the end, just before the base cleanup.
            _openFromPortServicesCommand = null;
            _openToPortServicesCommand = null;
            _viewDailySpeedOrdersCommand = null;
            _viewVoyageSpeedOrdersCommand = null;
            // Lookup rows hold no view models, so this list is only emptied and released.
            if (_robSortingList != null)
            {
                _robSortingList.Clear();
                _robSortingList = null;
            }
            if (_agents != null)
            {
                // Clearing before releasing also empties the list for anything else that still
                // holds the same object, such as a bound view.
                _agents.Clear();
                _agents = null;
            }
            if (_badWeatherDetails != null)
            {
                // The cast picks up the BaseViewModel cleanup for these rows.
                _badWeatherDetails.ForEach(x => x.Cleanup());
                _badWeatherDetails.Clear();
                _badWeatherDetails = null;
            }
            if (_currentRobList != null)
            {
                // Each ROB row is cleaned up, then the list is emptied and released.
                _currentRobList.ForEach(x => x.Cleanup());
                _currentRobList.Clear();
                _currentRobList = null;
            }
            if (_freshWaterList != null)
            {
                _freshWaterList.ForEach(x => x.Cleanup());
                _freshWaterList.Clear();
                _freshWaterList = null;
            }
            if (_wastList != null)
            {
                _wastList.ForEach(x => x.Cleanup());
                _wastList.Clear();
                _wastList = null;
            }
            _showAgentInformationCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Derives the display-only values once the entity is set: icon, bad-weather rows,
        /// freshwater and waste lists, security level, date captions and fuel summaries. The order
        /// matters only at the end, where both fuel summaries read the ROB and consumption figures
        /// already on the entity.
        /// </summary>
        private void OnInitialised()
        {
            // A blank profile type shows the tanker icon. A non-blank one must map to a
            // VesselProfileType member, or Enum.Parse throws.
            VesselProfileTypeIcon = string.IsNullOrWhiteSpace(VesselProfileType)
                ? EnumsHelper.GetDescription(VesselProfileTypeEnum.Tanker)
                : EnumsHelper.GetDescription((VesselProfileTypeEnum)Enum.Parse(typeof(VesselProfileTypeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(VesselProfileTypeEnum), VesselProfileType)));

            // A sea passage needs a position id and the plan id "SP". Every other activity with a
            // position id is treated as a port stay.
            var isSeaPassage = !string.IsNullOrWhiteSpace(POS_ID) && PLA_ID == "SP";
            if (isSeaPassage)
            {
                // For a sea passage, only weather rows flagged as a break in passage or a
                // bad-weather alert are shown. With no rows, BadWeatherDetails is null rather than
                // empty.
                BadWeatherDetails = (Entity != null && Entity.WeatherDetail != null && Entity.WeatherDetail.Any())
                    ? Entity.WeatherDetail
                        .Where(obj => obj.IsBreakInPassage || obj.BadWeatherAlert)
                        .Select(obj => new VoyageActivityBadWeatherDetailViewModel(obj, NavigationContext))
                        .ToList()
                    : null;
                if (Entity != null)
                {
                    // Once EOSP is actual, the distance travelled replaces the planned total. This
                    // writes to the entity directly, so it neither marks the report dirty nor
                    // raises TotalDistance.
                    Entity.TotalDistance = EospStatus == EnumsHelper.GetKeyValue(PositionListDateStatus.Actual) ? DistanceTravelled : Entity.TotalDistance;
                }
            }
            else if (!string.IsNullOrWhiteSpace(POS_ID))
            {
                // Port-stay branch. The list is built from the flags, so it is empty but not null
                // when neither IsDelay nor IsPortBadWeather is true. With no POS_ID at all,
                // neither branch runs and BadWeatherDetails keeps its earlier value.
                var badWeatherDetails = new List<VoyageActivityBadWeatherDetailViewModel>();
                if (IsDelay == true)
                {
                    // Both distances are set to 0 explicitly for these rows, which are built from
                    // flags and not from stored weather data.
                    var delayDetail = new VoyageActivityBadWeatherDetail
                    {
                        DistanceOnPassage = 0m,
                        DistanceLog = 0m,
                        IsBreakInPassage = IsDelay.GetValueOrDefault()
                    };
                    // These rows get PosId and PlaId set by hand, since they are not built from
                    // stored weather data that would carry them.
                    badWeatherDetails.Add(new VoyageActivityBadWeatherDetailViewModel(delayDetail, NavigationContext, false) { PosId = POS_ID, PlaId = PLA_ID });
                }
                // Example: IsDelay and IsPortBadWeather both true give two rows, the second with
                // DistanceLog 5. IsPortBadWeather alone gives one row with DistanceLog 0.
                if (IsPortBadWeather == true)
                {
                    var weatherDetail = new VoyageActivityBadWeatherDetail
                    {
                        DistanceOnPassage = 0m,
                        DistanceLog = IsDelay == true ? 5m : 0m,
                        BadWeatherAlert = IsPortBadWeather.GetValueOrDefault()
                    };
                    // The third argument is false, as for the delay row, while stored weather rows
                    // use the two-argument constructor.
                    badWeatherDetails.Add(new VoyageActivityBadWeatherDetailViewModel(weatherDetail, NavigationContext, false) { PosId = POS_ID, PlaId = PLA_ID });
                }
                BadWeatherDetails = badWeatherDetails;
            }

            // Both lists are rebuilt from the current figures on every run: two fresh water rows
            // and one waste row.
            FreshWaterList = new List<RobDetailViewModel>
            {
                new RobDetailViewModel("Dom.", DomesticFWRob, FWDomesticCapacity),
                new RobDetailViewModel("Tech.", TechnicalFWRob, FWTechnicalCapacity)
            };
            // Waste shows only sludge. The bilge, slops and sewage figures are not listed here.
            WasteList = new List<RobDetailViewModel>
            {
                new RobDetailViewModel("Sludge", SludgeRob, SludgeCapacity)
            };

            // Stored values "Level-1" to "Level-3" are shortened to the bare digit. Any other
            // value, including null, is left as it is.
            switch (SecurityLevel)
            {
                // Written through the SecurityLevel setter, so the shortening changes the entity
                // and calls AddConditionalIsDirty when the value differs. The TotalDistance write
                // above goes to the entity directly instead.
                case "Level-1":
                    SecurityLevel = "1";
                    break;
                case "Level-2":
                    SecurityLevel = "2";
                    break;
                case "Level-3":
                    SecurityLevel = "3";
                    break;
            }

            // The EOSP status is parsed once and reused below for the sea passage caption.
            var eospStatus = GetPositionListDateStatus(EospStatus);
            // Each status is a stored key that GetPositionListDateStatus turns into the enum. If
            // one of these parses throws, OnInitialised stops, leaving the remaining headers and
            // both fuel summaries unset.
            EospDateHeader = GetDateHeader(eospStatus, PortEventType.EOSP);
            FaopDateHeader = GetDateHeader(GetPositionListDateStatus(FaopStatus), PortEventType.FAOP);
            BerthDateHeader = GetDateHeader(GetPositionListDateStatus(BerthStatus), PortEventType.Berth);
            UnBerthDateHeader = GetDateHeader(GetPositionListDateStatus(UnBerthStatus), PortEventType.Unberth);

            // For a port stay neither branch runs, so EospSeapassageHeader keeps its earlier
            // value. The same holds for a sea passage whose status is neither Actual nor
            // Estimated.
            if (isSeaPassage && eospStatus.HasValue && eospStatus.Value == PositionListDateStatus.Actual)
            {
                // Gives the enum member name "EOSP", without the dots used in EospDateHeader.
                EospSeapassageHeader = PortEventType.EOSP.ToString();
            }
            else if (isSeaPassage && (!eospStatus.HasValue || eospStatus.Value == PositionListDateStatus.Estimated))
            {
                EospSeapassageHeader = "ETA";
            }

            // Runs on every initialisation. Fuel slots not filled on this pass keep their earlier
            // values.
            SetTopTwoFuelCounsumtionDetail();
            // Rebuilds CurrentRobList from the ROB figures and _robSortingList as they stand at
            // this moment.
            InitialiseFuelDetailList();
        }
        #endregion Methods

        /// <summary>
        /// Unlike the entity-backed ids, this setter has no equality check. It stores and raises on
        /// every assignment and never marks the report dirty.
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

        /// <summary>
        /// The caption setters store and raise on every assignment, with no equality check.
        /// OnInitialised is what writes them.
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
        /// Holds the description text of the vessel profile enum member chosen in OnInitialised.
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
        /// Assigning a new list raises one change. The list itself is a plain List, so later edits
        /// to it raise nothing.
        /// </summary>
        public List<EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails> Agents
        {
            get { return _agents; }
            set
            {
                _agents = value;
                RaisePropertyChanged(() => Agents);
            }
        }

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
        /// InitialiseFuelDetailList assigns a new empty list here, which raises the change, and
        /// then fills it with AddRange, which raises nothing of its own.
        /// </summary>
        public List<RobDetailViewModel> CurrentRobList
        {
            get { return _currentRobList; }
            set
            {
                _currentRobList = value;
                RaisePropertyChanged(() => CurrentRobList);
            }
        }

        public List<RobDetailViewModel> FreshWaterList
        {
            get { return _freshWaterList; }
            set
            {
                _freshWaterList = value;
                RaisePropertyChanged(() => FreshWaterList);
            }
        }

        /// <summary>
        /// The six fuel-slot properties store and raise on every assignment, and
        /// SetTopTwoFuelCounsumtionDetail is what writes them.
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
        /// Sent as VesselId to the port services dialogs, both speed order dialogs and the position
        /// list request.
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

        /// <summary>
        /// Decides the OnInitialised branch together with PLA_ID, and is sent as the position id to
        /// the agent request and the speed order dialogs.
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
        /// Compared with "SP" using case-sensitive string equality in OnInitialised, so "sp" is
        /// treated as a port stay.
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
        /// A stored key, not an enum name. OnInitialised parses it for the EOSP captions and
        /// compares it with the Actual key when deciding whether to replace TotalDistance.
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
        /// Example: a stored "Level-2" reads "2" after initialisation, while "Level-4" or "level-2"
        /// stay as they are, because the switch matches exact strings only.
        /// </summary>
        public string SecurityLevel
        {
            get { return Entity != null ? Entity.SecurityLevel : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SecurityLevel, value))
                    {
                        Entity.SecurityLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SecurityLevel);
                }
            }
        }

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
        /// Sent as the fallback port for the to-port services dialog.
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

        /// <summary>
        /// Sent as VoyId to the voyage speed order view.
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
        /// Sent as CharterId to the daily speed order dialog.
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

        private List<RobDetailViewModel> _wasteList;
        /// <summary>
        /// Unlike the other view-only lists here, this one is assigned through Set rather than by a
        /// direct store and raise.
        /// </summary>
        public List<RobDetailViewModel> WasteList
        {
            get { return _wasteList; }
            set { Set(() => WasteList, ref _wasteList, value); }
        }
    }
}
