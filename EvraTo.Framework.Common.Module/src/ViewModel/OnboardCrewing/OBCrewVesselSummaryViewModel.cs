/*
 * Wraps one onboard crewing vessel summary entity for binding. Most properties read from and write
 * to the wrapped entity, and only a real change marks it dirty. A few display values are derived:
 * VesselAge from the build date, PayrollStatusName and PeriodStatusColour from the payroll status
 * key, and the two account status colours from their status keys, each mapped through EnumsHelper
 * and Enum.Parse. OnInitialised computes all of them and is called by the constructor, by
 * OnEntityChanged and by the setters of the four source properties. NavigateVesselCommand passes
 * the vessel id to the module navigation service, and Cleanup drops the cached command before the
 * base cleanup runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.OnboardCrewing
{
    /// <summary>
    /// Wraps one OBCrewVesselSummary for display. The status colours and VesselAge are worked out
    /// in OnInitialised, again whenever the entity or a property they come from is set.
    /// </summary>
    public class OBCrewVesselSummaryViewModel : BaseEntityWrapper<OBCrewVesselSummary>
    {

        #region Constructors
        public OBCrewVesselSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OBCrewVesselSummary(), context, true, isStartMarkingDirty, true)
        {
            // This runs straight after the base constructor, against the new OBCrewVesselSummary
            // passed to base. Setting the entity, VesselBuildYear, PayrollStatus or the status ids
            // afterwards works the derived values out again.
            OnInitialised();
        }

        #endregion Constructors

        #region Property

        /// <summary>
        /// Written each time OnInitialised runs. The public setter can also change it, but the next
        /// recalculation overwrites that value.
        /// </summary>
        int _vesselAge;
        public int VesselAge
        {
            get { return _vesselAge; }
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }

        /// <summary>
        /// Filled from PayrollStatus by EnumsHelper's name lookup. While PayrollStatus is blank,
        /// OnInitialised leaves whatever name it last held.
        /// </summary>
        string _payrollStatusName;
        public string PayrollStatusName
        {
            get { return _payrollStatusName; }
            set { Set(() => PayrollStatusName, ref _payrollStatusName, value); }
        }

        /// <summary>
        /// Set only for the seven payroll statuses handled in SetPeriodStatusKPI. Any other status,
        /// or a blank PayrollStatus, leaves the previous colour, or the KPI default if none was
        /// ever set.
        /// </summary>
        KPI _periodStatusColour;
        public KPI PeriodStatusColour
        {
            get { return _periodStatusColour; }
            set { Set(() => PeriodStatusColour, ref _periodStatusColour, value); }
        }


        /// <summary>
        /// Green for an Open account status, Purple for Locked and Red for every other parsed
        /// status. It is left untouched while AccountStatusId is blank.
        /// </summary>
        KPI _accountStatusColour;
        public KPI AccountStatusColour
        {
            get { return _accountStatusColour; }
            set { Set(() => AccountStatusColour, ref _accountStatusColour, value); }
        }

        /// <summary>
        /// Worked out the same way as AccountStatusColour, but from EarningDeductionStatusId.
        /// </summary>
        KPI _earningDeductionAccountStatusColour;
        public KPI EarningDeductionAccountStatusColour
        {
            get { return _earningDeductionAccountStatusColour; }
            set { Set(() => EarningDeductionAccountStatusColour, ref _earningDeductionAccountStatusColour, value); }
        }


        /// <summary>
        /// Created on the first read of NavigateVesselCommand and then cached. Cleanup sets it back
        /// to null.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateVesselCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand NavigateVesselCommand
        {
            get
            {
                // The ?? assignment builds the command once, so every binding gets the same
                // instance. It has no can-execute check and so is always enabled; NavigateToVessel
                // guards on VesselId itself.
                return _navigateVesselCommand
                    ?? (_navigateVesselCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateToVessel));
            }
        }
        #endregion Property

        #region Method
        /// <summary>
        /// Recomputes every derived value from the current entity properties. Because the four
        /// source setters all call it, setting any one of them recomputes all the derived groups.
        /// VesselAge is always reassigned, but each status block is skipped when its source is
        /// blank, which leaves the earlier value in place rather than clearing it.
        /// </summary>
        private void OnInitialised()
        {
            // Days are divided by 365.25 so leap years average out, and floored to the whole years
            // completed. So 3,900 days gives 10.68 and becomes 10. A build date in the future
            // gives a negative age.
            VesselAge = VesselBuildYear.HasValue
                ? Convert.ToInt16(Math.Floor((DateTime.Now - Convert.ToDateTime(VesselBuildYear)).Days / 365.25))
                : 0;

            // Blank or whitespace counts as no status, so PayrollStatusName and PeriodStatusColour
            // keep their previous values.
            if (!string.IsNullOrWhiteSpace(PayrollStatus))
            {
                // PayrollStatus goes as a key value to both helpers: one returns the name stored
                // in PayrollStatusName, the other a member name that Enum.Parse turns into the
                // enum on the next line.
                PayrollStatusName = EnumsHelper.GetEnumNameFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus), PayrollStatus);
                // Enum.Parse throws if the helper's result is null or is not a member name of
                // PayrollStatus. An unmapped key therefore fails here instead of falling through
                // to a default colour.
                var status = (EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus),
                    EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus), PayrollStatus));
                // The parsed value is widened to the nullable parameter, so the status passed from
                // here is never null.
                SetPeriodStatusKPI(status);
            }

            // A blank id skips the lookup and keeps the last AccountStatusColour.
            if (!string.IsNullOrWhiteSpace(AccountStatusId))
            {
                SetAccountStatusKPI();
            }

            // A blank id keeps the last EarningDeductionAccountStatusColour.
            if (!string.IsNullOrWhiteSpace(EarningDeductionStatusId))
            {
                SetEarningDeductionAccountStatusKPI();
            }
        }

        /// <summary>
        /// Maps each handled PayrollStatus to one KPI colour; for example, Open gives Yellow and
        /// Closed gives Green. There is no default case, so a null status or any member not listed
        /// leaves PeriodStatusColour as it was.
        /// </summary>
        private void SetPeriodStatusKPI(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? status)
        {
            switch (status)
            {
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Open:
                    PeriodStatusColour = KPI.Yellow;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Review:
                    PeriodStatusColour = KPI.Pink;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.InReview:
                    PeriodStatusColour = KPI.Purple;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Approved:
                    PeriodStatusColour = KPI.DarkYellow;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Uploaded:
                    PeriodStatusColour = KPI.Red;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Closed:
                    PeriodStatusColour = KPI.Green;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PeriodOver:
                    PeriodStatusColour = KPI.Orange;
                    break;
            }
        }
        /// <summary>
        /// Parses AccountStatusId to OBAccountStatus up to twice. The first result is checked
        /// against Open, giving Green; then against Locked, giving Purple; any other member gives
        /// Red. Both parses pass the same id to the same helper, and an id the helper cannot map
        /// throws from Enum.Parse.
        /// </summary>
        private void SetAccountStatusKPI()
        {
            AccountStatusColour = (EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus)(Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus),
                EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus), AccountStatusId)))
                == EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus.Open ? KPI.Green :
                (EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus)(Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus),
                EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus), AccountStatusId)))
                == EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus.Locked ? KPI.Purple : KPI.Red;
        }

        /// <summary>
        /// Uses the same mapping as SetAccountStatusKPI, but reads EarningDeductionStatusId and
        /// writes EarningDeductionAccountStatusColour. For example, an id that parses to Locked
        /// gives Purple.
        /// </summary>
        private void SetEarningDeductionAccountStatusKPI()
        {
            EarningDeductionAccountStatusColour = (EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus)(Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus),
                EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus), EarningDeductionStatusId)))
                == EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus.Open ? KPI.Green :
                (EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus)(Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus),
                EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus), EarningDeductionStatusId)))
                == EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountStatus.Locked ? KPI.Purple : KPI.Red;
        }

        /// <summary>
        /// Run by NavigateVesselCommand. A blank VesselId makes this do nothing; otherwise the id
        /// goes to the vessel navigation service with both flags false.
        /// </summary>
        private void NavigateToVessel()
        {
            if (!string.IsNullOrWhiteSpace(VesselId))
            {
                this.VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselId, false, false);
            }
        }
        public override void Cleanup()
        {
            if (_navigateVesselCommand != null)
            {
                // If the view reads NavigateVesselCommand after this, the getter builds a new
                // command.
                _navigateVesselCommand = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// A newly loaded summary works its derived values out again.
        /// </summary>
        protected override void OnEntityChanged()
        {
            // VesselAge is always recomputed here and becomes 0 when the new entity has no build
            // date. Status blocks whose source is blank keep the previous entity's values.
            OnInitialised();
        }

        #endregion Method

        #region Entity Property(Must)

        /// <summary>
        /// Every entity-backed property follows this shape. While Entity is null, the getter
        /// returns the type's default, and the setter returns early without notifying. Otherwise
        /// the entity is written, and AddConditionalIsDirty is called, only when object.Equals
        /// finds the value differs. Change notification is raised even when the value is equal.
        /// </summary>
        public string OnboardPeriodHeaderId
        {
            get { return Entity == null ? default(string) : Entity.OnboardPeriodHeaderId; }
            set
            {
                if (Entity == null) return;
                // object.Equals handles null on either side, so setting null over null neither
                // writes nor marks the entity dirty.
                if (!object.Equals(Entity.OnboardPeriodHeaderId, value))
                {
                    Entity.OnboardPeriodHeaderId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OnboardPeriodHeaderId);

            }
        }

        /// <summary>
        /// NavigateToVessel reads this id when the command runs; setting it does not navigate.
        /// </summary>
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);

            }
        }

        public string VesselName
        {
            get { return Entity == null ? default(string) : Entity.VesselName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselName);

            }
        }

        public string InternationalMaritimeOrganizationNumber
        {
            get { return Entity == null ? default(string) : Entity.InternationalMaritimeOrganizationNumber; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.InternationalMaritimeOrganizationNumber, value))
                {
                    Entity.InternationalMaritimeOrganizationNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => InternationalMaritimeOrganizationNumber);

            }
        }

        public string VesselType
        {
            get { return Entity == null ? default(string) : Entity.VesselType; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesselType, value))
                {
                    Entity.VesselType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselType);

            }
        }

        /// <summary>
        /// VesselAge is derived from this in OnInitialised, which a set runs again.
        /// </summary>
        public DateTime? VesselBuildYear
        {
            get { return Entity == null ? default(DateTime?) : Entity.VesselBuildYear; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesselBuildYear, value))
                {
                    Entity.VesselBuildYear = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselBuildYear);
                // Runs after the notification and on every set, even when the date is unchanged,
                // and recomputes the status values as well as VesselAge. The early return above
                // skips it while Entity is null.
                OnInitialised();

            }
        }

        public string ClientId
        {
            get { return Entity == null ? default(string) : Entity.ClientId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.ClientId, value))
                {
                    Entity.ClientId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ClientId);

            }
        }

        public string VesselClientName
        {
            get { return Entity == null ? default(string) : Entity.VesselClientName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesselClientName, value))
                {
                    Entity.VesselClientName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselClientName);

            }
        }

        public string AccountCompanyId
        {
            get { return Entity == null ? default(string) : Entity.AccountCompanyId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.AccountCompanyId, value))
                {
                    Entity.AccountCompanyId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountCompanyId);

            }
        }

        public string AccountCompanyName
        {
            get { return Entity == null ? default(string) : Entity.AccountCompanyName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.AccountCompanyName, value))
                {
                    Entity.AccountCompanyName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountCompanyName);

            }
        }

        public string ClientCurrency
        {
            get { return Entity == null ? default(string) : Entity.ClientCurrency; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.ClientCurrency, value))
                {
                    Entity.ClientCurrency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ClientCurrency);

            }
        }

        /// <summary>
        /// Nullable, so null is returned both for an unset flag and while Entity is null.
        /// </summary>
        public bool? IsVesselOnboard
        {
            get { return Entity == null ? default(bool?) : Entity.IsVesselOnboard; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.IsVesselOnboard, value))
                {
                    Entity.IsVesselOnboard = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsVesselOnboard);

            }
        }

        public string PayId
        {
            get { return Entity == null ? default(string) : Entity.PayId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.PayId, value))
                {
                    Entity.PayId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayId);

            }
        }

        /// <summary>
        /// As with IsVesselOnboard, a null here cannot tell a missing entity from an unset count.
        /// </summary>
        public int? PayDays
        {
            get { return Entity == null ? default(int?) : Entity.PayDays; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.PayDays, value))
                {
                    Entity.PayDays = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayDays);

            }
        }

        /// <summary>
        /// Holds the key value of a PayrollStatus member. PayrollStatusName and PeriodStatusColour
        /// come from it, at construction and on each set.
        /// </summary>
        public string PayrollStatus
        {
            get { return Entity == null ? default(string) : Entity.PayrollStatus; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.PayrollStatus, value))
                {
                    Entity.PayrollStatus = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PayrollStatus);
                // Recomputes all derived values, not only those from PayrollStatus. A blank new
                // value leaves PayrollStatusName and PeriodStatusColour unchanged.
                OnInitialised();

            }
        }

        /// <summary>
        /// Not nullable, so it reads 0 while Entity is null, which cannot be told apart from a
        /// stored 0.
        /// </summary>
        public int OBSubmissionDay
        {
            get { return Entity == null ? default(int) : Entity.OBSubmissionDay; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.OBSubmissionDay, value))
                {
                    Entity.OBSubmissionDay = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OBSubmissionDay);

            }
        }

        /// <summary>
        /// Holds the key value of an OBAccountStatus member. AccountStatusColour is derived from it
        /// at construction and on each set, and only when it is not blank.
        /// </summary>
        public string AccountStatusId
        {
            get { return Entity == null ? default(string) : Entity.AccountStatusId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.AccountStatusId, value))
                {
                    Entity.AccountStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountStatusId);
                // As in the PayrollStatus setter, every set recomputes every derived value,
                // including when the value is equal.
                OnInitialised();

            }
        }

        /// <summary>
        /// Stored separately from AccountStatusId; setting it does not touch AccountStatusColour.
        /// </summary>
        public string AccountStatusDescription
        {
            get { return Entity == null ? default(string) : Entity.AccountStatusDescription; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.AccountStatusDescription, value))
                {
                    Entity.AccountStatusDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountStatusDescription);

            }
        }

        /// <summary>
        /// Holds the key value of an OBAccountStatus member. EarningDeductionAccountStatusColour is
        /// derived from it at construction and on each set, and only when it is not blank.
        /// </summary>
        public string EarningDeductionStatusId
        {
            get { return Entity == null ? default(string) : Entity.EarningDeductionStatusId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.EarningDeductionStatusId, value))
                {
                    Entity.EarningDeductionStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EarningDeductionStatusId);
                // Same recalculation on every set as the AccountStatusId setter.
                OnInitialised();

            }
        }

        /// <summary>
        /// Independent of EarningDeductionStatusId, so changing it recomputes no colour.
        /// </summary>
        public string EarningDeductionStatusDescription
        {
            get { return Entity == null ? default(string) : Entity.EarningDeductionStatusDescription; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.EarningDeductionStatusDescription, value))
                {
                    Entity.EarningDeductionStatusDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EarningDeductionStatusDescription);

            }
        }

        /// <summary>
        /// The forename and last name are held separately, and nothing in this class combines them.
        /// </summary>
        public string VesselMasterForeName
        {
            get { return Entity == null ? default(string) : Entity.VesselMasterForeName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesselMasterForeName, value))
                {
                    Entity.VesselMasterForeName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselMasterForeName);

            }
        }

        public string VesselMasterLastName
        {
            get { return Entity == null ? default(string) : Entity.VesselMasterLastName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesselMasterLastName, value))
                {
                    Entity.VesselMasterLastName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselMasterLastName);

            }
        }
        #endregion Entity Property(Must)
    }
}
