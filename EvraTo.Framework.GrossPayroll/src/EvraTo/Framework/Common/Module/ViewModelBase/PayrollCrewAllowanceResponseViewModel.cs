/*
 * Wraps a PayrollCrewAllowanceResponse entity as a bindable view model: each property reads from
 * and writes through to the entity, marking it dirty on real changes and raising change
 * notifications. A group identifier is built once at construction from the vessel, rank, service
 * and service dates, giving rows that share those values the same key. A lazily created command
 * opens the crew list for the row's vessel, gated by an access flag that the owner of this view
 * model must set. Cleanup drops the command before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every entity-backed property below follows the same rules: with no entity the getter returns
    /// a default and the setter ignores the value.
    /// </summary>
    public class PayrollCrewAllowanceResponseViewModel : BaseEntityWrapper<PayrollCrewAllowanceResponse>
    {
        #region Variables

        /// <summary>
        /// Holds the key built by OnInitialised; stays null when the parameterless constructor is
        /// used, because that path never calls OnInitialised.
        /// </summary>
        private string _crewAllowanceGroupIdentifier;
        /// <summary>
        /// Nothing in this class sets this flag, so it stays false until the owner assigns it, and
        /// the crew list command then only shows a warning.
        /// </summary>
        private bool _hasCrewListAccess;

        #endregion

        #region Properties

        public string VesselId
        {
            // Returns null rather than throwing when no entity is wrapped, so bindings can read it
            // at any time.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // The static Equals handles null on either side, so clearing a null value to
                    // null is not a change and does not mark the entity dirty.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bound controls refresh on every
                    // assignment; only the dirty mark depends on an actual change.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string RankId
        {
            get { return Entity != null ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string ServiceId
        {
            get { return Entity != null ? Entity.ServiceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceId, value))
                    {
                        Entity.ServiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceId);
                }
            }
        }

        public string StsId
        {
            get { return Entity != null ? Entity.StsId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StsId, value))
                    {
                        Entity.StsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StsId);
                }
            }
        }

        public DateTime ServiceStartDate
        {
            // With no entity this is DateTime.MinValue, which then also feeds into the group
            // identifier.
            get { return Entity == null ? default(DateTime) : Entity.ServiceStartDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value differing just in Kind
                    // counts as unchanged and does not mark the entity dirty.
                    if (!Equals(Entity.ServiceStartDate, value))
                    {
                        Entity.ServiceStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceStartDate);
                }
            }
        }

        public DateTime ServiceEndDate
        {
            get { return Entity == null ? default(DateTime) : Entity.ServiceEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceEndDate, value))
                    {
                        Entity.ServiceEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServiceEndDate);
                }
            }
        }

        public string AllowanceStatusId
        {
            get { return Entity != null ? Entity.AllowanceStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowanceStatusId, value))
                    {
                        Entity.AllowanceStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowanceStatusId);
                }
            }
        }

        public string AllowanceStatusDescription
        {
            get { return Entity != null ? Entity.AllowanceStatusDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowanceStatusDescription, value))
                    {
                        Entity.AllowanceStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowanceStatusDescription);
                }
            }
        }

        public string AllowanceStatusShortCode
        {
            get { return Entity != null ? Entity.AllowanceStatusShortCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowanceStatusShortCode, value))
                    {
                        Entity.AllowanceStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowanceStatusShortCode);
                }
            }
        }

        public decimal? Days
        {
            // Nullable, so an unset day count stays distinct from zero.
            get { return Entity == null ? default(decimal?) : Entity.Days; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value, not scale: setting 5.00 over a
                    // stored 5.0 is treated as unchanged, the entity keeps 5.0 and is not marked
                    // dirty.
                    if (!Equals(Entity.Days, value))
                    {
                        Entity.Days = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Days);
                }
            }
        }

        public string PayscaleId
        {
            get { return Entity != null ? Entity.PayscaleId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayscaleId, value))
                    {
                        Entity.PayscaleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayscaleId);
                }
            }
        }

        public string PayScaleName
        {
            get { return Entity != null ? Entity.PayScaleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayScaleName, value))
                    {
                        Entity.PayScaleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayScaleName);
                }
            }
        }

        public decimal? AllowancePerDayCost
        {
            get { return Entity == null ? default(decimal?) : Entity.AllowancePerDayCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowancePerDayCost, value))
                    {
                        Entity.AllowancePerDayCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowancePerDayCost);
                }
            }
        }

        public decimal? AllowanceTotalDayCost
        {
            // Stored as given; nothing in this class derives it from Days and AllowancePerDayCost,
            // so changing either of those leaves this total as it was.
            get { return Entity == null ? default(decimal?) : Entity.AllowanceTotalDayCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllowanceTotalDayCost, value))
                    {
                        Entity.AllowanceTotalDayCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllowanceTotalDayCost);
                }
            }
        }

        public bool IsAllowPartDays
        {
            // Reads as false when no entity is wrapped.
            get { return Entity != null ? Entity.IsAllowPartDays : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAllowPartDays, value))
                    {
                        Entity.IsAllowPartDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAllowPartDays);
                }
            }
        }

        #endregion

        #region Constructor 
        /// <summary>
        /// Initialise with navigation context
        /// </summary>
        public PayrollCrewAllowanceResponseViewModel(PayrollCrewAllowanceResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initialise with navigation context and marking dirty
        /// </summary>
        public PayrollCrewAllowanceResponseViewModel(PayrollCrewAllowanceResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor so Entity is already assigned when the identifier is
            // built from its fields.
            OnInitialised();
        }

        /// <summary>
        /// Initialise with navigation context
        /// </summary>
        public PayrollCrewAllowanceResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initialise with navigation context and marking dirty
        /// </summary>
        public PayrollCrewAllowanceResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayrollCrewAllowanceResponse(), context, true, isStartMarkingDirty, true)
        {
            // Same as the other constructor, but over a freshly created empty entity, so string
            // parts of the identifier start out null.
            OnInitialised();
        }

        /// <summary>
        /// Initialise of entity
        /// </summary>
        public PayrollCrewAllowanceResponseViewModel()
        {
        }

        #endregion

        #region ViewModel Methods

        /// <summary>
        /// Called once per construction; later edits to VesselId, RankId, ServiceId or the dates do
        /// not rebuild the identifier, so it keeps the values the row was created with.
        /// </summary>
        private void OnInitialised()
        {
            // For VesselId "V1", RankId "R2", ServiceId "S3" this gives "V1-R2-S3-" followed by
            // the start date, "-" and the end date; null parts concatenate as empty, and the dates
            // use the current culture's ToString, so the same row gives different keys under
            // different cultures.
            CrewAllowanceGroupIdentifier = VesselId + "-" + RankId + "-" + ServiceId + "-" + ServiceStartDate.ToString() + "-" + ServiceEndDate.ToString();
        }

        public string CrewAllowanceGroupIdentifier
        {
            get => _crewAllowanceGroupIdentifier;
            // MvvmLight's Set stores the value and raises PropertyChanged only when the new value
            // differs from the field.
            set => Set(() => CrewAllowanceGroupIdentifier, ref _crewAllowanceGroupIdentifier, value);
        }

        public bool HasCrewListAccess
        {
            get => _hasCrewListAccess;
            // Assign this before the command is invoked; the check happens at execution time, not
            // when the command is created.
            set => Set(() => HasCrewListAccess, ref _hasCrewListAccess, value);
        }

        #region Open Crew List Command

        private RelayCommand _openCrewListCommand;

        public RelayCommand OpenCrewListCommand
        {
            get
            {
                // Created on first access and reused afterwards; no CanExecute is supplied, so the
                // command is always enabled and the checks happen inside OpenCrewList.
                return _openCrewListCommand ?? (_openCrewListCommand = new RelayCommand(OpenCrewList));
            }
        }

        private void OpenCrewList()
        {
            // Both the id and the name are needed for navigation; if either is null or empty the
            // command does nothing and shows no message.
            if (!string.IsNullOrEmpty(VesselId) && !string.IsNullOrEmpty(VesselName))
            {
                if (HasCrewListAccess)
                {
                    // Navigates to the crew list for this row's vessel.
                    VMService.ModuleNavigationService.Crew.CrewListStartView(VesselId, VesselName, false);
                }
                else
                {
                    // Access is denied with a warning on the UI rather than by disabling the
                    // command.
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "You do not have access to crew list.");
                }
            }
        }

        #endregion

        #endregion

        #region Dispose  
        /// <summary>
        /// Dispose view model
        /// </summary>
        public override void Cleanup()
        {
            // Clearing the field lets the getter build a fresh command if it is read again after
            // cleanup, instead of handing out the old instance.
            _openCrewListCommand = null;
            // Base cleanup runs last, after this class has released its own command.
            base.Cleanup();
        }
        #endregion
    }
}
