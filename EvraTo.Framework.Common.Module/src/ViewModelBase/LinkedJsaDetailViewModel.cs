/*
 * Wraps one linked job safety analysis record for display and navigation. The pass-through
 * properties read from the wrapped Entity. On a real change they write to it and mark it dirty.
 * Each constructor runs OnInitialised, which derives display state once from the entity: status
 * code, status colour, risk colour, permit collections and the closure-overdue flag.
 * ViewJobCommand closes any host popup and then navigates with a parameter dictionary built from
 * the vessel fields and the job dates; it is enabled only once a vessel id is set. Cleanup
 * releases the permit list, links, popup action and command before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LinkedJsaDetailViewModel : BaseEntityWrapper<Contracts.Custom.Common.LinkedJsaDetail>
    {
        #region Properties

        /// <summary>
        /// Called by ViewJob just before it navigates, so a hosting popup can close itself first.
        /// It may be left null, and Cleanup clears it.
        /// </summary>
        public Action CloseSpecificsPopupAction;
        /// <summary>
        /// Set only through VesselId, never from Entity. It gates CanViewJob and is sent as the
        /// "VesselId" navigation parameter.
        /// </summary>
        private string _vesselId;
        private string _vesselName;

        public string JobTitle
        {
            get
            {
                // Rebuilt on every read and cached in _jobTitle. For example, site "V", reference
                // "123" and name "Pump overhaul" give "V/123 - Pump overhaul", and missing parts
                // become empty text ("/ - "). Setting the parts does not notify JobTitle;
                // OnInitialised raises it once.
                return _jobTitle = $"{UpdatedSite}/{ReferenceNumber} - {JobName}";
            }
        }
        public string VmaId
        {
            get
            {
                return Entity?.VmaId;
            }

            set
            {
                // Every pass-through setter in this class follows this pattern: with no wrapped
                // entity the write is dropped and nothing is notified.
                if (Entity is null)
                    return;
                // Dirty marking happens only for a real change. Equals compares by value, so it
                // also works for the boxed DateTime? and int properties.
                if (!Equals(Entity.VmaId, value))
                {
                    Entity.VmaId = value;
                    AddConditionalIsDirty();
                }
                // Raised even when the value was unchanged, so bindings refresh on any assignment.
                RaisePropertyChanged(() => VmaId);
            }
        }

        public string JsaId
        {
            get
            {
                return Entity?.JsaId;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.JsaId, value))
                {
                    Entity.JsaId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JsaId);
            }
        }

        public string JobName
        {
            get
            {
                return Entity?.JobName;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobName);
            }
        }

        public string UpdatedSite
        {
            get
            {
                return Entity?.UpdatedSite;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.UpdatedSite, value))
                {
                    Entity.UpdatedSite = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UpdatedSite);
            }
        }

        public string ReferenceNumber
        {
            get
            {
                return Entity?.ReferenceNumber;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.ReferenceNumber, value))
                {
                    Entity.ReferenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ReferenceNumber);
            }
        }

        public string SystemArea
        {
            get
            {
                return Entity?.SystemArea;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.SystemArea, value))
                {
                    Entity.SystemArea = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SystemArea);
            }
        }

        public string Status
        {
            get
            {
                return Entity?.Status;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.Status, value))
                {
                    Entity.Status = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Status);
            }
        }

        public string Responsibility
        {
            get
            {
                return Entity?.Responsibility;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.Responsibility, value))
                {
                    Entity.Responsibility = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Responsibility);
            }
        }

        public DateTime? ProposedStartDate
        {
            get
            {
                return Entity?.ProposedStartDate;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.ProposedStartDate, value))
                {
                    Entity.ProposedStartDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ProposedStartDate);
            }
        }

        public DateTime? EstimatedEndDate
        {
            get
            {
                return Entity?.EstimatedEndDate;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.EstimatedEndDate, value))
                {
                    Entity.EstimatedEndDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EstimatedEndDate);
            }
        }

        public string JobDetail
        {
            get
            {
                return Entity?.JobDetail;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.JobDetail, value))
                {
                    Entity.JobDetail = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JobDetail);
            }
        }

        public string StatusId
        {
            get
            {
                return Entity?.StatusId;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.StatusId, value))
                {
                    Entity.StatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => StatusId);
            }
        }

        public int RiskFactor
        {
            get
            {
                // Without an entity this reads 0, which SetRiskColor treats like any unlisted
                // value (yellow).
                return Entity?.RiskFactor ?? 0;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.RiskFactor, value))
                {
                    Entity.RiskFactor = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RiskFactor);
            }
        }

        public string RiskFactorDescription
        {
            get
            {
                return Entity?.RiskFactorDescription;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.RiskFactorDescription, value))
                {
                    Entity.RiskFactorDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RiskFactorDescription);
            }
        }

        public string SourceId
        {
            get
            {
                return Entity?.SourceId;
            }

            set
            {
                if (Entity is null)
                    return;
                if (!Equals(Entity.SourceId, value))
                {
                    Entity.SourceId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SourceId);
            }
        }

        public bool IsLinkedToTask
        {
            get
            {
                // False when DuplicateLinks is null or has no task entry. The DuplicateLinks
                // setter does not notify this property, so bindings see it change only when they
                // re-read it.
                return DuplicateLinks != null && DuplicateLinks.Any(x => x.IsTask);
            }
        }

        private bool _isClosureOverdue;


        #region MyRegion
        private string _jobNumber;

       

        private KPI _jobStatusKPI;

        private KPI _riskColor;

        private decimal _jobSortNumber;

        private string _jobStatusShortCode;

        private string _jsaNumber;

        private KPI _statusColor;


        #endregion

       #region Permits
        private bool _hasPermits;
        /// <summary>
        /// Filled by AddPermits from the entity's JSA permit list; at most one of this and
        /// _linkedEPermits is built.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<JSAAttributeDetailViewModel> _permitsList;

        private SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> _linkedEPermits;

        #endregion

        #region JSA Status
        private EvraTo.DataServices.Shared.Enumerations.Vessel.JSAStatus _jobStatus;

        #endregion

        private bool _isDeleted;

        private string _jobTitle;

        private bool _isLink;
        private List<MOCLinksDetail> _duplicateLinks;

        GalaSoft.MvvmLight.Command.RelayCommand _viewJobCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewJobCommand
        {
            get
            {
                // Created lazily on first access. Cleanup nulls the field, so a later access
                // builds a fresh command.
                return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob, CanViewJob));
            }
        }
        #endregion
        #region Methods

        private void ViewJob()
        {
            // The popup is closed before navigation so it does not stay open over the job safety
            // analysis view.
            if (CloseSpecificsPopupAction != null)
            {
                CloseSpecificsPopupAction();
            }
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(GetParameters());
        }

        /// <summary>
        /// The job opens in the job safety analysis view of its vessel.
        /// </summary>
        private bool CanViewJob()
        {
            // A whitespace-only vessel id counts as missing. The VesselId setter does not itself
            // raise CanExecuteChanged on the command.
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        /// <summary>
        /// Builds the navigation arguments for the job safety analysis view. Optional keys are
        /// omitted rather than stored as null, so a consumer must check for their presence.
        /// </summary>
        private Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // Status filter handed to the target view; PENDINGREVIEW and REJECTED are not in it.
            List<JSAStatus> jsaList = new List<JSAStatus>
            {
                JSAStatus.PUBLISHED,
                JSAStatus.Active,
                JSAStatus.OPEN,
                JSAStatus.PLANNED,
                JSAStatus.READY,
                JSAStatus.Closed
            };

            // Sent as is, even though CanViewJob only lets navigation run with a non-blank id.
            parameters.Add("VesselId", _vesselId);
            parameters.Add("IsVesselClickedKey", false);
            // A null or blank vessel name is sent as an empty string.
            parameters.Add("VesselName", !string.IsNullOrWhiteSpace(_vesselName) ? _vesselName : string.Empty);

            // These flags and the Planning assessment are fixed for every navigation from this
            // view model.
            parameters.Add("IsFromVesselDashboard", true);
            parameters.Add("SelectedRiskAssessment", RiskAssessment.Planning);

            // Adds the status list under "JSAStatusList", or overwrites that entry if the key is
            // already present.
            if (!parameters.ContainsKey("JSAStatusList") && jsaList != null && jsaList.Any())
                parameters.Add("JSAStatusList", jsaList);
            else if (jsaList != null && jsaList.Any())
                parameters["JSAStatusList"] = jsaList;

            // JobId is added only for a non-blank JsaId, so a job without an id opens the view
            // without selecting one.
            if (!string.IsNullOrWhiteSpace(JsaId))
                parameters.Add("JobId", JsaId);

            // Dates are added only when present; each is stored as a boxed DateTime? value under
            // "FromDate" or "ToDate".
            if (ProposedStartDate.HasValue)
            {
                parameters.Add("FromDate", ProposedStartDate);
            }
            if (EstimatedEndDate.HasValue)
            {
                parameters.Add("ToDate", EstimatedEndDate);
            }
            return parameters;
        }

        private void SetJobNumbers()
        {
            if (!string.IsNullOrWhiteSpace(UpdatedSite))
            {
                if (UpdatedSite.ToUpper().Equals("O"))
                {
                }
                else if (UpdatedSite.ToUpper().Equals("V"))
                {
                }
            }
        }

        /// <summary>
        /// Joins the site and the reference with a backslash separator. For example, "O" and "42"
        /// give "O \ 42", site only gives "O \ ", reference only gives "42", and neither gives an
        /// empty string.
        /// </summary>
        private string GetJSARefNo()
        {
            string JSARefNo = string.Empty;
            if (!string.IsNullOrWhiteSpace(UpdatedSite))
            {
                JSARefNo = UpdatedSite + " \\ ";
            }

            if (!string.IsNullOrWhiteSpace(ReferenceNumber))
            {
                JSARefNo += ReferenceNumber;
            }
            return JSARefNo;
        }

        private void AddPermits()
        {
            // The entity's JSA permit list takes priority. Linked e-permits are wrapped only when
            // that list is null or empty. If neither holds items, HasPermits keeps its default
            // false and both collections stay null.
            if (Entity != null && Entity.JsaPermitList != null && Entity.JsaPermitList.Any())
            {
                // Each permit is wrapped in its own view model that shares this navigation
                // context; the false argument is passed the same way in both branches.
                PermitsList = new SpecialisedObservableCollection<JSAAttributeDetailViewModel>(NavigationContext,
                        Entity.JsaPermitList.Select(permit => new JSAAttributeDetailViewModel(permit, NavigationContext, false))
                        );

                HasPermits = true;
            }
            else if (Entity != null && Entity.LinkedEPermits != null && Entity.LinkedEPermits.Any())
            {
                LinkedEPermits = new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>(NavigationContext,
                      Entity.LinkedEPermits.Select(permit => new LinkedEPermitDetailResponseViewModel(permit, NavigationContext, false))
                      );
                HasPermits = true;
            }
        }

        private void SetClosureOverdue()
        {
            // Overdue means the status is Active and the estimated end lies before the local
            // current time. A null EstimatedEndDate makes the lifted comparison false, so a job
            // with no end date is never overdue.
            IsClosureOverdue = !string.IsNullOrWhiteSpace(StatusId) &&
                StatusId == JSAStatus.Active.GetKeyValue() &&
                 (EstimatedEndDate < DateTime.Now);
        }

        private void SetStatusShortCode()
        {
            // These defaults survive when StatusId matches none of the branches below. In that
            // case the job shows as PLANNED in yellow and JobStatusShortCode keeps its previous
            // value (null on a new instance).
            StatusColor = KPI.Yellow;
            JobStatus = JSAStatus.PLANNED;
            // Each branch compares StatusId with the enum member's key. For example, a StatusId
            // equal to the Closed key gives JobStatus Closed, yellow and the short code "C". A
            // matching PLANNED key turns the default yellow into green with the code "PL".
            if (StatusId == JSAStatus.PLANNED.GetKeyValue())
            {
                StatusColor = KPI.Green;
                JobStatusShortCode = "PL";
            }
            else if (StatusId == JSAStatus.PENDINGREVIEW.GetKeyValue())
            {
                JobStatus = JSAStatus.PENDINGREVIEW;
                StatusColor = KPI.RedLight;
                JobStatusShortCode = "ZZ";
            }
            else if (StatusId == JSAStatus.Closed.GetKeyValue())
            {
                JobStatus = JSAStatus.Closed;
                StatusColor = KPI.Yellow;
                JobStatusShortCode = "C";
            }
            else if (StatusId == JSAStatus.REJECTED.GetKeyValue())
            {
                JobStatus = JSAStatus.REJECTED;
                StatusColor = KPI.Orange;
                JobStatusShortCode = "RJ";
            }
            else if (StatusId == JSAStatus.PUBLISHED.GetKeyValue())
            {
                JobStatus = JSAStatus.PUBLISHED;
                StatusColor = KPI.Green;
                JobStatusShortCode = "AP";
            }
            else if (StatusId == JSAStatus.OPEN.GetKeyValue())
            {
                JobStatus = JSAStatus.OPEN;
                StatusColor = KPI.Green;
                JobStatusShortCode = "OP";
            }
            else if (StatusId == JSAStatus.READY.GetKeyValue())
            {
                JobStatus = JSAStatus.READY;
                StatusColor = KPI.Green;
                JobStatusShortCode = "RO";
            }
            else if (StatusId == JSAStatus.Active.GetKeyValue())
            {
                JobStatus = JSAStatus.Active;
                StatusColor = KPI.Yellow;
                JobStatusShortCode = "A";
            }

        }

        private void SetRiskColor()
        {
            // Risk factors pair up into bands: 1–2 yellow, 3–4 orange, 5–6 red. For example, 4
            // gives orange, while 0, 7 or a negative value fall to the default of yellow.
            switch (RiskFactor)
            {
                case 1:
                case 2:
                    RiskColor = KPI.Yellow;
                    break;
                case 3:
                case 4:
                    RiskColor = KPI.Orange;
                    break;
                case 5:
                case 6:
                    RiskColor = KPI.Red;
                    break;
                default:
                    RiskColor = KPI.Yellow;
                    break;
            }
        }
        #endregion
        #region Inherited Methods
        public override void Cleanup()
        {
            // The permit list is cleaned up before the reference is dropped, so its items are
            // released along with it.
            if (_permitsList != null)
            {
                _permitsList.Cleanup();
                _permitsList = null;
            }
            // Assigning through the property raises a change notification for DuplicateLinks
            // during cleanup.
            if (DuplicateLinks != null) DuplicateLinks = null;
            if (CloseSpecificsPopupAction != null) CloseSpecificsPopupAction = null;
            _viewJobCommand = null;
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }

        #endregion

        #region Initialisation
        /// <summary>
        /// Runs once per constructor, after the base constructor. The derived values set here are
        /// not recomputed by any setter in this class, so changing StatusId, RiskFactor or dates
        /// later leaves colours, codes and the overdue flag stale.
        /// </summary>
        private void OnInitialised()
        {
            // Raised here because the setters of its parts do not raise it.
            RaisePropertyChanged(() => JobTitle);

            SetJobNumbers();
            // Each step reads only entity-backed properties and writes its own outputs, so the
            // order of these calls does not change their results.
            SetStatusShortCode();
            AddPermits();
            SetRiskColor();
            SetClosureOverdue();
        }
        #endregion

        public bool IsClosureOverdue
        {
            get { return _isClosureOverdue; }
            set
            {
                _isClosureOverdue = value;
                RaisePropertyChanged(() => IsClosureOverdue);
            }
        }

        public KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }

        public string JobStatusShortCode
        {
            get { return _jobStatusShortCode; }
            set
            {
                _jobStatusShortCode = value;
                RaisePropertyChanged(() => JobStatusShortCode);
            }
        }

        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }

        public bool HasPermits
        {
            get { return _hasPermits; }
            set
            {
                _hasPermits = value;
                RaisePropertyChanged(() => HasPermits);
            }
        }

        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<JSAAttributeDetailViewModel> PermitsList
        {
            get { return _permitsList; }
            set
            {
                _permitsList = value;
                RaisePropertyChanged(() => PermitsList);
            }
        }

        public SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> LinkedEPermits
        {
            get { return _linkedEPermits; }
            set
            {
                _linkedEPermits = value;
                RaisePropertyChanged(() => LinkedEPermits);
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Vessel.JSAStatus JobStatus
        {
            get { return _jobStatus; }
            set
            {
                _jobStatus = value;
                RaisePropertyChanged(() => JobStatus);
            }
        }

        /// <summary>
        /// Read by IsLinkedToTask to find task links; Cleanup sets it to null.
        /// </summary>
        public List<MOCLinksDetail> DuplicateLinks
        {
            get { return _duplicateLinks; }
            set
            {
                _duplicateLinks = value;
                RaisePropertyChanged(() => DuplicateLinks);
            }
        }
        /// <summary>
        /// Only stored and notified here; no logic in this class reads it.
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                _isDeleted = value;
                RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// Passes only the entity and context to the base, so the base's own defaults apply to the
        /// flags that the other constructors set explicitly.
        /// </summary>
        public LinkedJsaDetailViewModel(Contracts.Custom.Common.LinkedJsaDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Must be set after construction for ViewJobCommand to be usable, because nothing in the
        /// constructors fills it.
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

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        /// <summary>
        /// Lets the caller choose isStartMarkingDirty; the other flags go to the base fixed as
        /// false and true.
        /// </summary>
        public LinkedJsaDetailViewModel(Contracts.Custom.Common.LinkedJsaDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a newly created empty entity, passing true where the entity-taking overload passes
        /// false. The derived state from OnInitialised therefore reflects whatever a fresh
        /// LinkedJsaDetail holds.
        /// </summary>
        public LinkedJsaDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new Contracts.Custom.Common.LinkedJsaDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
