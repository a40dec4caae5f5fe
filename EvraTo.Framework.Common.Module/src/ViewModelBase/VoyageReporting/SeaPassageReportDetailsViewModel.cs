/*
 * Wraps one sea passage report entity for binding. Nearly every property reads and writes through
 * to the entity: it returns a default when no entity is set, marks the wrapper dirty only on a
 * real change, and raises a change notification on every set. Construction derives the route
 * change message and the summed other consumption from the loaded entity. Private checks compare
 * reported speed, wind speed and per-day fuel rates with charter figures to set error flags and
 * per-column consumption errors. Commands open dialogs through the module navigation service, two
 * of them after querying event verification details under a cancellation token, and Cleanup
 * releases the cached results, commands and columns before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using DataCorrectionLogActionType = EvraTo.DataServices.Shared.Enumerations.Marine.SignalR.DataCorrectionLogActionType;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class SeaPassageReportDetailsViewModel : BaseEntityWrapper<Contracts.Custom.VoyageReporting.SeaPassageReportDetails>
    {
        /// <summary>
        /// Verification details fetched by GetViewNameAsync on every run of the wizard command;
        /// they decide which dialog, if any, opens. It is kept apart from VerificationDetails, so a
        /// wizard lookup never replaces the details bound to the view.
        /// </summary>
        private EventVerificationDetailsResponseViewModel _wizardData;
        /// <summary>
        /// Fuel grid columns. The constructor assigns the caller's collection directly, and
        /// SetColumnList replaces it with read-only copies.
        /// </summary>
        private SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> _columns;
        /// <summary>
        /// Computed once in OnInitialised. Later changes to SpaRouteChanged or
        /// PositionListActivityType do not rebuild it.
        /// </summary>
        private string _routeChangedMessage;
        /// <summary>
        /// Tri-state. While it is null, CheckEventError takes neither branch and leaves both error
        /// flags as they were.
        /// </summary>
        private bool? _isBallastActivity;
        private decimal? _otherConsumption;
        /// <summary>
        /// Positive other-consumption entries found in OnInitialised. It stays null when the entity
        /// holds no entry of that attribute type, and becomes an empty list when such entries exist
        /// but none is above zero.
        /// </summary>
        private List<PortEventAttributeData> _otherConsumptionList;
        /// <summary>
        /// Null until the first successful verification query and again after Cleanup.
        /// GetVerificationDetailsAsync queries only while this is null, so the details are loaded
        /// at most once per lifetime.
        /// </summary>
        private EventVerificationDetailsResponseViewModel _verificationDetails;

        /// <summary>
        /// Wraps a loaded sea passage activity; the fuel columns are shared with the owning list.
        /// </summary>
        public SeaPassageReportDetailsViewModel(Contracts.Custom.VoyageReporting.SeaPassageReportDetails entity, EvraTo.Framework.Common.Services.INavigationContext context, SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> columns)
            : base(entity, context, false, true, true)
        {
            // Assigned to the field rather than through Columns, so no change notification is
            // raised while the object is still being built.
            _columns = columns;
            // OnInitialised reads Entity.FuelConsumptions without the null test the property
            // accessors use, so it needs an entity in place once the base constructor has run.
            OnInitialised();
        }
        /// <summary>
        /// Pattern shared by the entity-backed properties below. With no entity, the getter yields
        /// the type's default and the setter does nothing. Otherwise the value is written and the
        /// dirty state updated only when Equals reports a difference, and the notification is
        /// raised on every set, including an unchanged one.
        /// </summary>
        public DateTime? Date
        {
            get => Entity != null ? Entity.Date : default;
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

        public float? Course
        {
            get => Entity != null ? Entity.Course : default;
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
        public float? Distance
        {
            get => Entity != null ? Entity.Distance : default;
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
            get => Entity != null ? Entity.DistanceToGo : default;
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
        /// CheckEventError compares this value with the ballast or loaded charter speed. A null
        /// speed never raises the average speed error.
        /// </summary>
        public float? Speed
        {
            get => Entity != null ? Entity.Speed : default;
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
        public float? Rpm
        {
            get => Entity != null ? Entity.Rpm : default;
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
        public float? TrueSlip
        {
            get => Entity != null ? Entity.TrueSlip : default;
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
        public float? Fo
        {
            get => Entity != null ? Entity.Fo : default;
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
        public float? Lsfo
        {
            get => Entity != null ? Entity.Lsfo : default;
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
        public float? Do
        {
            get => Entity != null ? Entity.Do : default;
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
        public float? Go
        {
            get => Entity != null ? Entity.Go : default;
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
        /// Declared without a question mark, so with no entity the getter falls back to 0 rather
        /// than null. The same holds for the other plain float properties, such as the gas figures
        /// and BreakDistance.
        /// </summary>
        public float FreshWaterConsumptionDomestic
        {
            get => Entity != null ? Entity.FreshWaterConsumptionDomestic : 0;
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both floats and uses float.Equals, which treats NaN as equal to
                    // NaN. Setting NaN over NaN therefore does not mark the wrapper dirty.
                    if (!Equals(Entity.FreshWaterConsumptionDomestic, value))
                    {
                        Entity.FreshWaterConsumptionDomestic = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreshWaterConsumptionDomestic);
                }
            }
        }
        public float FreshWaterConsumptionTechnial
        {
            get => Entity != null ? Entity.FreshWaterConsumptionTechnial : 0;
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
        public float? FWDomesticROB
        {
            get => Entity != null ? Entity.FWDomesticROB : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FWDomesticROB, value))
                    {
                        Entity.FWDomesticROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FWDomesticROB);
                }
            }
        }

        public float? FWTechnicalROB
        {
            get => Entity != null ? Entity.FWTechnicalROB : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FWTechnicalROB, value))
                    {
                        Entity.FWTechnicalROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FWTechnicalROB);
                }
            }
        }

        public float? GeneralLubOilConsumption
        {
            get => Entity != null ? Entity.GeneralLubOilConsumption : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralLubOilConsumption, value))
                    {
                        Entity.GeneralLubOilConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GeneralLubOilConsumption);
                }
            }
        }

        public float LiquefiedNaturalGas
        {
            get => Entity != null ? Entity.LiquefiedNaturalGas : 0;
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

        public float LiquefiedNaturalGasCargo
        {
            get => Entity != null ? Entity.LiquefiedNaturalGasCargo : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LiquefiedNaturalGasCargo, value))
                    {
                        Entity.LiquefiedNaturalGasCargo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LiquefiedNaturalGasCargo);
                }
            }
        }

        /// <summary>
        /// CheckEventError uses this value when IsBallastActivity is false. A null or non-positive
        /// value switches the speed check off for loaded passages.
        /// </summary>
        public float? SpeedCharterRequirementLoaded
        {
            get => Entity != null ? Entity.SpeedCharterRequirementLoaded : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpeedCharterRequirementLoaded, value))
                    {
                        Entity.SpeedCharterRequirementLoaded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpeedCharterRequirementLoaded);
                }
            }
        }

        /// <summary>
        /// CheckEventError uses this value when IsBallastActivity is true. As with the loaded
        /// figure, a null, zero or negative value disables the speed check.
        /// </summary>
        public float? SpeedCharterRequirementBallast
        {
            get => Entity != null ? Entity.SpeedCharterRequirementBallast : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpeedCharterRequirementBallast, value))
                    {
                        Entity.SpeedCharterRequirementBallast = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpeedCharterRequirementBallast);
                }
            }
        }

        public float? FoCharterRequirementLoaded
        {
            get => Entity != null ? Entity.FoCharterRequirementLoaded : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FoCharterRequirementLoaded, value))
                    {
                        Entity.FoCharterRequirementLoaded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FoCharterRequirementLoaded);
                }
            }
        }

        public float? FoCharterRequirementBallast
        {
            get => Entity != null ? Entity.FoCharterRequirementBallast : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FoCharterRequirementBallast, value))
                    {
                        Entity.FoCharterRequirementBallast = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FoCharterRequirementBallast);
                }
            }
        }

        public float? LsfoCharterRequirementLoaded
        {
            get => Entity != null ? Entity.LsfoCharterRequirementLoaded : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LsfoCharterRequirementLoaded, value))
                    {
                        Entity.LsfoCharterRequirementLoaded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LsfoCharterRequirementLoaded);
                }
            }
        }

        public float? LsfoCharterRequirementBallast
        {
            get => Entity != null ? Entity.LsfoCharterRequirementBallast : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LsfoCharterRequirementBallast, value))
                    {
                        Entity.LsfoCharterRequirementBallast = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LsfoCharterRequirementBallast);
                }
            }
        }

        public float? DoCharterRequirementLoaded
        {
            get => Entity != null ? Entity.DoCharterRequirementLoaded : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoCharterRequirementLoaded, value))
                    {
                        Entity.DoCharterRequirementLoaded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DoCharterRequirementLoaded);
                }
            }
        }

        public float? DoCharterRequirementBallast
        {
            get => Entity != null ? Entity.DoCharterRequirementBallast : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoCharterRequirementBallast, value))
                    {
                        Entity.DoCharterRequirementBallast = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DoCharterRequirementBallast);
                }
            }
        }

        public float? GoCharterRequirementLoaded
        {
            get => Entity != null ? Entity.GoCharterRequirementLoaded : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoCharterRequirementLoaded, value))
                    {
                        Entity.GoCharterRequirementLoaded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GoCharterRequirementLoaded);
                }
            }
        }

        public float? GoCharterRequirementBallast
        {
            get => Entity != null ? Entity.GoCharterRequirementBallast : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GoCharterRequirementBallast, value))
                    {
                        Entity.GoCharterRequirementBallast = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GoCharterRequirementBallast);
                }
            }
        }

        /// <summary>
        /// Decimal, unlike the other reported figures, so GetWindForceError compares it with the
        /// decimal limit without any float conversion.
        /// </summary>
        public decimal? WindSpeed
        {
            get => Entity != null ? Entity.WindSpeed : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WindSpeed, value))
                    {
                        Entity.WindSpeed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WindSpeed);
                }
            }
        }

        public float? FOROB
        {
            get => Entity != null ? Entity.FOROB : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FOROB, value))
                    {
                        Entity.FOROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FOROB);
                }
            }
        }
        public float? LSFOROB
        {
            get => Entity != null ? Entity.LSFOROB : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LSFOROB, value))
                    {
                        Entity.LSFOROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LSFOROB);
                }
            }
        }
        public float? GOROB
        {
            get => Entity != null ? Entity.GOROB : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GOROB, value))
                    {
                        Entity.GOROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GOROB);
                }
            }
        }
        public float? DOROB
        {
            get => Entity != null ? Entity.DOROB : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DOROB, value))
                    {
                        Entity.DOROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DOROB);
                }
            }
        }

        public float? LNGROB
        {
            get => Entity != null ? Entity.LNGROB : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LNGROB, value))
                    {
                        Entity.LNGROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LNGROB);
                }
            }
        }

        public float? LNGCargoROB
        {
            get => Entity != null ? Entity.LNGCargoROB : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LNGCargoROB, value))
                    {
                        Entity.LNGCargoROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LNGCargoROB);
                }
            }
        }

        public float LNG
        {
            get => Entity != null ? Entity.LNG : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LNG, value))
                    {
                        Entity.LNG = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LNG);
                }
            }
        }

        public float LNGCargo
        {
            get => Entity != null ? Entity.LNGCargo : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LNGCargo, value))
                    {
                        Entity.LNGCargo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LNGCargo);
                }
            }
        }

        public float? LNGCharterRequirementLoaded
        {
            get => Entity != null ? Entity.LNGCharterRequirementLoaded : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LNGCharterRequirementLoaded, value))
                    {
                        Entity.LNGCharterRequirementLoaded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LNGCharterRequirementLoaded);
                }
            }
        }

        public float? LNGCharterRequirementBallast
        {
            get => Entity != null ? Entity.LNGCharterRequirementBallast : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LNGCharterRequirementBallast, value))
                    {
                        Entity.LNGCharterRequirementBallast = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LNGCharterRequirementBallast);
                }
            }
        }

        public float BreakDistance
        {
            get => Entity != null ? Entity.BreakDistance : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BreakDistance, value))
                    {
                        Entity.BreakDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BreakDistance);
                }
            }
        }

        public float? AuxLubOilConsumption
        {
            get => Entity != null ? Entity.AuxLubOilConsumption : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxLubOilConsumption, value))
                    {
                        Entity.AuxLubOilConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxLubOilConsumption);
                }
            }

        }

        public float? CloLubOilConsumption
        {
            get => Entity != null ? Entity.CloLubOilConsumption : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloLubOilConsumption, value))
                    {
                        Entity.CloLubOilConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloLubOilConsumption);
                }
            }

        }

        public float? CrankLubOilConsumption
        {
            get => Entity != null ? Entity.CrankLubOilConsumption : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrankLubOilConsumption, value))
                    {
                        Entity.CrankLubOilConsumption = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrankLubOilConsumption);
                }
            }

        }

        public bool? IsNoonIncomplete
        {
            get => Entity != null ? Entity.IsNoonIncomplete : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNoonIncomplete, value))
                    {
                        Entity.IsNoonIncomplete = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNoonIncomplete);
                }
            }
        }

        /// <summary>
        /// Read only in OnInitialised to choose RouteChangedMessage. Setting it afterwards marks
        /// the wrapper dirty but leaves the message unchanged.
        /// </summary>
        public bool? SpaRouteChanged
        {
            get => Entity != null ? Entity.SpaRouteChanged : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpaRouteChanged, value))
                    {
                        Entity.SpaRouteChanged = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpaRouteChanged);
                }
            }
        }

        public decimal? OtherDistance
        {
            get => Entity != null ? Entity.OtherDistance : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherDistance, value))
                    {
                        Entity.OtherDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OtherDistance);
                }
            }
        }
        /// <summary>
        /// The commands are created on first access and cached, so every binding receives the same
        /// instance. Cleanup clears the verification, wizard and correction history caches, so
        /// reading those properties afterwards builds new instances.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _dailySpeedOrderCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _openVerificationDetailsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _openEventVerificationWizardCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _showDataCorrectionHistoryCommand;

        /// <summary>
        /// No CanExecute delegate is supplied, so RelayCommand always reports the command as
        /// enabled. The same holds for the three commands below.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand DailySpeedOrderCommand
        {
            get
            {
                return _dailySpeedOrderCommand ?? (_dailySpeedOrderCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenDailySpeedOrderDailogue));
            }
        }
        /// <summary>
        /// Fills VerificationDetails. Once a query has succeeded, later runs return without calling
        /// the data service.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand OpenVerificationDetailsCommand
        {
            get
            {
                return _openVerificationDetailsCommand ?? (_openVerificationDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(GetVerificationDetails));
            }
        }

        /// <summary>
        /// Queries verification details afresh on every run and picks the dialog from what the
        /// response reports.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand OpenEventVerificationWizardCommand
        {
            get
            {
                return _openEventVerificationWizardCommand ?? (_openEventVerificationWizardCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OpenEventVerificationWizardDetails));
            }
        }

        /// <summary>
        /// Opens the edit history of data corrections for this sea passage activity.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ShowDataCorrectionHistoryCommand
        {
            get => _showDataCorrectionHistoryCommand ?? (_showDataCorrectionHistoryCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowDataCorrectionHistory));
        }

        /// <summary>
        /// Derives the two display values that depend on the loaded entity. It runs once from the
        /// constructor, so neither value follows later edits to the underlying properties.
        /// </summary>
        private void OnInitialised()
        {
            // Three outcomes. SpaRouteChanged true with an activity type equal to the key value of
            // WeatherRoutingByThirdParty gives the third-party message. True with any other type
            // gives the weather message. Null or false gives an empty string.
            RouteChangedMessage = SpaRouteChanged.HasValue && SpaRouteChanged.Value ?
                PositionListActivityType == EnumsHelper.GetKeyValue(SeaPassageActivityType.WeatherRoutingByThirdParty) ?
                "The route has been planned as per the third party weather update." : "The planned route has been changed due to weather."
                : "";
            // The Any test only checks that the attribute type is present. The filter below also
            // drops zero, negative and null values, because a null fails the greater-than-zero
            // comparison.
            if (Entity.FuelConsumptions != null && Entity.FuelConsumptions.Any(a => a.AttributeType == "GLAS00000455"))
            {
                OtherConsumptionList = Entity.FuelConsumptions.Where(a => a.AttributeType == "GLAS00000455" && a.Value > 0).ToList();
                // Example: entries of 2.5, 0 and 1.5 give a list of two entries and a total of
                // 4.0. Entries that are all 0 give an empty list, and the total falls back to null
                // instead of 0.
                OtherConsumption = OtherConsumptionList != null && OtherConsumptionList.Any() ? OtherConsumptionList.Sum(x => x.Value) : default(decimal?);
            }
        }

        /// <summary>
        /// Sets the average speed and wind flags from the ballast or loaded charter speed. Both
        /// branches need a non-blank TimeSailed, and when either condition fails, the flags keep
        /// their previous values instead of being reset to false.
        /// </summary>
        private void CheckEventError()
        {
            if (IsBallastActivity == true && !string.IsNullOrWhiteSpace(TimeSailed))
            {
                // Example: a ballast passage with Speed 11.5 against a ballast charter speed of 12
                // sets the flag. Speed 12 does not, because the test is strictly below.
                IsAverageSpeedError = GetSpeedError(Speed, SpeedCharterRequirementBallast);
                IsWindForceError = GetWindForceError();
            }
            else if (IsBallastActivity == false && !string.IsNullOrWhiteSpace(TimeSailed))
            {
                IsAverageSpeedError = GetSpeedError(Speed, SpeedCharterRequirementLoaded);
                IsWindForceError = GetWindForceError();
            }
        }
        /// <summary>
        /// Turns a quantity reported over the sailed time into a per-day rate and reports true when
        /// that rate exceeds the charter figure. A blank TimeSailed, a null value, or a null, zero
        /// or negative charter figure all yield false.
        /// </summary>
        private bool GetParameterError(float? parameterValue, float? charterParameterValue)
        {
            var splitTime = TimeSailed?.Split(':')?.ToList();
            TimeSpan sailedTime = new TimeSpan();
            // Split always returns at least one element for a non-null string, so this check
            // guards against a null, empty or blank TimeSailed.
            if (!string.IsNullOrWhiteSpace(TimeSailed) && splitTime != null && splitTime.Any())
            {
                // Precondition: TimeSailed holds hours and minutes separated by a colon.
                // Convert.ToInt16 throws FormatException on non-numeric parts. Hours are not
                // limited to 23, so "30:00" gives 30 total hours.
                sailedTime = new TimeSpan(Convert.ToInt16(splitTime[0]), Convert.ToInt16(splitTime[1]), 0);
                // Example: a value of 41 over "20:30" is 41 / 20.5 = 2.0 per hour. With "00:00", a
                // positive value divides to infinity and a zero value to NaN.
                float? parameter = (float?)(parameterValue / sailedTime.TotalHours);
                // Continuing the example: 2.0 × 24 = 48 per day, which is above a charter figure
                // of 45, so the result is true. An infinite rate is also true, and a NaN rate is
                // false because every comparison with NaN fails.
                return charterParameterValue > 0 && (parameter * 24) > charterParameterValue;
            }
            else
                return false;

        }
        /// <summary>
        /// Strictly below the charter speed counts as an error, so a speed equal to the charter
        /// passes. A null speed, or a charter speed that is null or not above zero, gives false.
        /// </summary>
        private bool GetSpeedError(float? speed, float? charterSpeed)
        {
            return speed != null && charterSpeed > 0 && speed < charterSpeed;
        }

        /// <summary>
        /// The wind is in error when the reported wind speed is above the charter's good weather
        /// limit, Beaufort force 4 (16 knots). A null wind speed never raises the flag.
        /// </summary>
        private bool GetWindForceError()
        {
            return WindSpeed != null && WindSpeed > GoodWeatherWindSpeedLimit;
        }

        /// <summary>
        /// Decimal literal, so the comparison in GetWindForceError stays in decimal arithmetic.
        /// </summary>
        private const decimal GoodWeatherWindSpeedLimit = 16M;

        /// <summary>
        /// Backing fields for the error flags. CheckEventError writes the first two through their
        /// properties, so the view is notified.
        /// </summary>
        private bool _isAverageSpeedError;
        private bool _isWindForceError;
        private bool _isFOError;
        private bool _IsLSFOError;
        private bool _isDOError;
        private bool _isGOError;
        private bool _isLNGError;
        private bool _isLNGCargoError;

        /// <summary>
        /// The values are read when the command runs, so the dialog receives the identifiers as
        /// they stand at that moment. Entity.CharterId is read without the null fallback that
        /// VesselId and PositionListId use. IsEditable carries the vessel-view rule from
        /// _isEditable.
        /// </summary>
        private void OpenDailySpeedOrderDailogue()
        {
            var data = new Dictionary<string, object>
            {
                { "VesselId", VesselId },
                { "PositionId", PositionListId },
                { "CharterId", Entity.CharterId },
                { "VoyageActivity", "" },
                { "ParentId", ID },
                { "VesselDetail", "" },
                { "IsEditable", _isEditable }
            };

            VMService.ModuleNavigationService.VoyageReporting.OpenDialoguespeedorder(NavigationContext, data);
        }
        /// <summary>
        /// Rebuilds the fuel grid from a template column set and fills each cell from the entity's
        /// fuel entries. Consumption cells are matched and error-checked against the charter, while
        /// ROB cells receive only their value.
        /// </summary>
        private void SetColumnList(SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> genericColumns)
        {
            // A null or empty template leaves the current Columns and their values untouched.
            if (genericColumns != null && genericColumns.Any())
            {
                if (Columns != null)
                {
                    // The old collection is emptied in place before the property points at the new
                    // one, so any other holder of that same instance sees it cleared.
                    Columns.Clear();
                }
                // Each copy takes this activity's VesselId and is forced read-only. Grouping,
                // header and template fields are copied unchanged, and CellValue is not copied but
                // filled below.
                Columns = new SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>(NavigationContext,
                    genericColumns.Select(x => new BunkeringFuelAdditionalColumn(NavigationContext)
                    {
                        VesselId = VesselId,
                        Identifier = x.Identifier,
                        PlkId = x.PlkId,
                        PlkDescription = x.PlkDescription,
                        PlkName = x.PlkName,
                        Header = x.Header,
                        HeaderGroupNameWrapping = x.HeaderGroupNameWrapping,
                        HeaderGroupName = x.HeaderGroupName,
                        HeaderGroupText = x.HeaderGroupText,
                        ContentTemplate = x.ContentTemplate,
                        IsReadOnly = true
                    }));

                //setting the values.
                if (Columns != null && Columns.Any() && Entity.FuelConsumptions != null && Entity.FuelConsumptions.Any(a => a.AttributeType == EnumsHelper.GetKeyValue(ConsumptionCategoryAttribute.Consumption) || a.AttributeType == EnumsHelper.GetKeyValue(ConsumptionCategoryAttribute.ROB)))
                {
                    // Reached only when at least one fuel entry is a consumption or ROB attribute.
                    // Otherwise no cell value is assigned.
                    foreach (var item in Columns)
                    {
                        // Columns are told apart by HeaderGroupName. Only the two group names
                        // tested here receive values, and columns in any other group are skipped.
                        if (item != null && !string.IsNullOrWhiteSpace(item.HeaderGroupName) && item.HeaderGroupName == "ConsumptionGroup")
                        {
                            // The filter is re-run for each consumption column. If several entries
                            // share the RobType that matches the column's Identifier, the last one
                            // overwrites the earlier ones.
                            foreach (var attributeData in Entity.FuelConsumptions.Where(a => a.AttributeType == EnumsHelper.GetKeyValue(ConsumptionCategoryAttribute.Consumption))?.ToList())
                            {
                                if (attributeData.RobType == item.Identifier)
                                {
                                    // A null entry value is shown as 0.
                                    item.CellValue = attributeData.Value.GetValueOrDefault();
                                    item.IsConsumptionError = IsConsumptionError(attributeData);
                                    // The message is set on every matched cell, whether or not the
                                    // error flag is true. RobTypeName fills both placeholders, so
                                    // a name N reads "N greater than charter N.".
                                    item.ConsumptionErrorMsg = string.Format("{0} greater than charter {0}.", attributeData.RobTypeName);
                                }
                            }
                        }
                        else if (item != null && !string.IsNullOrWhiteSpace(item.HeaderGroupName) && item.HeaderGroupName == "ROBGroup")
                        {
                            // ROB cells are matched the same way, Identifier against RobType, with
                            // the last matching entry winning.
                            foreach (var attributeData in Entity.FuelConsumptions.Where(a => a.AttributeType == EnumsHelper.GetKeyValue(ConsumptionCategoryAttribute.ROB))?.ToList())
                            {
                                if (attributeData.RobType == item.Identifier)
                                {
                                    item.CellValue = attributeData.Value.GetValueOrDefault();
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds the charter entry with the same non-blank RobType and passes both values,
        /// converted to float?, to GetParameterError, so the reported consumption is scaled to a
        /// per-day rate before the comparison. With no charter list, no matching entry, a null
        /// detail or a blank RobType, the result is false.
        /// </summary>
        private bool IsConsumptionError(PortEventAttributeData attributeDetail)
        {
            if (Entity != null && Entity.CharterConsumptions != null && Entity.CharterConsumptions.Any())
            {
                if (attributeDetail != null)
                {
                    // FirstOrDefault, so when the charter holds duplicate entries for a RobType,
                    // only the first is compared.
                    var charterConsumption = Entity.CharterConsumptions.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.RobType) && !string.IsNullOrWhiteSpace(attributeDetail.RobType) && x.RobType == attributeDetail.RobType);
                    if (charterConsumption != null)
                        return GetParameterError(attributeDetail.Value.HasValue ? (float?)attributeDetail.Value : null, charterConsumption.Value.HasValue ? (float?)charterConsumption.Value : null);
                }
            }
            return false;
        }
        /// <summary>
        /// Reports are edited on board only; the office sees them read-only.
        /// </summary>
        private bool _isEditable => IsVesselView;

        /// <summary>
        /// The discard starts the asynchronous load from the synchronous RelayCommand without
        /// awaiting it, so the command returns at once.
        /// </summary>
        private void GetVerificationDetails()
        {
            _ = GetVerificationDetailsAsync();
        }

        private void OpenEventVerificationWizardDetails()
        {
            // Same fire-and-forget start as GetVerificationDetails, for the wizard flow.
            _ = OpenEventVerificationWizardDetailsAsync();
        }

        /// <summary>
        /// Loads verification details for this vessel, position and sea passage activity into
        /// VerificationDetails, showing the busy indicator while the query runs.
        /// </summary>
        private async Task GetVerificationDetailsAsync()
        {
            if (VerificationDetails == null)
            {
                EventVerificationDetailsResponse response = null;
                // The current token is released and a new one is taken before each query.
                // GetViewNameAsync uses the same pair of base calls.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // The busy count is raised before the call and lowered in finally, so it stays
                // balanced on cancellation and on any other exception.
                AddIsBusy();
                try
                {
                    var request = new EventVerificationDetailsRequest()
                    {
                        vesId = VesselId,
                        spaId = SeaPostionActivityId,
                        posId = PositionListId,
                        plaId = PositionListActivityType
                    };
                    response = await VMService.DataService.ClassSocietyIntegration.GetEventVerificationDetailsQuery(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Cancellation leaves the response null, so VerificationDetails stays null and the
                // next run of the command queries again.
                if (response != null)
                {
                    VerificationDetails = new EventVerificationDetailsResponseViewModel(response, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Refreshes _wizardData, then opens either the digital verification report or the fuel
        /// consumption verification wizard in view mode.
        /// </summary>
        private async Task OpenEventVerificationWizardDetailsAsync()
        {
            // Always re-queries. If the query is cancelled, _wizardData keeps whatever an earlier
            // run stored, and with no earlier run nothing opens.
            await GetViewNameAsync();
            if (_wizardData != null)
            {
                // Digital verification takes precedence. The fuel consumption wizard opens only
                // when digital verification is not applicable, and when neither applies the
                // command does nothing.
                if (_wizardData.IsDigitalVerificationApplicable)
                {
                    // redirect
                    NavigateToSeaPassageDialog();
                }
                else if (_wizardData.FuelConsumptionApplicable)
                {
                    //view fuel consumption verification wizard with data
                    var verificationParam = new VoyageListParameter()
                    {
                        VesselId = VesselId,
                        DvrId = DvrId,
                        SpaId = SeaPostionActivityId,
                        IsViewMode = true,
                        IsFromVerificationHistory = true,
                        StatusId = PlkIdEventVerificationStatus
                    };
                    // Opens the view named in the response, with view mode and the
                    // verification-history marker set. The status comes from
                    // PlkIdEventVerificationStatus.
                    VMService.ModuleNavigationService.VoyageReporting.NavigateToEospFuelConsumptionVerificationDialogView(NavigationContext, _wizardData.ViewName, verificationParam);
                }
            }
        }

        /// <summary>
        /// Called only from the branch that has already checked _wizardData for null. The parameter
        /// also carries whether fuel consumption verification applies.
        /// </summary>
        private void NavigateToSeaPassageDialog()
        {
            var parameter = new VoyageListParameter()
            {
                PosId = PositionListId,
                VesselId = VesselId,
                SpaId = SeaPostionActivityId,
                DvrId = DvrId,
                IsViewMode = true,
                IsFromVerificationHistory = true,
                IsFuelConsumptionVerificationApplicable = _wizardData.FuelConsumptionApplicable,
                StatusId = PlkIdEventVerificationStatus
            };
            // A non-blank EnhancedReportId selects ViewName. Otherwise FallbackViewName is opened
            // with the same parameter.
            if (!string.IsNullOrWhiteSpace(_wizardData.EnhancedReportId))
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, _wizardData.ViewName, parameter);
            }
            else
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToDigitalVerificationReportDialogView(NavigationContext, _wizardData.FallbackViewName, parameter);
            }
        }

        /// <summary>
        /// Sends the same request as GetVerificationDetailsAsync but without the busy indicator,
        /// and stores the result in _wizardData rather than in the bound VerificationDetails. Only
        /// cancellation is caught, so other failures reach the awaiting caller.
        /// </summary>
        private async Task GetViewNameAsync()
        {
            EventVerificationDetailsResponse response = null;
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                var request = new EventVerificationDetailsRequest()
                {
                    vesId = VesselId,
                    spaId = SeaPostionActivityId,
                    posId = PositionListId,
                    plaId = PositionListActivityType
                };
                response = await VMService.DataService.ClassSocietyIntegration.GetEventVerificationDetailsQuery(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            if (response != null)
            {
                // A new wrapper replaces the previous one on every successful query, so
                // _wizardData always reflects the latest response.
                _wizardData = new EventVerificationDetailsResponseViewModel(response, NavigationContext);
            }
        }

        private void ShowDataCorrectionHistory()
        {
            // Identifies the record by sea passage activity and vessel, and limits the history to
            // edit actions. The source is sent as the description of the table enumeration, while
            // the action type is sent as its key value.
            var request = new GetDataCorrectionHistoryRequest()
            {
                RecId = SeaPostionActivityId,
                VesId = VesselId,
                PDASource = EnumsHelper.GetDescription(PosLogTableName.SeaPassageActivityTable),
                ActionType = EnumsHelper.GetKeyValue(DataCorrectionLogActionType.Edit)
            };
            VMService.ModuleNavigationService.VoyageReporting.NavigateToDataCorrectionReasonHistoryDialog(NavigationContext, request);
        }

        /// <summary>
        /// Releases the child verification view model first, then drops the cached commands, the
        /// wizard data and the columns. base.Cleanup runs last, after these members are released.
        /// </summary>
        public override void Cleanup()
        {
            if (_verificationDetails != null)
            {
                _verificationDetails.Cleanup();
                _verificationDetails = null;
            }
            _openVerificationDetailsCommand = null;
            _openEventVerificationWizardCommand = null;
            _wizardData = null;
            if (Columns != null)
            {
                // The collection is cleaned up before the property is nulled. Assigning null
                // through the property also raises a change notification.
                Columns.Cleanup();
                Columns = null;
            }

            if (_showDataCorrectionHistoryCommand != null)
            {
                _showDataCorrectionHistoryCommand = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// The field-backed properties from here to IsWindForceError store the value and notify on
        /// every set, without an equality check and without touching the dirty state.
        /// </summary>
        public SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged(() => Columns);
            }
        }

        /// <summary>
        /// Bound as ready-made text. An empty string means the route was not reported as changed.
        /// </summary>
        public string RouteChangedMessage
        {
            get { return _routeChangedMessage; }
            set
            {
                _routeChangedMessage = value;
                RaisePropertyChanged(() => RouteChangedMessage);
            }
        }

        /// <summary>
        /// Selects which charter speed CheckEventError compares against. True means ballast and
        /// false means loaded.
        /// </summary>
        public bool? IsBallastActivity
        {
            get { return _isBallastActivity; }
            set
            {
                _isBallastActivity = value;
                RaisePropertyChanged(() => IsBallastActivity);
            }
        }

        /// <summary>
        /// Sum of OtherConsumptionList, set alongside it in OnInitialised.
        /// </summary>
        public decimal? OtherConsumption
        {
            get { return _otherConsumption; }
            set
            {
                _otherConsumption = value;
                RaisePropertyChanged(() => OtherConsumption);
            }
        }

        public List<PortEventAttributeData> OtherConsumptionList
        {
            get { return _otherConsumptionList; }
            set
            {
                _otherConsumptionList = value;
                RaisePropertyChanged(() => OtherConsumptionList);
            }
        }

        /// <summary>
        /// Null means not loaded yet. GetVerificationDetailsAsync relies on this to skip repeat
        /// queries, and Cleanup resets it through the field.
        /// </summary>
        public EventVerificationDetailsResponseViewModel VerificationDetails
        {
            get { return _verificationDetails; }
            set
            {
                _verificationDetails = value;
                RaisePropertyChanged(() => VerificationDetails);
            }
        }

        /// <summary>
        /// Set by CheckEventError. It stays at its last value when that method skips both branches.
        /// </summary>
        public bool IsAverageSpeedError
        {
            get { return _isAverageSpeedError; }
            set
            {
                _isAverageSpeedError = value;
                RaisePropertyChanged(() => IsAverageSpeedError);
            }
        }

        public bool IsWindForceError
        {
            get { return _isWindForceError; }
            set
            {
                _isWindForceError = value;
                RaisePropertyChanged(() => IsWindForceError);
            }
        }

        /// <summary>
        /// Parsed by GetParameterError as hours and minutes separated by a colon. A blank value
        /// turns off both the speed and wind checks and every per-day consumption check.
        /// </summary>
        public string TimeSailed
        {
            get { return Entity != null ? Entity.TimeSailed : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TimeSailed, value))
                    {
                        Entity.TimeSailed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TimeSailed);
                }
            }
        }

        /// <summary>
        /// The string-backed identifiers compare with object.Equals, which for strings is ordinal
        /// and case-sensitive, so a change in letter case counts as a change and marks the wrapper
        /// dirty. They feed the requests and navigation parameters the commands build.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Sent as spaId in both verification queries and as RecId in the correction history
        /// request.
        /// </summary>
        public string SeaPostionActivityId
        {
            get { return Entity != null ? Entity.SeaPostionActivityId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SeaPostionActivityId, value))
                    {
                        Entity.SeaPostionActivityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeaPostionActivityId);
                }
            }
        }

        public string PositionListId
        {
            get { return Entity != null ? Entity.PositionListId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PositionListId, value))
                    {
                        Entity.PositionListId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PositionListId);
                }
            }
        }

        /// <summary>
        /// Compared in OnInitialised with the key value of WeatherRoutingByThirdParty to pick the
        /// route message, and sent as plaId in the verification queries.
        /// </summary>
        public string PositionListActivityType
        {
            get { return Entity != null ? Entity.PositionListActivityType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PositionListActivityType, value))
                    {
                        Entity.PositionListActivityType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PositionListActivityType);
                }
            }
        }

        /// <summary>
        /// Passed to both verification dialogs. It is not part of the verification query itself.
        /// </summary>
        public string DvrId
        {
            get { return Entity != null ? Entity.DvrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DvrId, value))
                    {
                        Entity.DvrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DvrId);
                }
            }
        }

        /// <summary>
        /// Passed as StatusId to both the digital report dialog and the fuel consumption wizard.
        /// </summary>
        public string PlkIdEventVerificationStatus
        {
            get { return Entity != null ? Entity.PlkIdEventVerificationStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdEventVerificationStatus, value))
                    {
                        Entity.PlkIdEventVerificationStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdEventVerificationStatus);
                }
            }
        }
    }
}
