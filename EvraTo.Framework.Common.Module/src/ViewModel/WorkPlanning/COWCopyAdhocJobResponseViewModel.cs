/*
 * Exposes a COWCopyAdhocJobResponse entity to the UI as a bindable view model. Each entity-backed
 * property reads through to the entity, returning null or an empty nullable when none is wrapped.
 * Each setter runs a partial Changing hook that may rewrite the value, writes to the entity and
 * marks it dirty only on a real change, and then raises PropertyChanged on every assignment. Both
 * constructors end in OnInitialised, which derives a display name, an HSE KPI colour and a risk
 * colour from the entity once; the entity setters here do not refresh them. Two lazily built
 * commands carry entity values, the ID and UserAuthorityDetail into navigation to the add/edit ad
 * hoc job view.
 */
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using System;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Resource.I18n;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class COWCopyAdhocJobResponseViewModel : BaseEntityWrapper<COWCopyAdhocJobResponse>
    {
        #region Fields

        /// <summary>
        /// Display string built once in OnInitialised from forename and surname, and read back
        /// unchanged by PerformanceAuthority.
        /// </summary>
        private string _performanceAuthority;
        /// <summary>
        /// Set in OnInitialised only when a rating id and a numeric factor are both present;
        /// otherwise it keeps the default KPI value.
        /// </summary>
        private KPI _hseMaxRiskColor;
        /// <summary>
        /// Taken from the JSON in CowRiskFactorDetails during OnInitialised; stays null when
        /// CowRiskFactor or the details text is blank.
        /// </summary>
        private string _riskColor;
        /// <summary>
        /// Held in this field rather than on the entity; both command methods copy it into their
        /// navigation parameter.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;

        /// <summary>
        /// Backing fields for the commands, created on first access and reused afterwards.
        /// </summary>
        private RelayCommand _viewAdhocJobCommand;
        private RelayCommand _addSafetyPrecautionsCommand;

        #endregion Fields

        #region Serializable Property

        /// <summary>
        /// Work planning id passed as WorkPlanningId by both commands; its setter shows the pattern
        /// all entity-backed setters in this class follow.
        /// </summary>
        public string PpwId
        {
            get { return this.Entity != null ? this.Entity.PpwId : null; }
            set
            {
                // With no wrapped entity the assignment is dropped and no notification is raised,
                // so the getter keeps returning null.
                if (this.Entity == null)
                    return;
                // The Changing hook receives the value by ref and may replace it before it is
                // compared or stored; a hook with no body leaves it as given.
                OnPpwIdChanging(ref value);
                // object.Equals compares strings and boxed nullables by value. If the entity
                // already holds "A" and "A" is assigned, the dirty flag and the Changed hook are
                // both skipped.
                if (!object.Equals(this.Entity.PpwId, value))
                {
                    this.Entity.PpwId = value;
                    this.AddConditionalIsDirty();
                    OnPpwIdChanged();
                }

                // Raised even when the value did not change, so bindings refresh on every
                // assignment while an entity exists.
                this.RaisePropertyChanged<string>(() => this.PpwId);
            }
        }

        /// <summary>
        /// Vessel id, sent as VesselId in both navigation parameters.
        /// </summary>
        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnVesIdChanging(ref value);
                if (!object.Equals(this.Entity.VesId, value))
                {
                    this.Entity.VesId = value;
                    this.AddConditionalIsDirty();
                    OnVesIdChanged();
                }

                this.RaisePropertyChanged<string>(() => this.VesId);
            }
        }

        /// <summary>
        /// Status id, forwarded as StatusId by both commands; the Status text next to it is not
        /// used in navigation.
        /// </summary>
        public string StatusId
        {
            get { return this.Entity != null ? this.Entity.StatusId : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnStatusIdChanging(ref value);
                if (!object.Equals(this.Entity.StatusId, value))
                {
                    this.Entity.StatusId = value;
                    this.AddConditionalIsDirty();
                    OnStatusIdChanged();
                }

                this.RaisePropertyChanged<string>(() => this.StatusId);
            }
        }

        /// <summary>
        /// Status text and its colour are plain pass-through values; nothing in this class derives
        /// from them.
        /// </summary>
        public string Status
        {
            get { return this.Entity != null ? this.Entity.Status : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnStatusChanging(ref value);
                if (!object.Equals(this.Entity.Status, value))
                {
                    this.Entity.Status = value;
                    this.AddConditionalIsDirty();
                    OnStatusChanged();
                }

                this.RaisePropertyChanged<string>(() => this.Status);
            }
        }

        public string StatusColor
        {
            get { return this.Entity != null ? this.Entity.StatusColor : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnStatusColorChanging(ref value);
                if (!object.Equals(this.Entity.StatusColor, value))
                {
                    this.Entity.StatusColor = value;
                    this.AddConditionalIsDirty();
                    OnStatusColorChanged();
                }

                this.RaisePropertyChanged<string>(() => this.StatusColor);
            }
        }

        /// <summary>
        /// Job number is shown only; the commands pass JobName, not this value.
        /// </summary>
        public string JobNumber
        {
            get { return this.Entity != null ? this.Entity.JobNumber : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnJobNumberChanging(ref value);
                if (!object.Equals(this.Entity.JobNumber, value))
                {
                    this.Entity.JobNumber = value;
                    this.AddConditionalIsDirty();
                    OnJobNumberChanged();
                }

                this.RaisePropertyChanged<string>(() => this.JobNumber);
            }
        }

        /// <summary>
        /// Sent as JobName in both navigation parameters.
        /// </summary>
        public string JobName
        {
            get { return this.Entity != null ? this.Entity.JobName : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnJobNameChanging(ref value);
                if (!object.Equals(this.Entity.JobName, value))
                {
                    this.Entity.JobName = value;
                    this.AddConditionalIsDirty();
                    OnJobNameChanged();
                }

                this.RaisePropertyChanged<string>(() => this.JobName);
            }
        }

        public DateTime? PlannedDate
        {
            // With no entity the getter returns an empty DateTime?, which cannot be told apart
            // from an entity whose date is unset.
            get { return this.Entity != null ? this.Entity.PlannedDate : new DateTime?(); }
            set
            {
                if (this.Entity == null)
                    return;
                OnPlannedDateChanging(ref value);
                if (!object.Equals(this.Entity.PlannedDate, value))
                {
                    this.Entity.PlannedDate = value;
                    this.AddConditionalIsDirty();
                    OnPlannedDateChanged();
                }

                this.RaisePropertyChanged<DateTime?>(() => this.PlannedDate);
            }
        }

        public DateTime? EstimatedCompletionDate
        {
            get { return this.Entity != null ? this.Entity.EstimatedCompletionDate : new DateTime?(); }
            set
            {
                if (this.Entity == null)
                    return;
                OnEstimatedCompletionDateChanging(ref value);
                if (!object.Equals(this.Entity.EstimatedCompletionDate, value))
                {
                    this.Entity.EstimatedCompletionDate = value;
                    this.AddConditionalIsDirty();
                    OnEstimatedCompletionDateChanged();
                }

                this.RaisePropertyChanged<DateTime?>(() => this.EstimatedCompletionDate);
            }
        }

        /// <summary>
        /// OnInitialised uses this only as a gate: the colour is computed only when this id is
        /// non-blank and HseMaxRiskFactor has a value.
        /// </summary>
        public string HseMaxRiskFactorRatId
        {
            get { return this.Entity != null ? this.Entity.HseMaxRiskFactorRatId : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnHseMaxRiskFactorRatIdChanging(ref value);
                if (!object.Equals(this.Entity.HseMaxRiskFactorRatId, value))
                {
                    this.Entity.HseMaxRiskFactorRatId = value;
                    this.AddConditionalIsDirty();
                    OnHseMaxRiskFactorRatIdChanged();
                }

                this.RaisePropertyChanged<string>(() => this.HseMaxRiskFactorRatId);
            }
        }

        public string HseMaxRiskFactorDesc
        {
            get { return this.Entity != null ? this.Entity.HseMaxRiskFactorDesc : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnHseMaxRiskFactorDescChanging(ref value);
                if (!object.Equals(this.Entity.HseMaxRiskFactorDesc, value))
                {
                    this.Entity.HseMaxRiskFactorDesc = value;
                    this.AddConditionalIsDirty();
                    OnHseMaxRiskFactorDescChanged();
                }

                this.RaisePropertyChanged<string>(() => this.HseMaxRiskFactorDesc);
            }
        }

        /// <summary>
        /// Numeric factor mapped to HseMaxRiskColor by GetHseMaxRiskColor at construction. Changing
        /// it through this setter does not recompute the colour.
        /// </summary>
        public int? HseMaxRiskFactor
        {
            get { return this.Entity != null ? this.Entity.HseMaxRiskFactor : new int?(); }
            set
            {
                if (this.Entity == null)
                    return;
                OnHseMaxRiskFactorChanging(ref value);
                if (!object.Equals(this.Entity.HseMaxRiskFactor, value))
                {
                    this.Entity.HseMaxRiskFactor = value;
                    this.AddConditionalIsDirty();
                    OnHseMaxRiskFactorChanged();
                }

                this.RaisePropertyChanged<int?>(() => this.HseMaxRiskFactor);
            }
        }

        /// <summary>
        /// Plain pass-through value; no logic in this class reads it.
        /// </summary>
        public string MlaIdRiskFactor
        {
            get { return this.Entity != null ? this.Entity.MlaIdRiskFactor : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnMlaIdRiskFactorChanging(ref value);
                if (!object.Equals(this.Entity.MlaIdRiskFactor, value))
                {
                    this.Entity.MlaIdRiskFactor = value;
                    this.AddConditionalIsDirty();
                    OnMlaIdRiskFactorChanged();
                }

                this.RaisePropertyChanged<string>(() => this.MlaIdRiskFactor);
            }
        }

        /// <summary>
        /// Must be non-blank, together with CowRiskFactorDetails, for OnInitialised to derive
        /// RiskColor.
        /// </summary>
        public string CowRiskFactor
        {
            get { return this.Entity != null ? this.Entity.CowRiskFactor : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnCowRiskFactorChanging(ref value);
                if (!object.Equals(this.Entity.CowRiskFactor, value))
                {
                    this.Entity.CowRiskFactor = value;
                    this.AddConditionalIsDirty();
                    OnCowRiskFactorChanged();
                }

                this.RaisePropertyChanged<string>(() => this.CowRiskFactor);
            }
        }

        public string CowRiskFactorDescription
        {
            get { return this.Entity != null ? this.Entity.CowRiskFactorDescription : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnCowRiskFactorDescriptionChanging(ref value);
                if (!object.Equals(this.Entity.CowRiskFactorDescription, value))
                {
                    this.Entity.CowRiskFactorDescription = value;
                    this.AddConditionalIsDirty();
                    OnCowRiskFactorDescriptionChanged();
                }

                this.RaisePropertyChanged<string>(() => this.CowRiskFactorDescription);
            }
        }

        /// <summary>
        /// JSON text that OnInitialised deserializes into WorkPlanningRiskFactorDetails to read its
        /// RiskColor. Text that is not valid JSON makes JsonConvert throw, and construction fails
        /// with it.
        /// </summary>
        public string CowRiskFactorDetails
        {
            get { return this.Entity != null ? this.Entity.CowRiskFactorDetails : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnCowRiskFactorDetailsChanging(ref value);
                if (!object.Equals(this.Entity.CowRiskFactorDetails, value))
                {
                    this.Entity.CowRiskFactorDetails = value;
                    this.AddConditionalIsDirty();
                    OnCowRiskFactorDetailsChanged();
                }

                this.RaisePropertyChanged<string>(() => this.CowRiskFactorDetails);
            }
        }

        /// <summary>
        /// Count kept on the entity; the safety-precautions command does not read or update it.
        /// </summary>
        public int? SafetyPrecautionCount
        {
            get { return this.Entity != null ? this.Entity.SafetyPrecautionCount : new int?(); }
            set
            {
                if (this.Entity == null)
                    return;
                OnSafetyPrecautionCountChanging(ref value);
                if (!object.Equals(this.Entity.SafetyPrecautionCount, value))
                {
                    this.Entity.SafetyPrecautionCount = value;
                    this.AddConditionalIsDirty();
                    OnSafetyPrecautionCountChanged();
                }

                this.RaisePropertyChanged<int?>(() => this.SafetyPrecautionCount);
            }
        }

        /// <summary>
        /// Crew id of the performing authority; the display string comes from the name parts, not
        /// from this id.
        /// </summary>
        public string PerformingAuthorityCrwId
        {
            get { return this.Entity != null ? this.Entity.PerformingAuthorityCrwId : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnPerformingAuthorityCrwIdChanging(ref value);
                if (!object.Equals(this.Entity.PerformingAuthorityCrwId, value))
                {
                    this.Entity.PerformingAuthorityCrwId = value;
                    this.AddConditionalIsDirty();
                    OnPerformingAuthorityCrwIdChanged();
                }

                this.RaisePropertyChanged<string>(() => this.PerformingAuthorityCrwId);
            }
        }

        public string PerformingAuthorityCrwIdTp
        {
            get { return this.Entity != null ? this.Entity.PerformingAuthorityCrwIdTp : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnPerformingAuthorityCrwIdTpChanging(ref value);
                if (!object.Equals(this.Entity.PerformingAuthorityCrwIdTp, value))
                {
                    this.Entity.PerformingAuthorityCrwIdTp = value;
                    this.AddConditionalIsDirty();
                    OnPerformingAuthorityCrwIdTpChanged();
                }

                this.RaisePropertyChanged<string>(() => this.PerformingAuthorityCrwIdTp);
            }
        }

        /// <summary>
        /// Start of PerformanceAuthority, combined with the surname once in OnInitialised; later
        /// edits here do not update that string.
        /// </summary>
        public string PerformingAuthorityForename
        {
            get { return this.Entity != null ? this.Entity.PerformingAuthorityForename : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnPerformingAuthorityForenameChanging(ref value);
                if (!object.Equals(this.Entity.PerformingAuthorityForename, value))
                {
                    this.Entity.PerformingAuthorityForename = value;
                    this.AddConditionalIsDirty();
                    OnPerformingAuthorityForenameChanged();
                }

                this.RaisePropertyChanged<string>(() => this.PerformingAuthorityForename);
            }
        }

        /// <summary>
        /// Not part of PerformanceAuthority, which uses only the forename and surname.
        /// </summary>
        public string PerformingAuthorityMiddlename
        {
            get { return this.Entity != null ? this.Entity.PerformingAuthorityMiddlename : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnPerformingAuthorityMiddlenameChanging(ref value);
                if (!object.Equals(this.Entity.PerformingAuthorityMiddlename, value))
                {
                    this.Entity.PerformingAuthorityMiddlename = value;
                    this.AddConditionalIsDirty();
                    OnPerformingAuthorityMiddlenameChanged();
                }

                this.RaisePropertyChanged<string>(() => this.PerformingAuthorityMiddlename);
            }
        }

        /// <summary>
        /// Appended after ", " in PerformanceAuthority only when it is not null or whitespace.
        /// </summary>
        public string PerformingAuthoritySurname
        {
            get { return this.Entity != null ? this.Entity.PerformingAuthoritySurname : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnPerformingAuthoritySurnameChanging(ref value);
                if (!object.Equals(this.Entity.PerformingAuthoritySurname, value))
                {
                    this.Entity.PerformingAuthoritySurname = value;
                    this.AddConditionalIsDirty();
                    OnPerformingAuthoritySurnameChanged();
                }

                this.RaisePropertyChanged<string>(() => this.PerformingAuthoritySurname);
            }
        }

        /// <summary>
        /// Rank id, short code and rank text are stored on the entity only; the display string and
        /// navigation do not use them.
        /// </summary>
        public string PerformingAuthorityRnkId
        {
            get { return this.Entity != null ? this.Entity.PerformingAuthorityRnkId : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnPerformingAuthorityRnkIdChanging(ref value);
                if (!object.Equals(this.Entity.PerformingAuthorityRnkId, value))
                {
                    this.Entity.PerformingAuthorityRnkId = value;
                    this.AddConditionalIsDirty();
                    OnPerformingAuthorityRnkIdChanged();
                }

                this.RaisePropertyChanged<string>(() => this.PerformingAuthorityRnkId);
            }
        }

        public string PerformingAuthorityRnkShortCode
        {
            get { return this.Entity != null ? this.Entity.PerformingAuthorityRnkShortCode : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnPerformingAuthorityRnkShortCodeChanging(ref value);
                if (!object.Equals(this.Entity.PerformingAuthorityRnkShortCode, value))
                {
                    this.Entity.PerformingAuthorityRnkShortCode = value;
                    this.AddConditionalIsDirty();
                    OnPerformingAuthorityRnkShortCodeChanged();
                }

                this.RaisePropertyChanged<string>(() => this.PerformingAuthorityRnkShortCode);
            }
        }

        public string PerformingAuthorityRank
        {
            get { return this.Entity != null ? this.Entity.PerformingAuthorityRank : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnPerformingAuthorityRankChanging(ref value);
                if (!object.Equals(this.Entity.PerformingAuthorityRank, value))
                {
                    this.Entity.PerformingAuthorityRank = value;
                    this.AddConditionalIsDirty();
                    OnPerformingAuthorityRankChanged();
                }

                this.RaisePropertyChanged<string>(() => this.PerformingAuthorityRank);
            }
        }

        /// <summary>
        /// Completion and closing details are plain entity fields; nothing in this class derives
        /// from them.
        /// </summary>
        public DateTime? ActualCompletionDate
        {
            get { return this.Entity != null ? this.Entity.ActualCompletionDate : new DateTime?(); }
            set
            {
                if (this.Entity == null)
                    return;
                OnActualCompletionDateChanging(ref value);
                if (!object.Equals(this.Entity.ActualCompletionDate, value))
                {
                    this.Entity.ActualCompletionDate = value;
                    this.AddConditionalIsDirty();
                    OnActualCompletionDateChanged();
                }

                this.RaisePropertyChanged<DateTime?>(() => this.ActualCompletionDate);
            }
        }

        public DateTime? ClosedDate
        {
            get { return this.Entity != null ? this.Entity.ClosedDate : new DateTime?(); }
            set
            {
                if (this.Entity == null)
                    return;
                OnClosedDateChanging(ref value);
                if (!object.Equals(this.Entity.ClosedDate, value))
                {
                    this.Entity.ClosedDate = value;
                    this.AddConditionalIsDirty();
                    OnClosedDateChanged();
                }

                this.RaisePropertyChanged<DateTime?>(() => this.ClosedDate);
            }
        }

        public string ClosedById
        {
            get { return this.Entity != null ? this.Entity.ClosedById : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnClosedByIdChanging(ref value);
                if (!object.Equals(this.Entity.ClosedById, value))
                {
                    this.Entity.ClosedById = value;
                    this.AddConditionalIsDirty();
                    OnClosedByIdChanged();
                }

                this.RaisePropertyChanged<string>(() => this.ClosedById);
            }
        }

        /// <summary>
        /// Closing user's display value, stored next to ClosedById and set independently of it.
        /// </summary>
        public string ClosedBy
        {
            get { return this.Entity != null ? this.Entity.ClosedBy : null; }
            set
            {
                if (this.Entity == null)
                    return;
                OnClosedByChanging(ref value);
                if (!object.Equals(this.Entity.ClosedBy, value))
                {
                    this.Entity.ClosedBy = value;
                    this.AddConditionalIsDirty();
                    OnClosedByChanged();
                }
                this.RaisePropertyChanged<string>(() => this.ClosedBy);
            }
        }

        /// <summary>
        /// Read-only view of the cached string. Its only change notification is the one raised in
        /// OnInitialised.
        /// </summary>
        public string PerformanceAuthority => _performanceAuthority;

        /// <summary>
        /// Stored in a field, not on the entity, and set through the base Set helper rather than
        /// the entity-backed setter pattern.
        /// </summary>
        public KPI HseMaxRiskColor
        {
            get
            {
                return _hseMaxRiskColor;
            }

            set
            {
                Set(() => HseMaxRiskColor, ref _hseMaxRiskColor, value);
            }
        }

        /// <summary>
        /// Colour string copied from the deserialized risk details; it can also be assigned
        /// directly through this setter.
        /// </summary>
        public string RiskColor
        {
            get
            {
                return _riskColor;
            }

            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        /// <summary>
        /// If it is still unset when a command runs, the navigation parameter receives null for
        /// UserAuthorityDetail.
        /// </summary>
        public WorkPlanningCurrentUserDetail UserAuthorityDetail
        {
            get
            {
                return _userAuthorityDetail;
            }

            set
            {
                Set(() => UserAuthorityDetail, ref _userAuthorityDetail, value);
            }
        }

        #endregion Serializable Property

        #region Commands

        /// <summary>
        /// Created on first read and cached, so every binding shares one instance. With no
        /// CanExecute delegate the command can always run.
        /// </summary>
        public RelayCommand ViewAdhocJobCommand => _viewAdhocJobCommand ?? (_viewAdhocJobCommand = new RelayCommand(ViewAdhocJoc));

        /// <summary>
        /// Same lazy caching as ViewAdhocJobCommand; runs AddSafetyPrecautions.
        /// </summary>
        public RelayCommand AddSafetyPrecautionsCommand => _addSafetyPrecautionsCommand ?? (_addSafetyPrecautionsCommand = new RelayCommand(AddSafetyPrecautions));

        #endregion Commands

        #region Constructor

        /// <summary>
        /// Constructor for a new record: it wraps a fresh empty entity flagged isNew and validates
        /// on property change. OnCreated runs before OnInitialised, so any defaults it places on
        /// the entity feed the derived values. With an entirely empty entity, PerformanceAuthority
        /// ends up null and both colours keep their defaults.
        /// </summary>
        public COWCopyAdhocJobResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new COWCopyAdhocJobResponse(),
                context,
                isNew: true,
                isStartMarkingDirty: isStartMarkingDirty,
                validateOnPropertyChanged: true)
        {
            this.OnCreated();

            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity. Unlike the other constructor it does not call OnCreated, so
        /// only OnInitialised shapes the derived state.
        /// </summary>
        public COWCopyAdhocJobResponseViewModel(COWCopyAdhocJobResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Reads entity values through the properties, so with a null entity every check sees null
        /// or no value and no colour is set. Call it only once the entity is in place, as both
        /// constructors do.
        /// </summary>
        private void OnInitialised()
        {
            // Forename "A" with surname "B" gives "A, B"; a blank surname gives "A"; a null
            // forename with surname "B" gives ", B", because C# treats null as empty in string
            // concatenation.
            _performanceAuthority = PerformingAuthorityForename;

            if (!string.IsNullOrWhiteSpace(PerformingAuthoritySurname))
            {
                _performanceAuthority += ", " + PerformingAuthoritySurname;
            }

            // The field was written directly, bypassing any setter, so this explicit notification
            // is what makes bindings pick up the value.
            RaisePropertyChanged(() => PerformanceAuthority);

            // Both conditions are required; a factor with no rating id, or an id with no factor,
            // leaves HseMaxRiskColor unchanged.
            if (!string.IsNullOrWhiteSpace(HseMaxRiskFactorRatId) && HseMaxRiskFactor.HasValue)
            {
                HseMaxRiskColor = GetHseMaxRiskColor(HseMaxRiskFactor.Value);
            }

            // Only RiskColor is kept from the deserialized object; the rest of the details object
            // is discarded.
            if (!string.IsNullOrWhiteSpace(CowRiskFactor) && !string.IsNullOrWhiteSpace(CowRiskFactorDetails))
            {
                WorkPlanningRiskFactorDetails html = JsonConvert.DeserializeObject<WorkPlanningRiskFactorDetails>(CowRiskFactorDetails);
                RiskColor = html.RiskColor;
            }
        }

        #endregion Constructor

        #region Command Methods

        /// <summary>
        /// Maps 1–2 to Yellow, 3–4 to Orange and 5–6 to Red. Every other value, including 0,
        /// negatives and anything above 6, falls to the default Yellow. For example, 4 gives Orange
        /// and 7 gives Yellow.
        /// </summary>
        private KPI GetHseMaxRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Yellow;

                case 3:
                case 4:
                    return KPI.Orange;

                case 5:
                case 6:
                    return KPI.Red;

                default:
                    return KPI.Yellow;
            }
        }

        /// <summary>
        /// Builds the navigation parameter from the current entity values, the wrapper's ID as
        /// ParentId and UserAuthorityDetail. IsInViewMode is set here, and SourceTypeId is the key
        /// value of WorkPlanningSource.AdhocJob.
        /// </summary>
        private void ViewAdhocJoc()
        {
            var adhocJobParameter = new PMSNavigationParameter
            {
                VesselId = VesId,
                ParentId = ID,
                UserAuthorityDetail = UserAuthorityDetail,
                WorkPlanningId = PpwId,
                StatusId = StatusId,
                IsInViewMode = true,
                SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.AdhocJob),
                JobName = JobName
            };

            // Navigates within the wrapper's own NavigationContext, so the target view opens in
            // the same context as this item.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, adhocJobParameter);
        }

        /// <summary>
        /// An ad hoc job has no work order to link an HSE assessment to, so its safety precautions
        /// are added in the ad hoc job view, opened on its safety-precautions tab.
        /// </summary>
        private void AddSafetyPrecautions()
        {
            // Same fields as the view command, except that IsInViewMode is not set and
            // IsSafetyPrecautionsTabSelected is true.
            var adhocJobParameter = new PMSNavigationParameter
            {
                VesselId = VesId,
                ParentId = ID,
                UserAuthorityDetail = UserAuthorityDetail,
                WorkPlanningId = PpwId,
                StatusId = StatusId,
                SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.AdhocJob),
                JobName = JobName,
                IsSafetyPrecautionsTabSelected = true
            };

            // Uses the same navigation target as ViewAdhocJoc; only the parameter flags differ.
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditAdhocJobView(NavigationContext, adhocJobParameter);
        }
        #endregion Command Methods
        /// <summary>
        /// Hook declarations for the entity-backed setters. Each Changing hook sees the incoming
        /// value by ref before the comparison, and each Changed hook runs only after the entity was
        /// updated and marked dirty. A hook with no implementing part has no effect.
        /// </summary>
        partial void OnPpwIdChanging(ref string value);
        partial void OnPpwIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnStatusColorChanging(ref string value);
        partial void OnStatusColorChanged();
        partial void OnJobNumberChanging(ref string value);
        partial void OnJobNumberChanged();
        partial void OnJobNameChanging(ref string value);
        partial void OnJobNameChanged();
        partial void OnPlannedDateChanging(ref DateTime? value);
        partial void OnPlannedDateChanged();
        partial void OnEstimatedCompletionDateChanging(ref DateTime? value);
        partial void OnEstimatedCompletionDateChanged();
        partial void OnHseMaxRiskFactorRatIdChanging(ref string value);
        partial void OnHseMaxRiskFactorRatIdChanged();
        partial void OnHseMaxRiskFactorDescChanging(ref string value);
        partial void OnHseMaxRiskFactorDescChanged();
        partial void OnHseMaxRiskFactorChanging(ref int? value);
        partial void OnHseMaxRiskFactorChanged();
        partial void OnMlaIdRiskFactorChanging(ref string value);
        partial void OnMlaIdRiskFactorChanged();
        partial void OnCowRiskFactorChanging(ref string value);
        partial void OnCowRiskFactorChanged();
        partial void OnCowRiskFactorDescriptionChanging(ref string value);
        partial void OnCowRiskFactorDescriptionChanged();
        partial void OnCowRiskFactorDetailsChanging(ref string value);
        partial void OnCowRiskFactorDetailsChanged();
        partial void OnSafetyPrecautionCountChanging(ref int? value);
        partial void OnSafetyPrecautionCountChanged();
        partial void OnPerformingAuthorityCrwIdChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdChanged();
        partial void OnPerformingAuthorityCrwIdTpChanging(ref string value);
        partial void OnPerformingAuthorityCrwIdTpChanged();
        partial void OnPerformingAuthorityForenameChanging(ref string value);
        partial void OnPerformingAuthorityForenameChanged();
        partial void OnPerformingAuthorityMiddlenameChanging(ref string value);
        partial void OnPerformingAuthorityMiddlenameChanged();
        partial void OnPerformingAuthoritySurnameChanging(ref string value);
        partial void OnPerformingAuthoritySurnameChanged();
        partial void OnPerformingAuthorityRnkIdChanging(ref string value);
        partial void OnPerformingAuthorityRnkIdChanged();
        partial void OnPerformingAuthorityRnkShortCodeChanging(ref string value);
        partial void OnPerformingAuthorityRnkShortCodeChanged();
        partial void OnPerformingAuthorityRankChanging(ref string value);
        partial void OnPerformingAuthorityRankChanged();
        partial void OnActualCompletionDateChanging(ref DateTime? value);
        partial void OnActualCompletionDateChanged();
        partial void OnClosedDateChanging(ref DateTime? value);
        partial void OnClosedDateChanged();
        partial void OnClosedByIdChanging(ref string value);
        partial void OnClosedByIdChanged();
        partial void OnClosedByChanging(ref string value);
        partial void OnClosedByChanged();
    }
}
