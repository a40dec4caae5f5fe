/*
 * Wraps a job safety analysis job detail response so a view can bind to it and open the job. Most
 * properties pass through to the wrapped entity: they write a changed value, mark the wrapper
 * dirty, and raise change notification. Both entity-taking constructors call OnInitialised once.
 * It derives display values from the entity's state at that moment: job number and sort key,
 * responsibility text, risk colour, status code and KPI, permit collections, overdue flag, initial
 * and final risk summaries, and acknowledgement status. The setters shown here do not recompute
 * those derived values. Cleanup tears down the child view models and drops the delegate hooks
 * before calling the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.JSA;
using EvraTo.Framework.Common.Model.Marine.Job;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using SummaryResidualRiskViewModel = EvraTo.Framework.Common.Module.ViewModel.Purchasing.SummaryResidualRiskViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JsaJobDetailResponseViewModel : BaseEntityWrapper<JsaJobDetailResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public JsaJobDetailResponseViewModel(JsaJobDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public JsaJobDetailResponseViewModel(JsaJobDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has stored the entity, because every derived
            // value read by OnInitialised comes from Entity.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public JsaJobDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public JsaJobDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JsaJobDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // The entity here is freshly created, so the derived values come from its defaults.
            // UpdatedSite null and RefNumber 0 give a JobNumber of a space, a backslash, a space
            // and "0", and a JobSortNumber of 0. IsToolboxTalkApprovalPending is false, so
            // AcknowledgementStatus starts as "Completed".
            OnInitialised();
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public JsaJobDetailResponseViewModel()
        {
        }

        #region Events
        /// <summary>
        /// Invoked only through RaiseOnSelected, which checks it for null first, so leaving it
        /// unassigned is allowed.
        /// </summary>
        public Action OnSelected;
        /// <summary>
        /// These delegate hooks are assigned by other code. Each is set to null in Cleanup.
        /// </summary>
        public Func<string> CheckPermitValidity;
        public Action SetPermitAndLinksSection;
        public Action SetCrewListSection;
        public Action SetTaskBreakdownSection;
        public Func<bool> CheckAllCrewAcknowledge;
        public Func<bool> CheckIfTaskIsOpen;
        #endregion

        #region Fields
        //local
        private bool _isClosureOverdue;
        private bool _isSelected;

        /// <summary>
        /// Backing fields for display values that OnInitialised derives from the entity, rather
        /// than values stored on the entity itself.
        /// </summary>
        private string _jobNumber;
        private UserMenuItem _selectedVessel;
        private KPI _jobStatusKPI;
        private KPI _riskColor;
        private decimal _jobSortNumber;
        private string _jobStatusShortCode;
        private SpecialisedObservableCollection<JSAAttributeDetailViewModel> _permitsList;
        private bool _hasPermits;
        private string _responsibility;
        private SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> _linkedEPermits;
        private bool _hasInitialRiskFactors;
        /// <summary>
        /// InitialRisk and FinalRisk are only assigned when some further control measure summary
        /// has differing initial and final risk counts; otherwise they stay null.
        /// </summary>
        private SummaryResidualRiskViewModel _initialRisk;
        private SummaryResidualRiskViewModel _finalRisk;
        private bool _crewToolboxTalkAcknowledgementWithPINPassword;
        private string _acknowledgementStatus;
        private KPI _acknowledgementStatusColor;
        private bool _isFromOpenTaskCount;

        #endregion

        #region Properties

        /// <summary>
        /// Id of Vessel
        /// </summary>
        public string VesselId
        {
            // Each pass-through getter returns the type's default (null, 0, false or
            // DateTime.MinValue) when there is no entity, so bindings never dereference a missing
            // entity.
            get { return Entity != null ? Entity.VesselId : null; }
            // Each pass-through setter follows the same pattern. It does nothing at all without an
            // entity. It writes and marks the wrapper dirty only when the value differs according
            // to Object.Equals. It raises change notification even when the value was equal.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string JobId
        {
            get { return Entity != null ? Entity.JobId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }
        public string JobType
        {
            get { return Entity != null ? Entity.JobType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }
        public string JobTypeId
        {
            get { return Entity != null ? Entity.JobTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }
        public DateTime EstimatedStartDate
        {
            // With no entity this is DateTime.MinValue, which SetClosureOverdue would treat as a
            // date in the past.
            get { return Entity != null ? Entity.EstimatedStartDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EstimatedStartDate, value))
                    {
                        Entity.EstimatedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedStartDate);
                }
            }
        }
        public DateTime EstimatedEndDate
        {
            get { return Entity != null ? Entity.EstimatedEndDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EstimatedEndDate, value))
                    {
                        Entity.EstimatedEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedEndDate);
                }
            }
        }
        /// <summary>
        /// Read once by SetRiskColor during OnInitialised; setting it later leaves RiskColor
        /// unchanged.
        /// </summary>
        public int RiskFactor
        {
            get { return Entity != null ? Entity.RiskFactor : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskFactor, value))
                    {
                        Entity.RiskFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactor);
                }
            }
        }
        public string RiskFactorDescription
        {
            get { return Entity != null ? Entity.RiskFactorDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskFactorDescription, value))
                    {
                        Entity.RiskFactorDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactorDescription);
                }
            }
        }
        /// <summary>
        /// The status logic in this class compares StatusId, not this display text.
        /// </summary>
        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public string JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        /// <summary>
        /// Together with RefNumber, feeds JobNumber and JobSortNumber in SetJobNumbers at
        /// construction time only.
        /// </summary>
        public string UpdatedSite
        {
            get { return Entity != null ? Entity.UpdatedSite : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }
        /// <summary>
        /// The integer part of JobSortNumber; the site offset is added on top of it.
        /// </summary>
        public int RefNumber
        {
            get { return Entity != null ? Entity.RefNumber : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RefNumber, value))
                    {
                        Entity.RefNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefNumber);
                }
            }
        }
        public string PgrId
        {
            get { return Entity != null ? Entity.PgrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public string CreatorRoleIdentifier
        {
            get { return Entity != null ? Entity.CreatorRoleIdentifier : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatorRoleIdentifier, value))
                    {
                        Entity.CreatorRoleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatorRoleIdentifier);
                }
            }
        }
        public bool? IsCriticalOperation
        {
            get { return Entity != null ? Entity.IsCriticalOperation : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCriticalOperation, value))
                    {
                        Entity.IsCriticalOperation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCriticalOperation);
                }
            }
        }
        public DateTime? CompletedDate
        {
            get { return Entity != null ? Entity.CompletedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompletedDate, value))
                    {
                        Entity.CompletedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedDate);
                }
            }
        }
        /// <summary>
        /// ForeName and LastName feed FullName and Responsibility. Their setters raise change
        /// notification only for themselves, not for FullName.
        /// </summary>
        public string ForeName
        {
            get { return Entity != null ? Entity.ForeName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ForeName, value))
                    {
                        Entity.ForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForeName);
                }
            }
        }
        public string LastName
        {
            get { return Entity != null ? Entity.LastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        public string JobDetail
        {
            get { return Entity != null ? Entity.JobDetail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobDetail, value))
                    {
                        Entity.JobDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDetail);
                }
            }
        }
        public bool IsSimultaneousJobVisible
        {
            get { return Entity != null ? Entity.IsSimultaneousJobVisible : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsSimultaneousJobVisible, value))
                    {
                        Entity.IsSimultaneousJobVisible = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSimultaneousJobVisible);
                }
            }
        }
        public int SimultaneousJobCount
        {
            get { return Entity != null ? Entity.SimultaneousJobCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SimultaneousJobCount, value))
                    {
                        Entity.SimultaneousJobCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SimultaneousJobCount);
                }
            }
        }
        public DateTime? CrewMeetingDate
        {
            get { return Entity != null ? Entity.CrewMeetingDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CrewMeetingDate, value))
                    {
                        Entity.CrewMeetingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMeetingDate);
                }
            }
        }
        /// <summary>
        /// Compared by string equality against EnumsHelper.GetKeyValue of JSAStatus members in
        /// SetStatusShortCode and SetClosureOverdue.
        /// </summary>
        public string StatusId
        {
            get { return Entity != null ? Entity.StatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                }
            }
        }
        public string ReopenReason
        {
            get { return Entity != null ? Entity.ReopenReason : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReopenReason, value))
                    {
                        Entity.ReopenReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReopenReason);
                }
            }
        }
        /// <summary>
        /// Decides at construction whether AcknowledgementStatus shows "Pending" in amber or
        /// "Completed" in green.
        /// </summary>
        public bool IsToolboxTalkApprovalPending
        {
            get { return Entity != null ? Entity.IsToolboxTalkApprovalPending : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsToolboxTalkApprovalPending, value))
                    {
                        Entity.IsToolboxTalkApprovalPending = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsToolboxTalkApprovalPending);
                }
            }
        }
        public int OpenTaskCount
        {
            get { return Entity != null ? Entity.OpenTaskCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OpenTaskCount, value))
                    {
                        Entity.OpenTaskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenTaskCount);
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Each step below sets its own properties from entity values and none reads another step's
        /// output, so the order only affects the sequence of change notifications.
        /// </summary>
        private void OnInitialised()
        {
            SetJobNumbers();
            SetResponsibility();
            SetRiskColor();
            SetStatusShortCode();
            AddPermits();
            SetClosureOverdue();
            // Leaves HasInitialRiskFactor, InitialRisk and FinalRisk untouched when no summary
            // shows a change in risk.
            UpdateFurtherRiskControlMessage();
            // A new entity, or any entity without a pending toolbox talk approval, gets
            // "Completed".
            if (IsToolboxTalkApprovalPending)
            {
                AcknowledgementStatus = "Pending";
                AcknowledgementStatusColor = KPI.Amber;
            }
            else
            {
                AcknowledgementStatus = "Completed";
                AcknowledgementStatusColor = KPI.Green;
            }

        }

        #endregion

        #region Calculated Properties
        /// <summary>
        /// Builds "LastName, ForeName" and drops the prefix when LastName is blank. With LastName
        /// "L" and ForeName "F" the result is "L, F"; with a blank LastName it is "F"; with
        /// ForeName null it is "L, ".
        /// </summary>
        public string FullName
        {
            get
            {
                return (!string.IsNullOrWhiteSpace(LastName) ? LastName + ", " : string.Empty) +
                         ForeName;
            }
        }
        #endregion

        private RelayCommand _viewJobCommand;
        public RelayCommand ViewJobCommand
        {
            get
            {
                // Created lazily on first access and then reused. CanViewJob gates execution, so
                // the command is disabled while JobId is blank.
                return _viewJobCommand ?? (_viewJobCommand = new RelayCommand(
                    ViewJob, CanViewJob));
            }
        }

        /// <summary>
        /// Opens the job safety analysis view on this job of the vessel.
        /// </summary>
        private void ViewJob()
        {
            // These keys are read by the job safety analysis navigation target; IsVesselClickedKey
            // false is passed alongside the vessel and job identifiers.
            var parameters = new Dictionary<string, object>
            {
                { "VesselId", VesselId },
                { "IsVesselClickedKey", false },
                { "JobId", JobId }
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateJobSafetyAnalysisView(parameters);
        }

        private bool CanViewJob()
        {
            // Whitespace-only ids count as missing, matching the check GetParameters uses before
            // adding JobId.
            return !string.IsNullOrWhiteSpace(JobId);
        }

        /// <summary>
        /// Chooses one representative summary among those whose risk count changed. It keeps
        /// summaries where InitialRiskCount differs from RiskCount, sorts by RiskCount descending
        /// and then InitialRiskCount descending, and takes the first. For pairs (initial 5, final
        /// 2) and (initial 6, final 3), the second wins because its final count 3 is higher.
        /// </summary>
        private void UpdateFurtherRiskControlMessage()
        {
            if (Entity != null && Entity.FurtherControlMeasureSummaries != null && Entity.FurtherControlMeasureSummaries.Any(f => f.InitialRiskCount != f.RiskCount))
            {
                HasInitialRiskFactor = true;
                List<JSAFurtherControlMeasureSummary> summaries = Entity.FurtherControlMeasureSummaries.Where(f => f.InitialRiskCount != f.RiskCount).OrderByDescending(f => f.RiskCount).ThenByDescending(f => f.InitialRiskCount).ToList();
                // Cannot be null here, because the Any check above guarantees at least one
                // matching summary.
                JSAFurtherControlMeasureSummary firstSummary = summaries.FirstOrDefault();
                // Maps the integer count to a RiskFactor name through the enum key values and then
                // parses it. Enum.Parse throws if the helper's result is not a RiskFactor member
                // name.
                RiskFactor initialRiskCount = (RiskFactor)Enum.Parse(typeof(RiskFactor), EnumsHelper.GetEnumItemFromKeyValue(typeof(RiskFactor), firstSummary.InitialRiskCount.ToString()));
                RiskFactor riskCount = (RiskFactor)Enum.Parse(typeof(RiskFactor), EnumsHelper.GetEnumItemFromKeyValue(typeof(RiskFactor), firstSummary.RiskCount.ToString()));

                // InitialRisk and FinalRisk hold the before and after values of the same chosen
                // summary, each with its description and colour.
                InitialRisk = new SummaryResidualRiskViewModel
                {
                    RiskDescription = EnumsHelper.GetDescription(initialRiskCount),
                    RiskFactor = firstSummary.InitialRiskCount,
                    RiskFactorColor = GetRiskColor(firstSummary.InitialRiskCount)
                };
                FinalRisk = new SummaryResidualRiskViewModel
                {

                    RiskDescription = EnumsHelper.GetDescription(riskCount),
                    RiskFactor = firstSummary.RiskCount,
                    RiskFactorColor = GetRiskColor(firstSummary.RiskCount)
                };
            }
        }
        /// <summary>
        /// Colour bands for a risk count: 1 to 2 green, 3 to 4 amber, 5 to 6 red. Any other value,
        /// including 0 or 7, falls back to green. SetRiskColor uses the same bands.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Amber;
                case 5:
                case 6:
                    return KPI.Red;
                default:
                    return KPI.Green;
            }
        }
        /// <summary>
        /// Builds a navigation parameter set that includes the vessel display name, a fixed list of
        /// six JSA statuses, and the estimated start and end dates as the date range.
        /// </summary>
        private Dictionary<String, Object> GetParameters()
        {
            Dictionary<String, Object> parameters = new Dictionary<String, Object>();
            IList<JSAStatus> jsaStatus = new List<JSAStatus>();
            jsaStatus.Add(JSAStatus.Submitted);
            jsaStatus.Add(JSAStatus.Approved);
            jsaStatus.Add(JSAStatus.Active);
            jsaStatus.Add(JSAStatus.None);
            jsaStatus.Add(JSAStatus.Completed);
            jsaStatus.Add(JSAStatus.Closed);

            parameters.Add("VesselId", VesselId);
            parameters.Add("IsVesselClickedKey", false);
            // Falls back to an empty string when no vessel is selected or its display text is
            // blank, so the key is always present.
            parameters.Add("VesselName", SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.DisplayText) ? SelectedVessel.DisplayText : string.Empty);
            parameters.Add("IsFromVesselDashboard", true);
            parameters.Add("SelectedRiskAssessment", RiskAssessment.None);
            if (!parameters.ContainsKey("JSAStatusList") && jsaStatus != null && jsaStatus.Any())
            {
                parameters.Add("JSAStatusList", jsaStatus);
            }
            else if (jsaStatus != null && jsaStatus.Any())
            {
                parameters["JSAStatusList"] = jsaStatus;
            }
            // JobId is added only when it has content, so a receiver must allow for the key being
            // absent.
            if (!string.IsNullOrWhiteSpace(JobId))
            {
                parameters.Add("JobId", JobId);
            }
            parameters.Add("FromDate", EstimatedStartDate);
            parameters.Add("ToDate", EstimatedEndDate);
            return parameters;
        }
        /// <summary>
        /// Each list is wrapped only when the entity has items in it; otherwise the collection
        /// property stays null. The children are created with isStartMarkingDirty false.
        /// </summary>
        private void AddPermits()
        {
            if (Entity != null && Entity.JsaPermitList != null && Entity.JsaPermitList.Any())
            {
                PermitsList = new SpecialisedObservableCollection<JSAAttributeDetailViewModel>(NavigationContext, Entity.JsaPermitList.Select(permit => new JSAAttributeDetailViewModel(permit, NavigationContext, false)));
                // HasPermits becomes true if either the JSA permit list or the linked e-permit
                // list has items, and is never reset to false here.
                HasPermits = true;
            }
            if (Entity != null && Entity.LinkedEPermits != null && Entity.LinkedEPermits.Any())
            {
                LinkedEPermits = new SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel>(NavigationContext, Entity.LinkedEPermits.Select(permit => new LinkedEPermitDetailResponseViewModel(permit, NavigationContext, false)));
                HasPermits = true;
            }
        }
        /// <summary>
        /// Produces "LastName, ForeName" when both are present and just ForeName when LastName is
        /// blank. Unlike FullName, it never leaves a trailing comma.
        /// </summary>
        private void SetResponsibility()
        {
            Responsibility = !string.IsNullOrWhiteSpace(LastName) ? LastName : "";
            Responsibility = !string.IsNullOrWhiteSpace(Responsibility) && !string.IsNullOrWhiteSpace(ForeName) ? Responsibility + ", " + ForeName : !string.IsNullOrWhiteSpace(ForeName) ? ForeName : "";
        }
        /// <summary>
        /// Shows the site and reference number, so site "O" with RefNumber 42 gives "O \ 42". The
        /// sort key adds a site offset so equal reference numbers order by site: "O" gives 42.1,
        /// "V" gives 42.2, and any other non-blank site gives 42.3. Matching is case-insensitive
        /// through ToUpper. A blank site leaves 42.
        /// </summary>
        private void SetJobNumbers()
        {
            JobNumber = UpdatedSite + " \\ " + Convert.ToString(RefNumber);
            JobSortNumber = RefNumber;
            if (!string.IsNullOrWhiteSpace(UpdatedSite))
            {
                if (UpdatedSite.ToUpper().Equals("O"))
                {
                    JobSortNumber += 0.1m;
                }
                else if (UpdatedSite.ToUpper().Equals("V"))
                {
                    JobSortNumber += 0.2m;
                }
                else
                {
                    JobSortNumber += 0.3m;
                }
            }
        }
        /// <summary>
        /// Overdue means the status key equals Approved's and the estimated end is before the
        /// current local time. The check is made once at construction, so the flag does not flip
        /// while the view stays open.
        /// </summary>
        private void SetClosureOverdue()
        {
            IsClosureOverdue = !string.IsNullOrWhiteSpace(StatusId) && StatusId == EnumsHelper.GetKeyValue(JSAStatus.Approved) && EstimatedEndDate < DateTime.Now;
        }

        /// <summary>
        /// Applies the same bands as GetRiskColor to the entity's RiskFactor. For example,
        /// RiskFactor 4 gives Amber, while 0 from a new entity gives Green.
        /// </summary>
        private void SetRiskColor()
        {
            switch (RiskFactor)
            {
                case 1:
                case 2:
                    RiskColor = KPI.Green;
                    break;
                case 3:
                case 4:
                    RiskColor = KPI.Amber;
                    break;
                case 5:
                case 6:
                    RiskColor = KPI.Red;
                    break;
                default:
                    RiskColor = KPI.Green;
                    break;
            }
        }
        /// <summary>
        /// Green is set first as the fallback KPI. A StatusId that matches none of the branches
        /// keeps Green and leaves JobStatusShortCode at its previous value, which is null on first
        /// call. Closed and Approved show green; Rejected shows black; Revision shows amber; None,
        /// Submitted, Active and Completed show no KPI colour.
        /// </summary>
        private void SetStatusShortCode()
        {
            JobStatusKPI = KPI.Green;
            if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.None))
            {
                JobStatusKPI = KPI.None;
                JobStatusShortCode = "PL";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Rejected))
            {
                JobStatusKPI = KPI.Black;
                JobStatusShortCode = "ZZ";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Closed))
            {
                JobStatusKPI = KPI.Green;
                JobStatusShortCode = "C";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Revision))
            {
                JobStatusKPI = KPI.Amber;
                JobStatusShortCode = "RJ";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Submitted))
            {
                JobStatusKPI = KPI.None;
                JobStatusShortCode = "AP";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Active))
            {
                JobStatusKPI = KPI.None;
                JobStatusShortCode = "OP";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Completed))
            {
                JobStatusKPI = KPI.None;
                JobStatusShortCode = "RO";
            }
            else if (StatusId == EnumsHelper.GetKeyValue(JSAStatus.Approved))
            {
                JobStatusKPI = KPI.Green;
                JobStatusShortCode = "A";
            }
        }
        /// <summary>
        /// Does nothing when no handler has been assigned.
        /// </summary>
        private void RaiseOnSelected()
        {
            if (OnSelected != null)
            {
                OnSelected();
            }
        }
        /// <summary>
        /// Child view models are cleaned before their references are dropped, so their own cleanup
        /// still has something to act on. The delegate hooks are nulled so this wrapper stops
        /// holding the handlers assigned by other code. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_permitsList != null)
            {
                _permitsList.Cleanup();
                _permitsList = null;
            }
            if (_linkedEPermits != null)
            {
                _linkedEPermits.Cleanup();
                _linkedEPermits = null;
            }
            if (_initialRisk != null)
            {
                _initialRisk.Cleanup();
                _initialRisk = null;
            }
            if (_finalRisk != null)
            {
                _finalRisk.Cleanup();
                _finalRisk = null;
            }
            _viewJobCommand = null;
            CheckPermitValidity = null;
            SetPermitAndLinksSection = null;
            SetCrewListSection = null;
            SetTaskBreakdownSection = null;
            CheckIfTaskIsOpen = null;
            CheckAllCrewAcknowledge = null;
            base.Cleanup();
        }

        /// <summary>
        /// Unlike the pass-through properties, these display properties keep their values in this
        /// wrapper and never mark it dirty. They raise change notification on every assignment.
        /// </summary>
        public bool IsClosureOverdue
        {
            get { return _isClosureOverdue; }
            set
            {
                _isClosureOverdue = value;
                RaisePropertyChanged(() => IsClosureOverdue);
            }
        }

        public string JobNumber
        {
            get { return _jobNumber; }
            set
            {
                _jobNumber = value;
                RaisePropertyChanged(() => JobNumber);
            }
        }

        /// <summary>
        /// Read only when building navigation parameters, where it supplies VesselName;
        /// OnInitialised does not fill it.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                _selectedVessel = value;
                RaisePropertyChanged(() => SelectedVessel);
            }
        }

        public KPI JobStatusKPI
        {
            get { return _jobStatusKPI; }
            set
            {
                _jobStatusKPI = value;
                RaisePropertyChanged(() => JobStatusKPI);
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

        /// <summary>
        /// Decimal keeps the .1, .2 and .3 site offsets exact, so sorting by it does not suffer
        /// from rounding.
        /// </summary>
        public decimal JobSortNumber
        {
            get { return _jobSortNumber; }
            set
            {
                _jobSortNumber = value;
                RaisePropertyChanged(() => JobSortNumber);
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

        /// <summary>
        /// Null unless the entity arrived with JSA permits; bindings should allow for a null
        /// collection.
        /// </summary>
        public SpecialisedObservableCollection<JSAAttributeDetailViewModel> PermitsList
        {
            get { return _permitsList; }
            set
            {
                _permitsList = value;
                RaisePropertyChanged(() => PermitsList);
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

        public string Responsibility
        {
            get { return _responsibility; }
            set
            {
                _responsibility = value;
                RaisePropertyChanged(() => Responsibility);
            }
        }

        /// <summary>
        /// Null unless the entity arrived with linked e-permits; its contents also set HasPermits.
        /// </summary>
        public SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> LinkedEPermits
        {
            get { return _linkedEPermits; }
            set
            {
                _linkedEPermits = value;
                RaisePropertyChanged(() => LinkedEPermits);
            }
        }

        /// <summary>
        /// Holds the chosen summary's InitialRiskCount, its enum description and its colour band.
        /// </summary>
        public SummaryResidualRiskViewModel InitialRisk
        {
            get { return _initialRisk; }
            set
            {
                _initialRisk = value;
                RaisePropertyChanged(() => InitialRisk);
            }
        }

        /// <summary>
        /// Holds the chosen summary's RiskCount, the value after further control measures, with its
        /// description and colour band.
        /// </summary>
        public SummaryResidualRiskViewModel FinalRisk
        {
            get { return _finalRisk; }
            set
            {
                _finalRisk = value;
                RaisePropertyChanged(() => FinalRisk);
            }
        }

        /// <summary>
        /// Text is "Pending" or "Completed", chosen at construction from
        /// IsToolboxTalkApprovalPending.
        /// </summary>
        public string AcknowledgementStatus
        {
            get { return _acknowledgementStatus; }
            set
            {
                _acknowledgementStatus = value;
                RaisePropertyChanged(() => AcknowledgementStatus);
            }
        }

        public KPI AcknowledgementStatusColor
        {
            get { return _acknowledgementStatusColor; }
            set
            {
                _acknowledgementStatusColor = value;
                RaisePropertyChanged(() => AcknowledgementStatusColor);
            }
        }

        private bool _hasInitialRiskFactor;
        /// <summary>
        /// Set to true by UpdateFurtherRiskControlMessage when a summary's risk changed; this is
        /// the cue that InitialRisk and FinalRisk are filled.
        /// </summary>
        public bool HasInitialRiskFactor
        {
            get { return _hasInitialRiskFactor; }
            set { Set(() => HasInitialRiskFactor, ref _hasInitialRiskFactor, value); }
        }

        private bool _isEnabled;

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }
    }
}
