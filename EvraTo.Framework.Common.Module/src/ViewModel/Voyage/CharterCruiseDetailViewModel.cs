/*
 * Wraps one charter or cruise record so it can be edited and validated. Each entity property goes
 * through a setter that ignores writes while no entity is attached, stores real changes with a
 * dirty call and a hook, and always raises a notification. The charter type flags, the cruise and
 * project order toggles and the vessel-kind flags drive one another through their setters,
 * rewriting CharterType and recomputing which fields are mandatory or enabled. Validation rules
 * read those flags when they run, and the project order screen swaps in its own rule set. History
 * lists arrive through the messenger under this instance's ID, and Cleanup undoes that
 * registration and releases the lookups and attachments.
 */
#region << Using >>
using System;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.VoyageReporting;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using WindForce = EvraTo.Contracts.DtoClasses.WindForce;
using Company = EvraTo.Contracts.DataServices.Queries.VesselOperations.CharterCruiseListItemTypes.Company;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class CharterCruiseDetailViewModel : BaseEntityWrapper<CharterCruiseDetail>
    {
        #region  - ViewModel members -
        
        #region Delegates
        /// <summary>
        /// The owner supplies this check for the history list. Validate calls it on every run after
        /// the base rules have been evaluated, and its result is combined with theirs, so a failing
        /// history check makes the whole validation fail even when every property rule passes.
        /// </summary>
        public Func<bool> ValidatePosCharterHistories;
        /// <summary>
        /// Invoked through RaiseOnStartDateChangedAction, which skips a null delegate. Cleanup sets
        /// it to null, so the view model no longer holds the handler's target once it is cleaned
        /// up.
        /// </summary>
        public Action OnStartDateChangedAction;
        /// <summary>
        /// Raised by the IsNoCharter setter with this instance as sender and EventArgs.Empty.
        /// Choosing a time, voyage or operator charter does not raise it.
        /// </summary>
        public event EventHandler TypeChanged;
        #endregion

        #region backing fields

        /// <summary>
        /// Anchored digit pattern used by IsValidCharterNo. The star also accepts zero digits, but
        /// the charter number rule reports blank input before it reaches this check. Without the
        /// ECMAScript option, the .NET \d class matches any Unicode decimal digit, not only 0 to 9.
        /// </summary>
        Regex _regex = new Regex("^\\d*$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Filled by SetCharterList with the end of the nearest earlier charter and the start of
        /// the nearest later one. Each keeps its previous value when a later call finds no match,
        /// so they can describe an older list.
        /// </summary>
        DateTime? _closestStartDate, _closestEndDate;
        /// <summary>
        /// Holds the last list given to SetCharterList. It is a new list sorted by start date,
        /// newest first, so the caller's own list keeps its order.
        /// </summary>
        private List<VoyageCharterCruiseDetail> _charterList;
        /// <summary>
        /// Backing field for IsProjectOrder. SetCharterCruiseEnability and the project number rule
        /// read it directly.
        /// </summary>
        bool _isProjectOrder;
        /// <summary>
        /// Starts as true. A record whose loaded type is neither cruise, charter nor project order
        /// therefore keeps cruise behaviour in ValidateCharterRef and SetCharterCruiseEnability
        /// until a setter or SetMandatoryFields changes it.
        /// </summary>
        bool _isCruiseCharter = true;
        /// <summary>
        /// Created by InitialiseLookupsForProjectOrder. It is null before that call and again after
        /// Cleanup, so anything that reads it must allow for null.
        /// </summary>
        private PortLookupControlViewModel _startPortLookup;
        private PortLookupControlViewModel _endPortLookup;
        /// <summary>
        /// Attachment collection created once by InitialiseLookupsForProjectOrder. Its change event
        /// keeps AttachmentCount current, and Cleanup detaches that handler and releases the
        /// collection.
        /// </summary>
        DocumentDetailCollectionViewModel _items;
        /// <summary>
        /// Selected UTC lookup entries. Their setters turn the identifier into StartTimeZone or
        /// EndTimeZone. Nothing updates these selections when a time zone is written directly, so
        /// the two can differ.
        /// </summary>
        Lookup _selectedStartUTC;
        Lookup _selectedEndUTC;
        /// <summary>
        /// Derived from the average ballast or loaded speed together with CanEditView. The speed
        /// Changed methods and the CanEditView setter recompute them.
        /// </summary>
        bool _ballastMandatory;
        bool _loadedMandatory;
        /// <summary>
        /// The charter type flags start as null. Only a change to true runs their side effects.
        /// Setting one to false or null just stores the value and raises the notification.
        /// </summary>
        bool? _isOperatorCharterVisible;
        bool? isTimeCharter;
        bool? isVoyageCharter;
        bool? isNoCharter;
        bool? isOperatorCharter;
        /// <summary>
        /// Backing fields for the mandatory flags. SetMandatoryFields and several validation
        /// lambdas read these fields directly instead of the properties, which return the same
        /// values.
        /// </summary>
        bool _isCharterNumberMandatory;
        bool _isCPEndMandatory;
        bool _isWindForceMandatory;
        /// <summary>
        /// Vessel-kind flags set from outside. Their setters recompute nothing, so wind force and
        /// the cruise default catch up with a new vessel kind the next time
        /// IsCharterNumberMandatory actually changes.
        /// </summary>
        bool _isPassengerVessel;
        bool _isOffShoreVessel;
        /// <summary>
        /// Defaults to false. Until the owner sets it, no field becomes mandatory because of
        /// editability, and the charter/cruise number field stays disabled.
        /// </summary>
        bool _canEditView;
        bool _isCharterCruiseNumberEnabled;
        /// <summary>
        /// Mirrors the attachment count of Items. RaiseDocChanges refreshes it, so it stays at zero
        /// until the collection reports its first change.
        /// </summary>
        int _attachmentCount;
        /// <summary>
        /// Created on the first read of EditProjectOrderCommand and reused after that.
        /// </summary>
        private RelayCommand _editProjectOrderCommand;
        #endregion

        #region  Entity Property Wrapper
        /// <summary>
        /// Every entity wrapper in this region follows the same steps. With no entity attached, the
        /// getter returns the type's default and the setter returns before any hook or notification
        /// runs. Otherwise the Changing hook may replace the value by ref, the value is compared
        /// with the stored one, and only a real change writes the entity, calls
        /// AddConditionalIsDirty and runs the Changed hook.
        /// </summary>
        public string AuxCode
        {
            get { return Entity == null ? default(string) : Entity.AuxCode; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnAuxCodeChanging(ref value);
                // Static object.Equals is used, so two nulls count as equal and boxed nullable
                // numbers compare by value. For example, assigning "A1" while "A1" is stored skips
                // the write, the dirty call and the Changed hook.
                if (!Equals(Entity.AuxCode, value))
                {
                    Entity.AuxCode = value; 
                    AddConditionalIsDirty();
                    OnAuxCodeChanged();
                }
                // Raised outside the change check, so an equal assignment still notifies
                // listeners, and a value altered by the Changing hook is re-read by bindings.
                RaisePropertyChanged(() => AuxCode);
            }
        }

        /// <summary>
        /// The ballast and loaded consumption fields are float?, while the economic ones and the
        /// economic speed are decimal?. C# has no implicit conversion between float and decimal, so
        /// arithmetic that mixes them needs an explicit cast.
        /// </summary>
        public float? BallastDoConsumption
        {
            get { return Entity == null ? default(float?) : Entity.BallastDoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnBallastDoConsumptionChanging(ref value);
                if (!Equals(Entity.BallastDoConsumption, value))
                {
                    Entity.BallastDoConsumption = value; 
                    AddConditionalIsDirty();
                    OnBallastDoConsumptionChanged();
                }
                RaisePropertyChanged(() => BallastDoConsumption);
            }
        }

        public float? BallastFoConsumption
        {
            get { return Entity == null ? default(float?) : Entity.BallastFoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnBallastFoConsumptionChanging(ref value);
                if (!Equals(Entity.BallastFoConsumption, value))
                {
                    Entity.BallastFoConsumption = value; 
                    AddConditionalIsDirty();
                    OnBallastFoConsumptionChanged();
                }
                RaisePropertyChanged(() => BallastFoConsumption);
            }
        }

        public float? BallastGoConsumption
        {
            get { return Entity == null ? default(float?) : Entity.BallastGoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnBallastGoConsumptionChanging(ref value);
                if (!Equals(Entity.BallastGoConsumption, value))
                {
                    Entity.BallastGoConsumption = value; 
                    AddConditionalIsDirty();
                    OnBallastGoConsumptionChanged();
                }
                RaisePropertyChanged(() => BallastGoConsumption);
            }
        }

        public float? BallastLngConsumption
        {
            get { return Entity == null ? default(float?) : Entity.BallastLngConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnBallastLngConsumptionChanging(ref value);
                if (!Equals(Entity.BallastLngConsumption, value))
                {
                    Entity.BallastLngConsumption = value; 
                    AddConditionalIsDirty();
                    OnBallastLngConsumptionChanged();
                }
                RaisePropertyChanged(() => BallastLngConsumption);
            }
        }

        public float? BallastLsfoConsumption
        {
            get { return Entity == null ? default(float?) : Entity.BallastLsfoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnBallastLsfoConsumptionChanging(ref value);
                if (!Equals(Entity.BallastLsfoConsumption, value))
                {
                    Entity.BallastLsfoConsumption = value; 
                    AddConditionalIsDirty();
                    OnBallastLsfoConsumptionChanged();
                }
                RaisePropertyChanged(() => BallastLsfoConsumption);
            }
        }

        public decimal? BudgetDistance
        {
            get { return Entity == null ? default(decimal?) : Entity.BudgetDistance; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnBudgetDistanceChanging(ref value);
                if (!Equals(Entity.BudgetDistance, value))
                {
                    Entity.BudgetDistance = value; 
                    AddConditionalIsDirty();
                    OnBudgetDistanceChanged();
                }
                RaisePropertyChanged(() => BudgetDistance);
            }
        }

        /// <summary>
        /// The charter type flags, the cruise and project order toggles and direct edits all write
        /// this property. A real change calls OnCharterTypeChanged, so these writers can re-enter
        /// that method.
        /// </summary>
        public string CharterType
        {
            get { return Entity == null ? default(string) : Entity.CharterType; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnCharterTypeChanging(ref value);
                if (!Equals(Entity.CharterType, value))
                {
                    Entity.CharterType = value; 
                    AddConditionalIsDirty();
                    // For an offshore vessel this can recurse once. If OnCharterTypeChanged flips
                    // IsProjectOrder, that setter writes CharterType again and comes back here,
                    // where the flag already matches and the second pass flips nothing. For
                    // example, setting a time charter while project order is on turns
                    // IsProjectOrder off, which writes the plain charter type.
                    OnCharterTypeChanged();
                }
                RaisePropertyChanged(() => CharterType);
            }
        }

        public string ChtCharterer
        {
            get { return Entity == null ? default(string) : Entity.ChtCharterer; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnChtChartererChanging(ref value);
                if (!Equals(Entity.ChtCharterer, value))
                {
                    Entity.ChtCharterer = value; 
                    AddConditionalIsDirty();
                    OnChtChartererChanged();
                }
                RaisePropertyChanged(() => ChtCharterer);
            }
        }

        /// <summary>
        /// Cleared by the cruise and project order toggles and, on offshore vessels, by every type
        /// change. The regular rules require it in cruise mode through ValidateCharterRef, and the
        /// project rules require it while project order is on.
        /// </summary>
        public string ChtChartererRef
        {
            get { return Entity == null ? default(string) : Entity.ChtChartererRef; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnChtChartererRefChanging(ref value);
                if (!Equals(Entity.ChtChartererRef, value))
                {
                    Entity.ChtChartererRef = value; 
                    AddConditionalIsDirty();
                    OnChtChartererRefChanged();
                }
                RaisePropertyChanged(() => ChtChartererRef);
            }
        }

        /// <summary>
        /// For example, with CpDate on 2 May, a C/P end date of 1 May fails the C/P end rule, while
        /// a blank end date fails only while IsCPEndDateMandatory is true.
        /// </summary>
        public DateTime? ChtCpendDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ChtCpendDate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnChtCpendDateChanging(ref value);
                if (!Equals(Entity.ChtCpendDate, value))
                {
                    Entity.ChtCpendDate = value; 
                    AddConditionalIsDirty();
                    OnChtCpendDateChanged();
                }
                RaisePropertyChanged(() => ChtCpendDate);
            }
        }

        public decimal? ChtCplRpm
        {
            get { return Entity == null ? default(decimal?) : Entity.ChtCplRpm; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnChtCplRpmChanging(ref value);
                if (!Equals(Entity.ChtCplRpm, value))
                {
                    Entity.ChtCplRpm = value; 
                    AddConditionalIsDirty();
                    OnChtCplRpmChanged();
                }
                RaisePropertyChanged(() => ChtCplRpm);
            }
        }

        /// <summary>
        /// SetCharterList reads this to tell a saved record from a new one. Only null, empty or
        /// whitespace counts as new.
        /// </summary>
        public string ChtId
        {
            get { return Entity == null ? default(string) : Entity.ChtId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnChtIdChanging(ref value);
                if (!Equals(Entity.ChtId, value))
                {
                    Entity.ChtId = value; 
                    AddConditionalIsDirty();
                    OnChtIdChanged();
                }
                RaisePropertyChanged(() => ChtId);
            }
        }

        /// <summary>
        /// The regular rule set never checks this value. It is validated only after
        /// CreateProjectValidations has replaced the regular rules.
        /// </summary>
        public int? ChtProjectCrew
        {
            get { return Entity == null ? default(int?) : Entity.ChtProjectCrew; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnChtProjectCrewChanging(ref value);
                if (!Equals(Entity.ChtProjectCrew, value))
                {
                    Entity.ChtProjectCrew = value; 
                    AddConditionalIsDirty();
                    OnChtProjectCrewChanged();
                }
                RaisePropertyChanged(() => ChtProjectCrew);
            }
        }

        public string Comments
        {
            get { return Entity == null ? default(string) : Entity.Comments; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnCommentsChanging(ref value);
                if (!Equals(Entity.Comments, value))
                {
                    Entity.Comments = value; 
                    AddConditionalIsDirty();
                    OnCommentsChanged();
                }
                RaisePropertyChanged(() => Comments);
            }
        }

        /// <summary>
        /// Compared with static Equals. Unless the Company type overrides Equals, a different
        /// instance with the same contents counts as a change and is stored.
        /// </summary>
        public Company Company
        {
            get { return Entity == null ? default(Company) : Entity.Company; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnCompanyChanging(ref value);
                if (!Equals(Entity.Company, value))
                {
                    Entity.Company = value; 
                    AddConditionalIsDirty();
                    OnCompanyChanged();
                }
                RaisePropertyChanged(() => Company);
            }
        }

        public string CoyId
        {
            get { return Entity == null ? default(string) : Entity.CoyId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnCoyIdChanging(ref value);
                if (!Equals(Entity.CoyId, value))
                {
                    Entity.CoyId = value; 
                    AddConditionalIsDirty();
                    OnCoyIdChanged();
                }
                RaisePropertyChanged(() => CoyId);
            }
        }

        /// <summary>
        /// Required whenever IsCharterNumberMandatory is true. The time and voyage charter flags
        /// copy CanEditView into that flag, so a missing C/P start date fails only in an editable
        /// view.
        /// </summary>
        public DateTime? CpDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.CpDate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnCpDateChanging(ref value);
                if (!Equals(Entity.CpDate, value))
                {
                    Entity.CpDate = value; 
                    AddConditionalIsDirty();
                    OnCpDateChanged();
                }
                RaisePropertyChanged(() => CpDate);
            }
        }

        /// <summary>
        /// Both rule sets require it in the range 1 to 99999. For example, 0 fails as not positive,
        /// 99999 passes and 100000 fails as over the cap.
        /// </summary>
        public int? Crew
        {
            get { return Entity == null ? default(int?) : Entity.Crew; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnCrewChanging(ref value);
                if (!Equals(Entity.Crew, value))
                {
                    Entity.Crew = value; 
                    AddConditionalIsDirty();
                    OnCrewChanged();
                }
                RaisePropertyChanged(() => Crew);
            }
        }

        public decimal? EconomicDoConsumption
        {
            get { return Entity == null ? default(decimal?) : Entity.EconomicDoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnEconomicDoConsumptionChanging(ref value);
                if (!Equals(Entity.EconomicDoConsumption, value))
                {
                    Entity.EconomicDoConsumption = value; 
                    AddConditionalIsDirty();
                    OnEconomicDoConsumptionChanged();
                }
                RaisePropertyChanged(() => EconomicDoConsumption);
            }
        }

        public decimal? EconomicFoConsumption
        {
            get { return Entity == null ? default(decimal?) : Entity.EconomicFoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnEconomicFoConsumptionChanging(ref value);
                if (!Equals(Entity.EconomicFoConsumption, value))
                {
                    Entity.EconomicFoConsumption = value; 
                    AddConditionalIsDirty();
                    OnEconomicFoConsumptionChanged();
                }
                RaisePropertyChanged(() => EconomicFoConsumption);
            }
        }

        public decimal? EconomicGoConsumption
        {
            get { return Entity == null ? default(decimal?) : Entity.EconomicGoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnEconomicGoConsumptionChanging(ref value);
                if (!Equals(Entity.EconomicGoConsumption, value))
                {
                    Entity.EconomicGoConsumption = value; 
                    AddConditionalIsDirty();
                    OnEconomicGoConsumptionChanged();
                }
                RaisePropertyChanged(() => EconomicGoConsumption);
            }
        }

        public decimal? EconomicLngConsumption
        {
            get { return Entity == null ? default(decimal?) : Entity.EconomicLngConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnEconomicLngConsumptionChanging(ref value);
                if (!Equals(Entity.EconomicLngConsumption, value))
                {
                    Entity.EconomicLngConsumption = value; 
                    AddConditionalIsDirty();
                    OnEconomicLngConsumptionChanged();
                }
                RaisePropertyChanged(() => EconomicLngConsumption);
            }
        }

        public decimal? EconomicLsfoConsumption
        {
            get { return Entity == null ? default(decimal?) : Entity.EconomicLsfoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnEconomicLsfoConsumptionChanging(ref value);
                if (!Equals(Entity.EconomicLsfoConsumption, value))
                {
                    Entity.EconomicLsfoConsumption = value; 
                    AddConditionalIsDirty();
                    OnEconomicLsfoConsumptionChanged();
                }
                RaisePropertyChanged(() => EconomicLsfoConsumption);
            }
        }

        /// <summary>
        /// Optional except on passenger vessels. For a saved record, SetCharterList uses it as the
        /// far boundary when searching for the next charter.
        /// </summary>
        public DateTime? EndDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.EndDate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnEndDateChanging(ref value);
                if (!Equals(Entity.EndDate, value))
                {
                    Entity.EndDate = value; 
                    AddConditionalIsDirty();
                    OnEndDateChanged();
                }
                RaisePropertyChanged(() => EndDate);
            }
        }

        /// <summary>
        /// EndLookupChanged writes the selected port's identifier here. The regular rules require
        /// it only on passenger vessels, and the project rules do not check it.
        /// </summary>
        public string EndPort
        {
            get { return Entity == null ? default(string) : Entity.EndPort; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnEndPortChanging(ref value);
                if (!Equals(Entity.EndPort, value))
                {
                    Entity.EndPort = value; 
                    AddConditionalIsDirty();
                    OnEndPortChanged();
                }
                RaisePropertyChanged(() => EndPort);
            }
        }

        public decimal? EndTimeZone
        {
            get { return Entity == null ? default(decimal?) : Entity.EndTimeZone; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnEndTimeZoneChanging(ref value);
                if (!Equals(Entity.EndTimeZone, value))
                {
                    Entity.EndTimeZone = value; 
                    AddConditionalIsDirty();
                    OnEndTimeZoneChanged();
                }
                RaisePropertyChanged(() => EndTimeZone);
            }
        }

        public bool? HasDocuments
        {
            get { return Entity == null ? default(bool?) : Entity.HasDocuments; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnHasDocumentsChanging(ref value);
                if (!Equals(Entity.HasDocuments, value))
                {
                    Entity.HasDocuments = value; 
                    AddConditionalIsDirty();
                    OnHasDocumentsChanged();
                }
                RaisePropertyChanged(() => HasDocuments);
            }
        }

        public bool? IsDeleted
        {
            get { return Entity == null ? default(bool?) : Entity.IsDeleted; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnIsDeletedChanging(ref value);
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value; 
                    AddConditionalIsDirty();
                    OnIsDeletedChanged();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        public float? LoadedDoConsumption
        {
            get { return Entity == null ? default(float?) : Entity.LoadedDoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnLoadedDoConsumptionChanging(ref value);
                if (!Equals(Entity.LoadedDoConsumption, value))
                {
                    Entity.LoadedDoConsumption = value; 
                    AddConditionalIsDirty();
                    OnLoadedDoConsumptionChanged();
                }
                RaisePropertyChanged(() => LoadedDoConsumption);
            }
        }

        public float? LoadedGoConsumption
        {
            get { return Entity == null ? default(float?) : Entity.LoadedGoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnLoadedGoConsumptionChanging(ref value);
                if (!Equals(Entity.LoadedGoConsumption, value))
                {
                    Entity.LoadedGoConsumption = value; 
                    AddConditionalIsDirty();
                    OnLoadedGoConsumptionChanged();
                }
                RaisePropertyChanged(() => LoadedGoConsumption);
            }
        }

        public float? LoadedlFoConsumption
        {
            get { return Entity == null ? default(float?) : Entity.LoadedlFoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnLoadedlFoConsumptionChanging(ref value);
                if (!Equals(Entity.LoadedlFoConsumption, value))
                {
                    Entity.LoadedlFoConsumption = value; 
                    AddConditionalIsDirty();
                    OnLoadedlFoConsumptionChanged();
                }
                RaisePropertyChanged(() => LoadedlFoConsumption);
            }
        }

        public float? LoadedlLngConsumption
        {
            get { return Entity == null ? default(float?) : Entity.LoadedlLngConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnLoadedlLngConsumptionChanging(ref value);
                if (!Equals(Entity.LoadedlLngConsumption, value))
                {
                    Entity.LoadedlLngConsumption = value; 
                    AddConditionalIsDirty();
                    OnLoadedlLngConsumptionChanged();
                }
                RaisePropertyChanged(() => LoadedlLngConsumption);
            }
        }

        public float? LoadedLsfoConsumption
        {
            get { return Entity == null ? default(float?) : Entity.LoadedLsfoConsumption; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnLoadedLsfoConsumptionChanging(ref value);
                if (!Equals(Entity.LoadedLsfoConsumption, value))
                {
                    Entity.LoadedLsfoConsumption = value; 
                    AddConditionalIsDirty();
                    OnLoadedLsfoConsumptionChanged();
                }
                RaisePropertyChanged(() => LoadedLsfoConsumption);
            }
        }

        /// <summary>
        /// A real change calls OnMinAvgBallastSpeedChanged, which compares the new value with zero
        /// to set BallastMandatory. The CanEditView setter does the same comparison on the entity
        /// value.
        /// </summary>
        public float? MinAvgBallastSpeed
        {
            get { return Entity == null ? default(float?) : Entity.MinAvgBallastSpeed; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnMinAvgBallastSpeedChanging(ref value);
                if (!Equals(Entity.MinAvgBallastSpeed, value))
                {
                    Entity.MinAvgBallastSpeed = value; 
                    AddConditionalIsDirty();
                    OnMinAvgBallastSpeedChanged();
                }
                RaisePropertyChanged(() => MinAvgBallastSpeed);
            }
        }

        public decimal? MinAvgEconomicSpeed
        {
            get { return Entity == null ? default(decimal?) : Entity.MinAvgEconomicSpeed; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnMinAvgEconomicSpeedChanging(ref value);
                if (!Equals(Entity.MinAvgEconomicSpeed, value))
                {
                    Entity.MinAvgEconomicSpeed = value; 
                    AddConditionalIsDirty();
                    OnMinAvgEconomicSpeedChanged();
                }
                RaisePropertyChanged(() => MinAvgEconomicSpeed);
            }
        }

        /// <summary>
        /// The loaded counterpart of MinAvgBallastSpeed. A real change recomputes LoadedMandatory
        /// through OnMinAvgLoadedSpeedChanged.
        /// </summary>
        public float? MinAvgLoadedSpeed
        {
            get { return Entity == null ? default(float?) : Entity.MinAvgLoadedSpeed; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnMinAvgLoadedSpeedChanging(ref value);
                if (!Equals(Entity.MinAvgLoadedSpeed, value))
                {
                    Entity.MinAvgLoadedSpeed = value; 
                    AddConditionalIsDirty();
                    OnMinAvgLoadedSpeedChanged();
                }
                RaisePropertyChanged(() => MinAvgLoadedSpeed);
            }
        }

        /// <summary>
        /// Validated only while IsCharterNumberMandatory is true, and then it must be non-blank and
        /// all digits. For example "0042" passes, while "42-A" and " 42" fail because the anchored
        /// pattern does not match them.
        /// </summary>
        public string Number
        {
            get { return Entity == null ? default(string) : Entity.Number; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnNumberChanging(ref value);
                if (!Equals(Entity.Number, value))
                {
                    Entity.Number = value; 
                    AddConditionalIsDirty();
                    OnNumberChanged();
                }
                RaisePropertyChanged(() => Number);
            }
        }

        /// <summary>
        /// The regular rules require it on passenger vessels. Both rule sets accept any value from
        /// 0 to 99999 when it is present.
        /// </summary>
        public int? Pax
        {
            get { return Entity == null ? default(int?) : Entity.Pax; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnPaxChanging(ref value);
                if (!Equals(Entity.Pax, value))
                {
                    Entity.Pax = value; 
                    AddConditionalIsDirty();
                    OnPaxChanged();
                }
                RaisePropertyChanged(() => Pax);
            }
        }

        public decimal? Rpm
        {
            get { return Entity == null ? default(decimal?) : Entity.Rpm; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnRpmChanging(ref value);
                if (!Equals(Entity.Rpm, value))
                {
                    Entity.Rpm = value; 
                    AddConditionalIsDirty();
                    OnRpmChanged();
                }
                RaisePropertyChanged(() => Rpm);
            }
        }

        /// <summary>
        /// Required by both rule sets. EditProjectOrder passes it to the project order edit view,
        /// and SetCharterList reads it for a saved record.
        /// </summary>
        public DateTime? StartDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.StartDate; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnStartDateChanging(ref value);
                if (!Equals(Entity.StartDate, value))
                {
                    Entity.StartDate = value; 
                    AddConditionalIsDirty();
                    OnStartDateChanged();
                }
                RaisePropertyChanged(() => StartDate);
            }
        }

        /// <summary>
        /// StartLookupChanged writes the selected port's identifier here. Both rule sets require
        /// it, so clearing the start lookup produces a blank-port error.
        /// </summary>
        public string StartPort
        {
            get { return Entity == null ? default(string) : Entity.StartPort; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnStartPortChanging(ref value);
                if (!Equals(Entity.StartPort, value))
                {
                    Entity.StartPort = value; 
                    AddConditionalIsDirty();
                    OnStartPortChanged();
                }
                RaisePropertyChanged(() => StartPort);
            }
        }

        public decimal? StartTimeZone
        {
            get { return Entity == null ? default(decimal?) : Entity.StartTimeZone; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnStartTimeZoneChanging(ref value);
                if (!Equals(Entity.StartTimeZone, value))
                {
                    Entity.StartTimeZone = value; 
                    AddConditionalIsDirty();
                    OnStartTimeZoneChanged();
                }
                RaisePropertyChanged(() => StartTimeZone);
            }
        }

        public int? SuperNum
        {
            get { return Entity == null ? default(int?) : Entity.SuperNum; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnSuperNumChanging(ref value);
                if (!Equals(Entity.SuperNum, value))
                {
                    Entity.SuperNum = value; 
                    AddConditionalIsDirty();
                    OnSuperNumChanged();
                }
                RaisePropertyChanged(() => SuperNum);
            }
        }

        public string SwlId
        {
            get { return Entity == null ? default(string) : Entity.SwlId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnSwlIdChanging(ref value);
                if (!Equals(Entity.SwlId, value))
                {
                    Entity.SwlId = value; 
                    AddConditionalIsDirty();
                    OnSwlIdChanged();
                }
                RaisePropertyChanged(() => SwlId);
            }
        }

        /// <summary>
        /// EditProjectOrder passes it to the edit view, and Items is created with the value it
        /// holds at that moment.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnVesIdChanging(ref value);
                if (!Equals(Entity.VesId, value))
                {
                    Entity.VesId = value; 
                    AddConditionalIsDirty();
                    OnVesIdChanged();
                }
                RaisePropertyChanged(() => VesId);
            }
        }

        /// <summary>
        /// Required whenever IsCharterNumberMandatory is true, with no range check. The project
        /// rules do not check it.
        /// </summary>
        public int? VoyageNumber
        {
            get { return Entity == null ? default(int?) : Entity.VoyageNumber; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnVoyageNumberChanging(ref value);
                if (!Equals(Entity.VoyageNumber, value))
                {
                    Entity.VoyageNumber = value; 
                    AddConditionalIsDirty();
                    OnVoyageNumberChanged();
                }
                RaisePropertyChanged(() => VoyageNumber);
            }
        }

        /// <summary>
        /// Required only while IsWindForceMandatory is true, and SetMandatoryFields derives that
        /// flag. The project rules do not check it.
        /// </summary>
        public string WindForce
        {
            get { return Entity == null ? default(string) : Entity.WindForce; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnWindForceChanging(ref value);
                if (!Equals(Entity.WindForce, value))
                {
                    Entity.WindForce = value; 
                    AddConditionalIsDirty();
                    OnWindForceChanged();
                }
                RaisePropertyChanged(() => WindForce);
            }
        }

        public string UniqueIdentifier
        {
            get { return Entity == null ? default(string) : Entity.UniqueIdentifier; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnUniqueIdentifierChanging(ref value);
                if (!Equals(Entity.UniqueIdentifier, value))
                {
                    Entity.UniqueIdentifier = value; 
                    AddConditionalIsDirty();
                    OnUniqueIdentifierChanged();
                }
                RaisePropertyChanged(() => UniqueIdentifier);
            }
        }

        /// <summary>
        /// Turning project order on or off rewrites CharterType and always clears the charterer
        /// reference, so a project number never carries over into a plain charter and the reverse.
        /// </summary>
        public bool IsProjectOrder
        {
            get { return _isProjectOrder; }
            set
            {           
                // Set returns false when the value is unchanged, so CharterType is only rewritten
                // on a real toggle.
                if (Set(() => IsProjectOrder, ref _isProjectOrder, value))
                {
                    // Turning project order off always writes the plain charter type. A cruise or
                    // time charter type held before project order was switched on is not restored.
                    CharterType = _isProjectOrder 
                                ? EnumsHelper.GetKeyValue(VoyageCharterType.ProjectOrder)
                                : EnumsHelper.GetKeyValue(VoyageCharterType.Charter);

                    ChtChartererRef = null;
                    // Project orders enable the charter/cruise number field. The enabled state
                    // must be recomputed after the flag changes.
                    SetCharterCruiseEnability();
                }
            }
        }

        /// <summary>
        /// Replaced on each call to InitialiseLookupsForProjectOrder. Cleanup cleans it up and
        /// clears it.
        /// </summary>
        public PortLookupControlViewModel StartPortLookup
        {
            get { return _startPortLookup; }
            set { Set(() => StartPortLookup, ref _startPortLookup, value); }
        }

        public PortLookupControlViewModel EndPortLookup
        {
            get { return _endPortLookup; }
            set { Set(() => EndPortLookup, ref _endPortLookup, value); }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// List equality here is by reference. Refilling the existing list in place, as
        /// AddCharterOrder does, therefore never reaches the write or the Changed hook, while a new
        /// list instance goes through both.
        /// </summary>
        public List<PosCharterHistory> PosCharterHistories
        {
            get { return Entity == null ? null : Entity.PosCharterHistories; }
            set
            {
                if (Entity == null)
                {
                    return;
                }
                OnPosCharterHistoriesChanging(ref value);
                if (!Equals(Entity.PosCharterHistories, value))
                {
                    Entity.PosCharterHistories = value; 
                    AddConditionalIsDirty();
                    OnPosCharterHistoriesChanged();
                }
                RaisePropertyChanged(() => PosCharterHistories);
            }
        }

        /// <summary>
        /// With no validator delegate attached, the history list counts as valid.
        /// </summary>
        private bool IsValidPosCharterHistories
        {
            get
            {
                return ValidatePosCharterHistories == null || ValidatePosCharterHistories();
            }
        }

        /// <summary>
        /// The lookup Identifier holds the UTC offset as text and is stored as a decimal in
        /// StartTimeZone. A blank identifier or no selection clears the offset. A non-numeric
        /// identifier makes Convert.ToDecimal throw.
        /// </summary>
        public Lookup SelectedStartUTC
        {
            get { return _selectedStartUTC; }
            set
            {
                // The time zone is rewritten only when the selection changes. Assigning an equal
                // selection again leaves StartTimeZone as it is, even if it was written directly
                // in the meantime.
                if (Set(() => SelectedStartUTC, ref _selectedStartUTC, value))
                {
                    // A whitespace-only identifier counts as blank, so an entry whose identifier
                    // is " " clears StartTimeZone instead of reaching the conversion.
                    if (SelectedStartUTC != null && !string.IsNullOrWhiteSpace(SelectedStartUTC.Identifier))
                    {
                        // Convert.ToDecimal parses with the current culture. For example "-5"
                        // gives -5 anywhere, but a fractional offset such as "5.5" parses only
                        // when the point is that culture's decimal separator.
                        StartTimeZone = Convert.ToDecimal(SelectedStartUTC.Identifier);
                    }
                    else
                    {
                        StartTimeZone = null;
                    }
                }
            }
        }

        /// <summary>
        /// This mirrors SelectedStartUTC for the end offset.
        /// </summary>
        public Lookup SelectedEndUTC
        {
            get { return _selectedEndUTC; }
            set
            {
                if (Set(() => SelectedEndUTC, ref _selectedEndUTC, value))
                {
                    if (SelectedEndUTC != null && !string.IsNullOrWhiteSpace(SelectedEndUTC.Identifier))
                    {
                        EndTimeZone = Convert.ToDecimal(SelectedEndUTC.Identifier);
                    }
                    else
                    {
                        EndTimeZone = null;
                    }
                }
            }
        }

        /// <summary>
        /// BallastMandatory and LoadedMandatory are derived values. A value assigned from outside
        /// is overwritten the next time the matching speed or CanEditView changes.
        /// </summary>
        public bool BallastMandatory
        {
            get { return _ballastMandatory; }
            set { Set(() => BallastMandatory, ref _ballastMandatory, value); }
        }

        public bool LoadedMandatory
        {
            get { return _loadedMandatory; }
            set { Set(() => LoadedMandatory, ref _loadedMandatory, value); }
        }

        public bool? IsOperatorCharterVisible
        {
            get { return _isOperatorCharterVisible; }
            set { Set(() => IsOperatorCharterVisible, ref _isOperatorCharterVisible, value); }
        }

        /// <summary>
        /// Only a change to true acts. It sets the type, clears the competing flags and makes the
        /// charter number and C/P end date mandatory only when the view is editable. Setting false
        /// leaves the other flags and CharterType as they were.
        /// </summary>
        public bool? IsTimeCharter
        {
            get { return isTimeCharter; }
            set
            {
                if (Set(() => IsTimeCharter, ref isTimeCharter, value))
                {
                    if (value.HasValue && value == true)
                    {
                        CharterType = EnumsHelper.GetKeyValue(VoyageCharterType.TimeCharter);
                        // The competing flags are cleared through their setters. Because false
                        // never enters their blocks, they do not write CharterType back and the
                        // flags do not bounce between each other.
                        IsNoCharter = false;
                        IsVoyageCharter = false;
                        // Setting IsCharterNumberMandatory runs SetMandatoryFields, which also
                        // resets IsCruiseCharter from the vessel kind.
                        IsCharterNumberMandatory = CanEditView;
                        IsCPEndDateMandatory = CanEditView;
                    }
                }
            }
        }

        /// <summary>
        /// Voyage charters require a charter number but never a C/P end date.
        /// </summary>
        public bool? IsVoyageCharter
        {
            get { return isVoyageCharter; }
            set
            {
                if (Set(() => IsVoyageCharter, ref isVoyageCharter, value))
                {
                    if (value.HasValue && value == true)
                    {
                        CharterType = EnumsHelper.GetKeyValue(VoyageCharterType.Voyage);
                        IsNoCharter = false;
                        IsTimeCharter = false;
                        IsCharterNumberMandatory = CanEditView;
                        // Dropping the C/P end requirement means a blank C/P end date no longer
                        // fails its blank check once that rule runs again.
                        IsCPEndDateMandatory = false;
                    }
                }
            }
        }

        public bool IsCruiseCharter
        {
            get { return _isCruiseCharter; }
            set
            {
                // OnIsCruiseCharterChanged runs only on a real toggle. SetMandatoryFields assigns
                // this property, so it reaches the handler whenever it flips the flag.
                if (Set(() => IsCruiseCharter, ref _isCruiseCharter, value))
                {
                    OnIsCruiseCharterChanged();
                }
            }
        }

        /// <summary>
        /// Choosing no charter wipes both C/P dates and drops both mandatory flags before raising
        /// TypeChanged, so listeners see the cleared state.
        /// </summary>
        public bool? IsNoCharter
        {
            get { return isNoCharter; }
            set
            {
                if (Set(() => IsNoCharter, ref isNoCharter, value))
                {
                    if (value.HasValue && value == true)
                    {
                        // IsTimeCharter and IsVoyageCharter are not cleared here and can stay true
                        // alongside this flag. CharterType alone records which type was chosen
                        // last.
                        CharterType = EnumsHelper.GetKeyValue(VoyageCharterType.NoCharter);
                        IsCharterNumberMandatory = false;
                        IsCPEndDateMandatory = false;
                        // Clearing these dates keeps the C/P end-before-start check from firing on
                        // values that no longer apply.
                        CpDate = null;
                        ChtCpendDate = null;
                        if (TypeChanged != null)
                        {
                            TypeChanged(this, EventArgs.Empty);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Operator charter clears only IsNoCharter. The time and voyage flags are left as they
        /// were.
        /// </summary>
        public bool? IsOperatorCharter
        {
            get { return isOperatorCharter; }
            set
            {
                if (Set(() => IsOperatorCharter, ref isOperatorCharter, value))
                {
                    if (value.HasValue && value == true)
                    {
                        CharterType = EnumsHelper.GetKeyValue(VoyageCharterType.Operator);
                        if (value.HasValue && value == true)
                        {
                            IsNoCharter = false;
                        }
                    }
                }
            }
        }

        public bool IsCharterNumberMandatory
        {
            get { return _isCharterNumberMandatory; }
            set
            {
                // SetMandatoryFields runs only when the flag actually changes. For example, the
                // time charter and voyage charter flags both set it to true, so switching from one
                // to the other does not re-derive wind force or the cruise default.
                if (Set(() => IsCharterNumberMandatory, ref _isCharterNumberMandatory, value))
                {
                    SetMandatoryFields();
                }
            }
        }

        /// <summary>
        /// Set by the charter type flags and read by the C/P end rule, which reports a blank C/P
        /// end date only while this is true.
        /// </summary>
        public bool IsCPEndDateMandatory
        {
            get { return _isCPEndMandatory; }
            set { Set(() => IsCPEndDateMandatory, ref _isCPEndMandatory, value); }
        }

        /// <summary>
        /// Derived by SetMandatoryFields. The wind force rule reads the backing field, which holds
        /// the same value.
        /// </summary>
        public bool IsWindForceMandatory
        {
            get { return _isWindForceMandatory; }
            set { Set(() => IsWindForceMandatory, ref _isWindForceMandatory, value); }
        }

        public bool IsPassengerVessel
        {
            get { return _isPassengerVessel; }
            set { Set(() => IsPassengerVessel, ref _isPassengerVessel, value); }
        }

        public bool IsOffShoreVessel
        {
            get { return _isOffShoreVessel; }
            set { Set(() => IsOffShoreVessel, ref _isOffShoreVessel, value); }
        }

        /// <summary>
        /// Editability gates the ballast and loaded mandatory flags. They are recomputed here
        /// because they depend on both the speed and CanEditView. A null speed compares as false,
        /// so it never makes the fields mandatory.
        /// </summary>
        public bool CanEditView
        {
            get { return _canEditView; }
            set
            {
                if (Set(() => CanEditView, ref _canEditView, value))
                {

                    // With no entity attached, the ballast and loaded flags keep their previous
                    // values. Changing CanEditView does not call SetCharterCruiseEnability or
                    // SetMandatoryFields, so the number field and wind force follow editability
                    // only at their next recomputation.
                    if (Entity != null)
                    {
                        BallastMandatory = Entity.MinAvgBallastSpeed > 0f && CanEditView;
                        LoadedMandatory = Entity.MinAvgLoadedSpeed > 0f && CanEditView;
                    }
                }
            }
        }

        /// <summary>
        /// Derived by SetCharterCruiseEnability. The setter only stores the value and notifies.
        /// </summary>
        public bool IsCharterCruiseNumberEnabled
        {
            get { return _isCharterCruiseNumberEnabled; }
            set { Set(() => IsCharterCruiseNumberEnabled, ref _isCharterCruiseNumberEnabled, value); }
        }

        public int AttachmentCount
        {
            get { return _attachmentCount; }
            set { Set(() => AttachmentCount, ref _attachmentCount, value); }
        }

        public RelayCommand EditProjectOrderCommand
        {
            get
            {
                // The RelayCommand is built without a can-execute delegate, so the command is
                // always enabled.
                return _editProjectOrderCommand 
                       ?? (_editProjectOrderCommand = new RelayCommand(EditProjectOrder));
            }
        }
        #endregion

        #region constructors

        /// <summary>
        /// This wraps an existing entity. OnCreated is not called, so only the initialisation
        /// shared with new records runs.
        /// </summary>
        public CharterCruiseDetailViewModel(CharterCruiseDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This builds a new blank entity. OnCreated must run before OnInitialised so that defaults
        /// exist when the type flags are derived.
        /// </summary>
        public CharterCruiseDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CharterCruiseDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// This constructor leaves no entity and registers no messages or validations.
        /// </summary>
        public CharterCruiseDetailViewModel()
        {
        }
        #endregion

        #region private methods

        /// <summary>
        /// The messenger registration is keyed on ID, so only history lists sent with this view
        /// model's ID reach AddCharterOrder. Cleanup must unregister with the same ID.
        /// </summary>
        void OnInitialised()
        {
            // Each instance registers with its own ID as token, so instances with different IDs do
            // not receive each other's history lists.
            Messenger.Default.Register<List<PosCharterHistory>>(this, ID, AddCharterOrder);
            CreateValidations();
            // The backing fields are set directly so the setters' side effects do not run: no
            // CharterType rewrite, no charterer reference cleared, no dirty marking on load.
            // Change notifications are raised by hand afterwards.
            if (CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.Cruise))
            {
                _isCruiseCharter = true;
            }
            else if(CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.Charter))
            {
                _isCruiseCharter = false;
            }

            // A project order overrides the cruise flag set above. Charter types other than
            // cruise, charter and project order leave both fields at their previous values, and
            // the cruise field starts as true.
            if (CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.ProjectOrder))
            {
                _isProjectOrder = true;
                _isCruiseCharter = false;
            }
            else if (CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.Charter))
            {
                _isProjectOrder = false;
            }
            RaisePropertyChanged(() => IsCruiseCharter);
            RaisePropertyChanged(() => IsProjectOrder);
        }

        /// <summary>
        /// The charter type is mapped back to the project order flag only for offshore vessels.
        /// Other vessel kinds ignore a type change here.
        /// </summary>
        void OnCharterTypeChanged()
        {
            if (IsOffShoreVessel)
            {
                IsProjectOrder = CharterType == EnumsHelper.GetKeyValue(VoyageCharterType.ProjectOrder);
                // The reference is cleared even when IsProjectOrder did not change, so every
                // CharterType change on an offshore vessel discards the charter/cruise or project
                // number.
                ChtChartererRef = null;
                // The backing field is written so the cruise handler does not run and overwrite
                // CharterType again.
                _isCruiseCharter = false;
                SetCharterCruiseEnability();
            }
        }

        void OnMinAvgBallastSpeedChanged()
        {
            // The lifted comparison treats null as not greater than zero. For example, 0.5 in an
            // editable view sets the flag, while 0, a null speed or a read-only view clears it.
            BallastMandatory = MinAvgBallastSpeed > 0f && CanEditView;
        }

        void OnMinAvgLoadedSpeedChanged()
        {
            LoadedMandatory = MinAvgLoadedSpeed > 0f && CanEditView;
        }

        /// <summary>
        /// The save task from the data service is returned without awaiting, so whoever awaits
        /// ExecuteSave sees its completion, failure or cancellation.
        /// </summary>
        protected override Task<UpdateResponse<CharterCruiseDetail>> ExecuteSave(CharterCruiseDetail entity, CancellationToken token)
        {
            return VMService.DataService.SSMarineAPI.SaveCharterCruiseDetail(entity, token);
        }
         
        /// <summary>
        /// Both the base checks and the history delegate are always evaluated. The base result is
        /// computed first so its errors are populated even when the history check fails.
        /// </summary>
        public override bool Validate()
        {
            bool result = base.Validate();
            result = IsValidPosCharterHistories && result;
            return result;
        }

        /// <summary>
        /// Calls OnStartDateChangedAction when one is attached and does nothing otherwise.
        /// </summary>
        void RaiseOnStartDateChangedAction()
        {
            if (OnStartDateChangedAction != null)
            {
                OnStartDateChangedAction();
            }
        }

        /// <summary>
        /// The null final argument and this.ID are passed through to the edit view. The edited list
        /// is expected back through the messenger registration keyed on the same ID.
        /// </summary>
        private void EditProjectOrder()
        {
            VMService.ModuleNavigationService.VoyageReporting
                     .NavigateEditProjectOrderView(NavigationContext, 
                                                   VesId, 
                                                   this.ID, 
                                                   PosCharterHistories, 
                                                   StartDate, 
                                                   null);
        }

        /// <summary>
        /// The port lookups are recreated on every call. The attachment collection is created only
        /// once, so the change handler is never subscribed twice.
        /// </summary>
        public void InitialiseLookupsForProjectOrder()
        {
            // Each lookup reports selections through its callback below, which writes StartPort or
            // EndPort. A new selection therefore goes through the normal property setter with its
            // dirty call and notification.
            StartPortLookup = new PortLookupControlViewModel(NavigationContext, null, null, StartLookupChanged);
            EndPortLookup = new PortLookupControlViewModel(NavigationContext, null, null, EndLookupChanged);

            if (Items == null)
            {
                // The attachment parameters tie documents to this vessel and to the history
                // sub-module and category. VesId is read once, here.
                Items = new DocumentDetailCollectionViewModel(
                    NavigationContext,
                    new AttachmentParameters
                       {
                           VesselId = VesId,
                           DocumentSubModule = SubModule.CPosCharterHistory,
                           Category = DocumentCategory.PosCharterHistory,
                           EtxId = "GLAS00000074"
                       });

                Items.OnDocumentCollectionChanged += RaiseDocChanges;
            }
        }

        void RaiseDocChanges()
        {
            // A missing collection counts as zero attachments.
            AttachmentCount = Items != null ? Items.AttachmentCount : 0;
        }

        /// <summary>
        /// Clearing the lookup or selecting an entry with no entity clears EndPort.
        /// </summary>
        private void EndLookupChanged(PortLookupWrapper selectedEndPort)
        {
            if (selectedEndPort != null && selectedEndPort.Entity != null)
            {
                EndPort = selectedEndPort.Entity.PortIdentifier;
            }
            else
            {
                EndPort = null;
            }
        }

        /// <summary>
        /// Mirrors EndLookupChanged for the start port. A cleared lookup or an entry with no entity
        /// sets StartPort to null.
        /// </summary>
        private void StartLookupChanged(PortLookupWrapper selectedStartPort)
        {
            if (selectedStartPort != null && selectedStartPort.Entity != null)
            {
                StartPort = selectedStartPort.Entity.PortIdentifier;
            }
            else 
            {
                StartPort = null;
            }
        }

        /// <summary>
        /// Finds the nearest charter ending before this record and the nearest starting after it,
        /// and stores their dates in _closestEndDate and _closestStartDate. The list is sorted
        /// newest start first, so the first match in each loop is the closest one. A null list
        /// clears _charterList but leaves the previously found closest dates as they were.
        /// </summary>
        public void SetCharterList(List<VoyageCharterCruiseDetail> charterList)
        {
            // OrderByDescending is a stable sort, so entries with the same start date keep their
            // input order. ToList builds a fresh list, so the caller's list is not reordered.
            charterList = charterList == null ? null : charterList.OrderByDescending(c => c.StartDate).ToList();
            _charterList = charterList;
            // An empty list leaves both closest dates as they were, just as a null list does.
            if (_charterList != null && _charterList.Any())
            {
                // With no ChtId the record is treated as new and both bounds are the current time.
                // For a saved record, todate is its start and fromdate is its end, or its start
                // when there is no end.
                var todate = DateTime.Now;
                var fromdate = DateTime.Now;
                if (!string.IsNullOrWhiteSpace(ChtId))
                {
                    // These casts throw if StartDate is null while ChtId is set, so a saved record
                    // must carry a start date.
                    todate = (DateTime)StartDate;
                    // For a saved record with start 6 Mar and end 7 Mar, todate becomes 6 Mar and
                    // fromdate 7 Mar. With no end date, both become 6 Mar.
                    fromdate = (EndDate.HasValue) ? (DateTime)EndDate : (DateTime)StartDate;
                }
                VoyageCharterCruiseDetail charterRecordBefore = null, charterRecordAfter = null;

                // Every entry in the list must have a StartDate, because .Value is read on each
                // one without a check.
                DateTime datetoCheck = _charterList.FirstOrDefault().StartDate.Value;
                // The search ceiling starts at the newest charter's end date, or at its start date
                // when it is still open.
                DateTime currentLargestDate = _charterList.FirstOrDefault().EndDate.HasValue
                                    ? _charterList.FirstOrDefault().EndDate.Value
                                    : datetoCheck;
                // Walking from newest to oldest, each entry that starts after this record and no
                // later than the current ceiling lowers the ceiling. The last one kept is the
                // earliest later start. For example, with starts of 10 Mar, 5 Mar and 1 Mar and a
                // fromdate of 2 Mar, the ceiling moves to 10 Mar and then 5 Mar, so 5 Mar becomes
                // the closest start after.
                foreach (var charterListItem in charterList)
                {
                    if (charterListItem.StartDate.Value <= currentLargestDate && charterListItem.StartDate.Value > fromdate)
                    {
                        currentLargestDate = charterListItem.StartDate.Value;
                        charterRecordAfter = charterListItem;
                    }
                }

                // The first entry, newest first, that ends before this record starts and within
                // the ceiling is the previous charter. An open-ended entry counts instead when its
                // own start comes before todate.
                foreach (var charterListItem in charterList)
                {
                    // For example, take entries starting 10 Mar (ending 20 Mar), 5 Mar (ending 8
                    // Mar) and 1 Mar (ending 3 Mar) and a record from 6 Mar to 7 Mar. The first
                    // loop lowers the ceiling to 10 Mar. Here 20 Mar is above the ceiling, 8 Mar
                    // is not before 6 Mar, and 1 Mar's end of 3 Mar is taken as the previous
                    // charter.
                    if (charterListItem.EndDate.HasValue
                        && charterListItem.EndDate.Value <= currentLargestDate
                        && charterListItem.EndDate.Value < todate)
                    {
                        datetoCheck = charterListItem.EndDate.Value;
                        charterRecordBefore = charterListItem;
                        // The break keeps the newest qualifying entry. Without it, older charters
                        // would overwrite the match.
                        break;
                    }

                    // The ceiling is not applied to an open-ended entry; only its start is
                    // compared. For example, an open entry starting 1 Mar counts as the previous
                    // charter for a record starting 6 Mar.
                    if (!charterListItem.EndDate.HasValue
                        && charterListItem.StartDate.Value <= datetoCheck
                        && charterListItem.StartDate.Value < todate)
                    {
                        datetoCheck = charterListItem.StartDate.Value;
                        charterRecordBefore = charterListItem;
                        break;
                    }
                }
                if (charterRecordBefore != null)
                {
                    // An open-ended previous charter has no end date, so its start date stands in
                    // as the boundary.
                    _closestEndDate = charterRecordBefore.EndDate.HasValue 
                                ? charterRecordBefore.EndDate.Value 
                                : charterRecordBefore.StartDate.Value;
                }
                if (charterRecordAfter != null)
                {                    
                    _closestStartDate = charterRecordAfter.StartDate.Value;
                }
            }
        }

        /// <summary>
        /// This runs whenever the charter-number requirement changes. Wind force is required only
        /// for editable, mandatory-number charters that are neither passenger nor offshore vessels.
        /// </summary>
        public void SetMandatoryFields()
        {
            // For example, an editable time charter on a vessel that is neither passenger nor
            // offshore makes wind force mandatory, while the same charter on a passenger or
            // offshore vessel does not.
            IsWindForceMandatory = _isCharterNumberMandatory && CanEditView && !_isPassengerVessel && !_isOffShoreVessel;
            // Passenger vessels default to cruise and all others to charter. This overwrites any
            // cruise toggle the user made.
            IsCruiseCharter = _isPassengerVessel;
        }

        /// <summary>
        /// The type is rewritten only for passenger vessels. The charterer reference is cleared for
        /// every vessel, since its meaning depends on the mode.
        /// </summary>
        void OnIsCruiseCharterChanged()
        {
            if (IsPassengerVessel)
            {
                CharterType = _isCruiseCharter
                          ? EnumsHelper.GetKeyValue(VoyageCharterType.Cruise)
                          : EnumsHelper.GetKeyValue(VoyageCharterType.Charter);
            }
            ChtChartererRef = null;
            SetCharterCruiseEnability();
        }

        /// <summary>
        /// Called after every toggle of the cruise or project order flag and after type changes on
        /// offshore vessels. For example, project order in a read-only view still leaves the field
        /// disabled.
        /// </summary>
        public void SetCharterCruiseEnability()
        {
            // The number field is editable only in an editable view and only for cruise or project
            // order modes.
            IsCharterCruiseNumberEnabled = CanEditView && (_isCruiseCharter || _isProjectOrder);
        }

        /// <summary>
        /// Parses with int.TryParse, which allows surrounding whitespace and a leading sign. For
        /// example " 42 " gives 42 and "-3" gives -3, while "", "4.2" and numbers beyond the Int32
        /// range give null.
        /// </summary>
        static int? ToNullableInt(string number)
        {
            int result;
            if (int.TryParse(number, out result)) return result;
            return null;
        }

        /// <summary>
        /// These rules cover the regular charter/cruise screen. Several apply only to passenger
        /// vessels or to mandatory-number types, and they read the current flags each time they are
        /// evaluated.
        /// </summary>
        void CreateValidations()
        {
            #region pos charter history level validation

            AddPropertyValidation(() => StartPort, () => string.IsNullOrWhiteSpace(StartPort) ? "Start port cannot be blank." : null);
            // Both the blank check and the passenger-vessel condition must hold, so a blank end
            // port on any other vessel passes.
            AddPropertyValidation(() => EndPort, () => string.IsNullOrWhiteSpace(EndPort) && IsPassengerVessel ? "End port cannot be blank." : null);
            AddPropertyValidation(() => StartDate, ValidateStartDate);
            AddPropertyValidation(() => EndDate, ValidateEndDate);
            // The end UTC is required only for passenger vessels, matching the end port and end
            // date rules.
            AddPropertyValidation(() => SelectedStartUTC, () => SelectedStartUTC == null ? "Delivery date GMT cannot be blank." : null);
            AddPropertyValidation(() => SelectedEndUTC, () => SelectedEndUTC == null && IsPassengerVessel ? "Delivery date GMT cannot be blank." : null);
            AddPropertyValidation(() => ChtCharterer, ValidateCharterer);

            AddPropertyValidation(() => CpDate, () =>
            {
                // For example, on an editable time charter IsCharterNumberMandatory is true, so a
                // missing C/P start date fails. After IsNoCharter is set to true the flag is
                // false, and the same missing date passes.
                return IsCharterNumberMandatory && !CpDate.HasValue ? "C/P start date cannot be blank." : null;
            });
            AddPropertyValidation(() => ChtCpendDate, () =>
            {
                // The blank check takes precedence. When both C/P dates exist, the end date may
                // not precede the start date, and equal dates pass.
                return (IsCPEndDateMandatory && !ChtCpendDate.HasValue) ? "C/P end date cannot be blank." : (ChtCpendDate != null && CpDate != null && ChtCpendDate < CpDate) ? "C/P end date cannot be less than C/P start date." : null;}) ;

            AddPropertyValidation(() => ChtChartererRef, ValidateCharterRef);

            AddPropertyValidation(() => Number, () =>
            {
                // The blank branch comes first, so a blank number reports blank rather than
                // invalid. When the number is not mandatory, any text passes, including letters.
                if (IsCharterNumberMandatory && string.IsNullOrWhiteSpace(Number))
                {
                    return "Charter number cannot be blank.";
                }
                else if (IsCharterNumberMandatory && !string.IsNullOrWhiteSpace(Number) && !IsValidCharterNo(Number))
                {
                    return "Charter number is invalid";
                }
                return null;
            } );

            AddPropertyValidation(() => VoyageNumber, () =>
            {
                // No range is checked, so any present voyage number passes, including zero or a
                // negative number.
                if (IsCharterNumberMandatory && !VoyageNumber.HasValue)
                {
                    return "Voyage number cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => WindForce, () =>
                {
                    // The backing field is read here. It holds the value SetMandatoryFields last
                    // derived from the vessel kind and editability.
                    if (_isWindForceMandatory && string.IsNullOrWhiteSpace(WindForce))
                    {
                        return "Wind force cannot be blank.";
                    }
                    return null;
                });

            // Passengers are optional except on passenger vessels. Zero passengers is allowed,
            // while crew must be at least 1. Both are capped at 99999.
            AddPropertyValidation(() => Pax, () =>
            {
                if (_isPassengerVessel && !Pax.HasValue)
                {
                    return "No. of passenger cannot be blank";
                }
                else if (Pax.HasValue && Pax < 0)
                {
                    return "No. of passenger cannot be less than zero";
                }
                else if (Pax.HasValue && Pax.Value > 99999)
                {
                    return string.Format("No. of passenger cannot be greater than {0}", 99999);
                }
                return null;
            });
            AddPropertyValidation(() => Crew, () =>
            {
                // Unlike passengers, crew is required on every vessel and in both rule sets.
                if (!Crew.HasValue)
                {
                    return "No. of crew cannot be blank";
                }
                else if (Crew.HasValue && Crew <= 0)
                {
                    return "No. of crew cannot be less than or equal to zero";
                }
                else if (Crew.HasValue && Crew.Value > 99999)
                {
                    return string.Format("No. of crew cannot be greater than {0}", 99999);
                }
                return null;
            });
            #endregion
        }

        /// <summary>
        /// This replaces all regular rules with the project order set. Charterer, C/P and charter
        /// number checks are dropped, and project crew becomes required in the range 1 to 99999.
        /// </summary>
        public void CreateProjectValidations()
        {
            // ResetValidation runs first so that the regular rules added at construction stop
            // applying. The rules below then read the flags as they stand whenever they run.
            ResetValidation();
            // EndPort, SelectedEndUTC, VoyageNumber, WindForce, the charterer, the C/P dates and
            // Number get no rule in this set, so the project screen accepts them blank.
            AddPropertyValidation(() => StartPort, () => string.IsNullOrWhiteSpace(StartPort) ? "Start port cannot be blank." : null);
            AddPropertyValidation(() => StartDate, ValidateStartDate);
            AddPropertyValidation(() => EndDate, ValidateEndDate);
            AddPropertyValidation(() => SelectedStartUTC, () => SelectedStartUTC == null ? "Delivery date GMT cannot be blank." : null);
            // The project number is required only while project order mode is on.
            AddPropertyValidation(() => ChtChartererRef, () => string.IsNullOrWhiteSpace(ChtChartererRef) && _isProjectOrder ? string.Format("{0} cannot be blank", "Project No.") : null);
            // Unlike the regular set, passengers are never required here, only range-checked. For
            // example, 0 and 99999 pass, -1 fails as negative and 100000 fails as over the cap.
            AddPropertyValidation(() => Pax, () =>
            {
                if (Pax.HasValue && Pax < 0)
                {
                    return "No. of passenger cannot be less than zero";
                }
                else if (Pax.HasValue && Pax.Value > 99999)
                {
                    return string.Format("No. of passenger cannot be greater than {0}", 99999);
                }
                return null;
            });
            AddPropertyValidation(() => Crew, () =>
            {
                if (!Crew.HasValue)
                {
                    return "No. of crew cannot be blank";
                }
                else if (Crew.HasValue && Crew <= 0)
                {
                    return "No. of crew cannot be less than or equal to zero";
                }
                else if (Crew.HasValue && Crew.Value > 99999)
                {
                    return string.Format("No. of crew cannot be greater than {0}", 99999);
                }
                return null;
            });
            AddPropertyValidation(() => ChtProjectCrew, () =>
            {
                // For example, a blank value fails as blank, 0 fails as not positive, 1 passes and
                // 100000 fails as over the cap.
                if (!ChtProjectCrew.HasValue)
                {
                    return string.Format("{0} cannot be blank","No. of Project Crew");
                }
                else if (ChtProjectCrew.HasValue && ChtProjectCrew <= 0)
                {
                    return "No. of project crew cannot be less than or equal to zero";
                }
                else if (ChtProjectCrew.HasValue && ChtProjectCrew.Value > 99999)
                {
                    return string.Format("No. of project crew cannot be greater than {0}", 99999);
                }
                return null;
            });
        }

        /// <summary>
        /// Shared by both rule sets. Only a missing start date fails, and its order against the end
        /// date is checked in ValidateEndDate.
        /// </summary>
        string ValidateStartDate()
        {
            if (!StartDate.HasValue)
            {
                return "Start date cannot be blank.";
            }
            return null;
        }

        /// <summary>
        /// The end date is optional except for passenger vessels. An end date on the same day as
        /// the start date is allowed.
        /// </summary>
        string ValidateEndDate()
        {
            if (IsPassengerVessel && !EndDate.HasValue)
            {
                return "End date cannot be blank.";
            }
            else if (StartDate.HasValue && EndDate.HasValue && StartDate.Value > EndDate.Value)
            {
                return "End date cannot be less than start date. ";
            }
            return null;
        }

        /// <summary>
        /// Inclusive at both ends. For a range from 1 Mar to 5 Mar, both 1 Mar and 5 Mar count as
        /// between, while one second after 5 Mar does not.
        /// </summary>
        private bool IsBetween(DateTime sourceDate, DateTime startDate, DateTime endDate)
        {
            return (sourceDate >= startDate && sourceDate <= endDate);
        }

        /// <summary>
        /// This returns an empty string rather than null when there is no error.
        /// </summary>
        string ValidateCharterRef()
        {
            // This reads the cruise backing field, which starts as true. A record loaded with a
            // type other than cruise, charter or project order therefore fails here when its
            // reference is blank.
            if (_isCruiseCharter && string.IsNullOrWhiteSpace(ChtChartererRef))
            {
                return "Charter/Cruise number cannot be blank.";
            }
            return string.Empty;
        }

        /// <summary>
        /// The charterer is required unless the type is no charter or the vessel carries
        /// passengers.
        /// </summary>
        string ValidateCharterer()
        {
            // For example, a blank charterer fails on a time charter for a vessel that is not a
            // passenger vessel. It passes on a passenger vessel or when IsNoCharter is true. A
            // null IsNoCharter does not count as no charter.
            return string.IsNullOrWhiteSpace(ChtCharterer) &&
                   !(IsNoCharter == true || _isPassengerVessel)
                ? "Charter cannot be blank."
                : null;
        }

        /// <summary>
        /// The regex allows only digits, so a match equal to the whole input means the number is
        /// all digits. For example "123" passes and "12A" fails.
        /// </summary>
        bool IsValidCharterNo(string charterNo)
        {
            if (!string.IsNullOrWhiteSpace(charterNo))
            {
                var match = _regex.Match(charterNo);
                // The match must equal the whole text because $ also matches before a final
                // newline. For example, "123\n" matches as "123", which differs from the input, so
                // it fails. The only caller passes Number itself, so comparing with Number
                // compares with the input.
                return match != null && match.Value == Number;
            }
            return false;
        }

        /// <summary>
        /// Clears the dirty state of each attachment item. ToList takes a snapshot first, so
        /// ClearIsDirty does not run while the live collection is being enumerated.
        /// </summary>
        void ClearDirtyItems()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
        }

        /// <summary>
        /// An existing list is refilled in place so that holders of the same reference see the new
        /// entries. Replacing it in place does not mark the record dirty, while assigning a new
        /// list does.
        /// </summary>
        void AddCharterOrder(List<PosCharterHistory> addedEntries) 
        {
            // With no entity attached, the getter returns null and the setter ignores the list, so
            // nothing is stored. A null addedEntries makes AddRange throw ArgumentNullException
            // when a list already exists, and otherwise leaves the histories null.
            if (PosCharterHistories != null)
            {
                PosCharterHistories.Clear();
                PosCharterHistories.AddRange(addedEntries);
            }
            else
            {
                PosCharterHistories = addedEntries;
            }
        }

        #endregion

        #region ovverride methods

        /// <summary>
        /// The order here matters. Unregistering the messenger first stops late history updates
        /// from reaching a disposed instance. Attachment dirty flags are cleared before the
        /// collection is cleaned up, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<PosCharterHistory>>(
                this, ID, AddCharterOrder);

            // Every subscriber is detached so that listeners do not keep this view model alive.
            if (TypeChanged != null)
            {
                foreach (var handler in TypeChanged.GetInvocationList())
                {
                    TypeChanged -= (EventHandler)handler;
                }
                TypeChanged = null;
            }

            if (StartPortLookup != null)
            {
                // Each lookup is cleaned up before its reference is cleared. Clearing goes through
                // the setter, so bindings get a change notification.
                StartPortLookup.Cleanup();
                StartPortLookup = null;
            }

            if (EndPortLookup != null)
            {
                EndPortLookup.Cleanup();
                EndPortLookup = null;
            }

            // The backing field is used here, so releasing the collection raises no Items
            // notification, unlike the lookups above.
            if (_items != null)
            {
                ClearDirtyItems();
                _items.OnDocumentCollectionChanged -= RaiseDocChanges;
                _items.Cleanup();
                _items = null;
            }
            OnStartDateChangedAction = null;
            base.Cleanup();
        }

        #endregion
        #endregion
        /// <summary>
        /// Each Changing hook receives the proposed value by ref, and each Changed hook runs only
        /// after a real change. By the language rules for partial methods, a call to a hook with no
        /// implementing declaration is omitted.
        /// </summary>
        partial void OnAuxCodeChanging(ref string value);
        partial void OnAuxCodeChanged();
        partial void OnBallastDoConsumptionChanging(ref float? value);
        partial void OnBallastDoConsumptionChanged();
        partial void OnBallastFoConsumptionChanging(ref float? value);
        partial void OnBallastFoConsumptionChanged();
        partial void OnBallastGoConsumptionChanging(ref float? value);
        partial void OnBallastGoConsumptionChanged();
        partial void OnBallastLngConsumptionChanging(ref float? value);
        partial void OnBallastLngConsumptionChanged();
        partial void OnBallastLsfoConsumptionChanging(ref float? value);
        partial void OnBallastLsfoConsumptionChanged();
        partial void OnBudgetDistanceChanging(ref decimal? value);
        partial void OnBudgetDistanceChanged();
        /// <summary>
        /// CharterType has only a Changing hook here, because its Changed handler is the ordinary
        /// method OnCharterTypeChanged defined above.
        /// </summary>
        partial void OnCharterTypeChanging(ref string value);
        partial void OnChtChartererChanging(ref string value);
        partial void OnChtChartererChanged();
        partial void OnChtChartererRefChanging(ref string value);
        partial void OnChtChartererRefChanged();
        partial void OnChtCpendDateChanging(ref DateTime? value);
        partial void OnChtCpendDateChanged();
        partial void OnChtCplRpmChanging(ref decimal? value);
        partial void OnChtCplRpmChanged();
        partial void OnChtIdChanging(ref string value);
        partial void OnChtIdChanged();
        partial void OnChtProjectCrewChanging(ref int? value);
        partial void OnChtProjectCrewChanged();
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        partial void OnCompanyChanging(ref Company value);
        partial void OnCompanyChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnCpDateChanging(ref DateTime? value);
        partial void OnCpDateChanged();
        partial void OnCrewChanging(ref int? value);
        partial void OnCrewChanged();
        partial void OnEconomicDoConsumptionChanging(ref decimal? value);
        partial void OnEconomicDoConsumptionChanged();
        partial void OnEconomicFoConsumptionChanging(ref decimal? value);
        partial void OnEconomicFoConsumptionChanged();
        partial void OnEconomicGoConsumptionChanging(ref decimal? value);
        partial void OnEconomicGoConsumptionChanged();
        partial void OnEconomicLngConsumptionChanging(ref decimal? value);
        partial void OnEconomicLngConsumptionChanged();
        partial void OnEconomicLsfoConsumptionChanging(ref decimal? value);
        partial void OnEconomicLsfoConsumptionChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
        partial void OnEndPortChanging(ref string value);
        partial void OnEndPortChanged();
        partial void OnEndTimeZoneChanging(ref decimal? value);
        partial void OnEndTimeZoneChanged();
        partial void OnHasDocumentsChanging(ref bool? value);
        partial void OnHasDocumentsChanged();
        partial void OnIsDeletedChanging(ref bool? value);
        partial void OnIsDeletedChanged();
        partial void OnLoadedDoConsumptionChanging(ref float? value);
        partial void OnLoadedDoConsumptionChanged();
        partial void OnLoadedGoConsumptionChanging(ref float? value);
        partial void OnLoadedGoConsumptionChanged();
        partial void OnLoadedlFoConsumptionChanging(ref float? value);
        partial void OnLoadedlFoConsumptionChanged();
        partial void OnLoadedlLngConsumptionChanging(ref float? value);
        partial void OnLoadedlLngConsumptionChanged();
        partial void OnLoadedLsfoConsumptionChanging(ref float? value);
        partial void OnLoadedLsfoConsumptionChanged();
        /// <summary>
        /// MinAvgBallastSpeed and MinAvgLoadedSpeed likewise have only Changing hooks here. Their
        /// Changed handlers are the ordinary methods above that recompute the mandatory flags.
        /// </summary>
        partial void OnMinAvgBallastSpeedChanging(ref float? value);
        partial void OnMinAvgEconomicSpeedChanging(ref decimal? value);
        partial void OnMinAvgEconomicSpeedChanged();
        partial void OnMinAvgLoadedSpeedChanging(ref float? value);
        partial void OnNumberChanging(ref string value);
        partial void OnNumberChanged();
        partial void OnPaxChanging(ref int? value);
        partial void OnPaxChanged();
        partial void OnRpmChanging(ref decimal? value);
        partial void OnRpmChanged();
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnStartPortChanging(ref string value);
        partial void OnStartPortChanged();
        partial void OnStartTimeZoneChanging(ref decimal? value);
        partial void OnStartTimeZoneChanged();
        partial void OnSuperNumChanging(ref int? value);
        partial void OnSuperNumChanged();
        partial void OnSwlIdChanging(ref string value);
        partial void OnSwlIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVoyageNumberChanging(ref int? value);
        partial void OnVoyageNumberChanged();
        partial void OnWindForceChanging(ref string value);
        partial void OnWindForceChanged();
        partial void OnUniqueIdentifierChanging(ref string value);
        partial void OnUniqueIdentifierChanged();
        partial void OnPosCharterHistoriesChanging(ref List<PosCharterHistory> value);
        partial void OnPosCharterHistoriesChanged();
    }
}
