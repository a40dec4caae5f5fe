/*
 * Wraps a crew seniority entity so a view can bind to it and edit it. Each wrapper property reads
 * and writes straight through to Entity, marks the wrapper dirty only when the value really
 * changes, and raises change notification whenever an entity is present. A change to rank or
 * company seniority recomputes TotalRateSeniority. That change, or a change to the contractual
 * total or the maximum, rebuilds the warning flag and warning message. The entity-taking and
 * context-only constructors run the warning check once, so a loaded record shows its warnings at
 * once. Cleanup releases the Columns collection before the base cleanup runs.
 */
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// The base wrapper supplies Entity, AddConditionalIsDirty and Set; this class adds the
    /// seniority cross-checks on top of the plain pass-through fields.
    /// </summary>
    public class PayrollCrewCALNEVIODetailsViewModel : BaseEntityWrapper<PayrollCrewCALNEVIODetails>
    {
        #region Wrapper Properties

        /// <summary>
        /// The property pattern set here is repeated by every wrapper property below; only the
        /// seniority ones add a follow-up call after marking dirty.
        /// </summary>
        public string PpcId
        {
            get { return Entity != null ? Entity.PpcId : default(string); }
            // With no Entity the assigned value is discarded and no notification is raised, so the
            // getter keeps returning null.
            set
            {
                if (Entity != null)
                {
                    // object.Equals handles nulls on either side, so assigning the current value
                    // leaves the dirty state untouched, yet the notification below still fires.
                    if (!object.Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpcId);
                }
            }
        }

        public string PhaId
        {
            get { return Entity != null ? Entity.PhaId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhaId, value))
                    {
                        Entity.PhaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhaId);
                }
            }
        }

        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public DateTime? RankStartDate
        {
            // The nullable date and year getters return null when there is no Entity, so bound
            // fields show blank rather than a minimum date or zero.
            get { return Entity != null ? Entity.RankStartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankStartDate, value))
                    {
                        Entity.RankStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankStartDate);
                }
            }
        }

        public int? RankYear
        {
            get { return Entity != null ? Entity.RankYear : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankYear, value))
                    {
                        Entity.RankYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankYear);
                }
            }
        }

        public DateTime? NextRankAnniversary
        {
            get { return Entity != null ? Entity.NextRankAnniversary : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextRankAnniversary, value))
                    {
                        Entity.NextRankAnniversary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextRankAnniversary);
                }
            }
        }

        public DateTime? CompanyStartDate
        {
            get { return Entity != null ? Entity.CompanyStartDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyStartDate, value))
                    {
                        Entity.CompanyStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyStartDate);
                }
            }
        }

        public int? CompanyYear
        {
            get { return Entity != null ? Entity.CompanyYear : default(int?); }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyYear, value))
                    {
                        Entity.CompanyYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyYear);
                }
            }
        }

        public DateTime? NextCompanyAnniversary
        {
            get { return Entity != null ? Entity.NextCompanyAnniversary : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextCompanyAnniversary, value))
                    {
                        Entity.NextCompanyAnniversary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextCompanyAnniversary);
                }
            }
        }

        public decimal TotalContractualSeniority
        {
            // The decimal getters return 0 without an Entity, and the warning check treats that 0
            // as a real value.
            get { return Entity != null ? Entity.TotalContractualSeniority : default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalContractualSeniority, value))
                    {
                        Entity.TotalContractualSeniority = value;
                        AddConditionalIsDirty();
                        // This runs after the entity is updated, so the warning check reads the
                        // new contractual total.
                        OnTotalContractualSeniorityChanged();
                    }
                    RaisePropertyChanged(() => TotalContractualSeniority);
                }
            }
        }

        public decimal RankRate
        {
            get { return Entity != null ? Entity.RankRate : default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankRate, value))
                    {
                        Entity.RankRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankRate);
                }
            }
        }

        public decimal CompanyRate
        {
            get { return Entity != null ? Entity.CompanyRate : default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyRate, value))
                    {
                        Entity.CompanyRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyRate);
                }
            }
        }

        public decimal MaxSeniority
        {
            get { return Entity != null ? Entity.MaxSeniority : default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxSeniority, value))
                    {
                        Entity.MaxSeniority = value;
                        AddConditionalIsDirty();
                        // A new maximum can turn the over-maximum warning on or off, so the
                        // message is rebuilt from the updated value.
                        OnMaxSeniorityChanged();
                    }
                    RaisePropertyChanged(() => MaxSeniority);
                }
            }
        }

        public decimal? RankSeniority
        {
            get { return Entity != null ? Entity.RankSeniority : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankSeniority, value))
                    {
                        Entity.RankSeniority = value;
                        AddConditionalIsDirty();
                        // This starts a chain: the total is recomputed, and if that sum differs
                        // from the stored total its setter rebuilds the warning. For example, rank
                        // 2.5 with company null sets the total to 2.5.
                        OnRankSeniorityChanged();
                    }
                    RaisePropertyChanged(() => RankSeniority);
                }
            }
        }

        public decimal? CompanySeniority
        {
            get { return Entity != null ? Entity.CompanySeniority : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanySeniority, value))
                    {
                        Entity.CompanySeniority = value;
                        AddConditionalIsDirty();
                        // Same chain as for rank seniority. If the new sum equals the old total,
                        // no warning refresh is needed, because none of the warning inputs
                        // changed.
                        OnCompanySeniorityChanged();
                    }
                    RaisePropertyChanged(() => CompanySeniority);
                }
            }
        }

        public decimal TotalRateSeniority
        {
            get { return Entity != null ? Entity.TotalRateSeniority : default(decimal); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRateSeniority, value))
                    {
                        Entity.TotalRateSeniority = value;
                        AddConditionalIsDirty();
                        // Whether the total was set directly or by the recalculation, the warning
                        // flag and message are rebuilt here.
                        OnTotalRateSeniorityChanged();
                    }
                    RaisePropertyChanged(() => TotalRateSeniority);
                }
            }
        }

        public int? MaxSeniorityRankYears
        {
            get { return Entity != null ? Entity.MaxSeniorityRankYears : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxSeniorityRankYears, value))
                    {
                        Entity.MaxSeniorityRankYears = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxSeniorityRankYears);
                }
            }
        }

        public int? MaxSeniorityCompanyYears
        {
            get { return Entity != null ? Entity.MaxSeniorityCompanyYears : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxSeniorityCompanyYears, value))
                    {
                        Entity.MaxSeniorityCompanyYears = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxSeniorityCompanyYears);
                }
            }
        }

        #endregion Wrapper Properties

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public PayrollCrewCALNEVIODetailsViewModel(PayrollCrewCALNEVIODetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing entity is passed with false as the third base argument; the constructor that
        /// creates a fresh entity passes true.
        /// </summary>
        public PayrollCrewCALNEVIODetailsViewModel(PayrollCrewCALNEVIODetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // Runs after the base constructor has stored the entity, so the warning check reads
            // real values instead of defaults.
            OnInitialised();
        }

        public PayrollCrewCALNEVIODetailsViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty entity; its zero and null seniorities usually give no warning unless
        /// the defaults differ.
        /// </summary>
        public PayrollCrewCALNEVIODetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PayrollCrewCALNEVIODetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// No entity and no warning computation happen here, so the flag stays false and the
        /// message stays null until a seniority property is set.
        /// </summary>
        public PayrollCrewCALNEVIODetailsViewModel()
        {
        }

        #endregion Constructors

        #region Event Handlers

        private void OnInitialised()
        {
            SetTotalRateSeniorityWarningMessage();
        }

        private void OnTotalContractualSeniorityChanged()
        {
            SetTotalRateSeniorityWarningMessage();
        }

        private void OnMaxSeniorityChanged()
        {
            SetTotalRateSeniorityWarningMessage();
        }

        private void OnRankSeniorityChanged()
        {
            CalculateTotalRateSeniority();
        }

        private void OnCompanySeniorityChanged()
        {
            CalculateTotalRateSeniority();
        }

        private void OnTotalRateSeniorityChanged()
        {
            SetTotalRateSeniorityWarningMessage();
        }

        #endregion Event Handlers

        #region Properties

        /// <summary>
        /// True when the total exceeds a non-zero maximum or differs from the contractual total,
        /// not only when a maximum is exceeded.
        /// </summary>
        private bool _isTotalRateSeniorityExceeded;

        public bool IsTotalRateSeniorityExceeded
        {
            get { return _isTotalRateSeniorityExceeded; }
            set { Set(() => IsTotalRateSeniorityExceeded, ref _isTotalRateSeniorityExceeded, value); }
        }

        private string _totalRateSeniorityWarningMessage;

        public string TotalRateSeniorityWarningMessage
        {
            get { return _totalRateSeniorityWarningMessage; }
            set { Set(() => TotalRateSeniorityWarningMessage, ref _totalRateSeniorityWarningMessage, value); }
        }
        /// <summary>
        /// Assigned from outside this class; this class only disposes of it in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<DeductionGenericColumn> _columns;

        public SpecialisedObservableCollection<DeductionGenericColumn> Columns
        {
            get { return _columns; }
            set { Set(() => Columns, ref _columns, value); }
        }

        private string _seniorityApplicableReason;
        public string SeniorityApplicableReason
        {
            get { return _seniorityApplicableReason; }
            set { Set(() => SeniorityApplicableReason, ref _seniorityApplicableReason, value); }
        }

        private int _serialNumber;
        public int SerialNumber
        {
            get { return _serialNumber; }
            set { Set(() => SerialNumber, ref _serialNumber, value); }
        }

        #endregion
        #region Methods

        /// <summary>
        /// A null seniority counts as zero: rank null and company 1.5 give a total of 1.5.
        /// </summary>
        private void CalculateTotalRateSeniority()
        {
            TotalRateSeniority = RankSeniority.GetValueOrDefault() + CompanySeniority.GetValueOrDefault();
        }

        /// <summary>
        /// Recomputes both conditions from the current values each time, so the flag and message
        /// always reflect the latest inputs rather than an accumulated history.
        /// </summary>
        private void SetTotalRateSeniorityWarningMessage()
        {
            // A MaxSeniority of 0 switches this check off. For example, total 5 with max 4 is
            // exceeded, while total 5 with max 0 is not.
            var isMaxSeniorityExceeded = TotalRateSeniority > MaxSeniority && MaxSeniority != 0;
            // Despite its name, this is true when the two totals differ. Total 5 and contractual 4
            // makes it true and adds the second message line.
            var isTotalContractSeniorityMatch = TotalRateSeniority != TotalContractualSeniority;

            IsTotalRateSeniorityExceeded = isMaxSeniorityExceeded || isTotalContractSeniorityMatch;

            var messageCollection = new List<string>();

            if (isMaxSeniorityExceeded)
            {
                messageCollection.Add("- Total rate seniority is greater than seniority max.");
            }

            if (isTotalContractSeniorityMatch)
            {
                messageCollection.Add("- Total rate seniority is not equal to total contractual seniority.");
            }

            // With no messages the join gives an empty string, which clears the previous warning;
            // two messages are shown on separate lines.
            TotalRateSeniorityWarningMessage = string.Join(Environment.NewLine, messageCollection);
        }
        #endregion
        #region Dispose Handler

        /// <summary>
        /// The field is cleaned and nulled directly rather than through the property, so no change
        /// notification is raised while tearing down, and this happens before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_columns != null)
            {
                _columns.Cleanup();
                _columns = null;
            }
            base.Cleanup();
        }

        #endregion Dispose Handler
    }
}
