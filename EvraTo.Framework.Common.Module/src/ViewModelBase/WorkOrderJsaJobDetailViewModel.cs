/*
 * Wraps a work order job safety analysis entry, exposing its planned dates and risk factor and
 * deriving display values from them. Helper methods join the permit names into one text line and
 * check each attached permit's number and time window against the job's proposed start and
 * estimated end. They also map the status text to a KPI colour and short code, map the risk factor
 * to a colour, and build the filter parameters for opening the job. The date and risk setters
 * store into the entity and mark it dirty on change, but they recompute none of the derived
 * values. The Set and Validate helpers must run for that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderJsaJobDetailViewModel : BaseEntityWrapper<WorkOrderJsaJobDetail>
    {
        #region Fields

        /// <summary>
        /// Comma-separated permit names built by SetRecommendedPermits; it keeps its old text when
        /// the entity has no permits.
        /// </summary>
        private string _recommendedPermits;
        private KPI _jobStatusKPI;
        private string _jobStatusShortCode;
        /// <summary>
        /// Colour chosen by SetRiskColorKPI from RiskFactor.
        /// </summary>
        private KPI _riskColorKPI;
        /// <summary>
        /// Created on the first read of ViewJobCommand and reused afterwards.
        /// </summary>
        private RelayCommand _viewJobCommand;

        #endregion

        #region Properties

        public DateTime? CrewMeetingDate
        {
            get { return Entity == null ? null : Entity.CrewMeetingDate; }
            set
            {
                // With no entity wrapped, the write is dropped and no notification is raised.
                if (Entity != null)
                {
                    // These setters have no changing or changed hooks, so only the dirty flag and
                    // the notification follow a change.
                    if (!Equals(Entity.CrewMeetingDate, value))
                    {
                        Entity.CrewMeetingDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewMeetingDate);
                }
            }
        }

        public DateTime? ProposedStartDate
        {
            get { return Entity == null ? null : Entity.ProposedStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProposedStartDate, value))
                    {
                        Entity.ProposedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProposedStartDate);
                }
            }
        }

        public DateTime? EstimatedEndDate
        {
            get { return Entity == null ? null : Entity.EstimatedEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedEndDate, value))
                    {
                        Entity.EstimatedEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedEndDate);
                }
            }
        }

        public int? RiskFactor
        {
            get { return Entity == null ? null : Entity.RiskFactor; }
            set
            {
                if (Entity != null)
                {
                    // Changing the factor does not refresh RiskColorKPI; SetRiskColorKPI has to
                    // run again.
                    if (!Equals(Entity.RiskFactor, value))
                    {
                        Entity.RiskFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskFactor);
                }
            }
        }

        /// <summary>
        /// Built only when UpdatedSite has text, joined to RefNo by a backslash with a space on
        /// each side. Site "North" and number "42" give "North \ 42", and a blank site gives null
        /// even if RefNo is set.
        /// </summary>
        public string ReferenceNo => !string.IsNullOrWhiteSpace(UpdatedSite) ? $"{UpdatedSite} \\ {RefNo}" : null;

        public RelayCommand ViewJobCommand => _viewJobCommand ?? (_viewJobCommand = new RelayCommand(ViewJob));

        #endregion

        #region Command Events

        private void SetRecommendedPermits()
        {
            // An empty or missing permit list leaves the previous text in place and raises
            // nothing.
            if (Entity != null && Entity.PermitList != null && Entity.PermitList.Any())
            {
                // For names "Hot Work" and "Lifting" the result is "Hot Work, Lifting".
                _recommendedPermits = string.Join(", ", Entity.PermitList.Select(permit => permit.PermitName).ToList());
                RaisePropertyChanged(() => RecommendedPermits);
            }
        }

        private void ValidatePermits()
        {
            if (Entity != null
                && Entity.JsaPermitList != null
                && Entity.JsaPermitList.Any())
            {
                // Each permit ANDs its result into HasValidPermits, so one failing permit keeps
                // the flag false for the rest of the list. The flag has to be true before this
                // runs, since nothing here sets it back to true.
                Entity.JsaPermitList.ForEach(permit => this.ValidatePermit(permit));
            }
        }

        private void ValidatePermit(JSAAttributeDetail permit)
        {
            // All three permit times must be present before any window check, because the
            // comparisons below read their Value.
            bool isValidRequestDateAndTimeRange = permit.PermitRequestDateTime.HasValue &&
                                                  permit.ValidityFromDateTime.HasValue &&
                                                  permit.ValidityToDateTime.HasValue;
            if (isValidRequestDateAndTimeRange)
            {
                // The permit must be requested no later than the estimated end; with no end date
                // this is false.
                bool isPersmissionTimeWithInBeijingTime = this.EstimatedEndDate.HasValue
                        && DateTime.Compare(permit.PermitRequestDateTime.Value, this.EstimatedEndDate.Value) <= 0;
                // Validity must start inside the job window, both ends inclusive. With a start of
                // 08:00 and an end of 17:00, a permit valid from 08:00 passes and one valid from
                // 07:30 fails.
                bool isValidFromDateTimeIsBeijingTime = this.ProposedStartDate.HasValue && this.EstimatedEndDate.HasValue &&
                    DateTime.Compare(permit.ValidityFromDateTime.Value, this.ProposedStartDate.Value) >= 0 &&
                    DateTime.Compare(permit.ValidityFromDateTime.Value, this.EstimatedEndDate.Value) <= 0;
                // Validity must end no earlier than the proposed start, so a permit valid until
                // 07:59 fails a job starting at 08:00.
                bool isValidToDateTimeIsBeijingTime = this.ProposedStartDate.HasValue
                        && DateTime.Compare(permit.ValidityToDateTime.Value, this.ProposedStartDate.Value) >= 0;
                this.HasValidPermits = isPersmissionTimeWithInBeijingTime && isValidFromDateTimeIsBeijingTime && isValidToDateTimeIsBeijingTime && this.HasValidPermits;
            }

            // Applied to every permit whether or not the window checks ran: a blank permit number
            // or a missing time fails it.
            this.HasValidPermits = !string.IsNullOrWhiteSpace(permit.PermitNumber) && isValidRequestDateAndTimeRange && this.HasValidPermits;
        }

        private void SetStatusShortCode()
        {
            // Blue is the fallback for a status that matches none of the descriptions, and the
            // short code is then left unchanged.
            this.JobStatusKPI = KPI.Blue;

            // Status is compared with each enum's description text by exact, case-sensitive string
            // equality.
            if (this.Status == EnumsHelper.GetDescription(JSAStatus.PlanningInProgress))
            {
                this.JobStatusKPI = KPI.Amber;
                this.JobStatusShortCode = "PL";
            }
            else if (this.Status == EnumsHelper.GetDescription(JSAStatus.OnHold))
            {
                this.JobStatusKPI = KPI.Purple;
                this.JobStatusShortCode = "ZZ";
            }
            else if (this.Status == EnumsHelper.GetDescription(JSAStatus.Closed))
            {
                this.JobStatusKPI = KPI.Blue;
                this.JobStatusShortCode = "C";
            }
            else if (this.Status == EnumsHelper.GetDescription(JSAStatus.RejectedJSA))
            {
                this.JobStatusKPI = KPI.DeepAmber;
                this.JobStatusShortCode = "RJ";
            }
            else if (this.Status == EnumsHelper.GetDescription(JSAStatus.Draft))
            {
                this.JobStatusKPI = KPI.Amber;
                this.JobStatusShortCode = "AP";
            }
            else if (this.Status == EnumsHelper.GetDescription(JSAStatus.Ongoing))
            {
                this.JobStatusKPI = KPI.Amber;
                this.JobStatusShortCode = "OP";
            }
            else if (this.Status == EnumsHelper.GetDescription(JSAStatus.Reopened))
            {
                this.JobStatusKPI = KPI.Amber;
                this.JobStatusShortCode = "RO";
            }
            else if (this.Status == EnumsHelper.GetDescription(JSAStatus.Approved))
            {
                this.JobStatusKPI = KPI.Blue;
                this.JobStatusShortCode = "A";
            }
        }

        private void SetRiskColorKPI()
        {
            // A null factor falls to the default branch. Factor 4 gives DeepAmber, while 7, 0 or
            // null give Blue, the same as 1 and 2.
            switch (this.RiskFactor)
            {
                case 1:
                case 2:
                    this._riskColorKPI = KPI.Blue;
                    break;
                case 3:
                case 4:
                    this._riskColorKPI = KPI.DeepAmber;
                    break;
                case 5:
                case 6:
                    this._riskColorKPI = KPI.Red;
                    break;
                default:
                    this._riskColorKPI = KPI.Blue;
                    break;
            }

            // Raised on every call, even when the colour did not change.
            this.RaisePropertyChanged(() => this.RiskColorKPI);
        }

        private Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            // Statuses passed as the filter; OnHold and RejectedJSA, which SetStatusShortCode
            // handles, are not in it.
            List<JSAStatus> strJSAStatus = new List<JSAStatus>
            {
                JSAStatus.Draft,
                JSAStatus.Approved,
                JSAStatus.Ongoing,
                JSAStatus.PlanningInProgress,
                JSAStatus.Reopened,
                JSAStatus.Closed
            };

            // Fixed keys present in every result: the dashboard flag is always true and the
            // vessel-clicked flag always false.
            parameters.Add("VesselId", this.VesselId);
            parameters.Add("IsVesselClickedKey", false);
            parameters.Add("IsFromVesselDashboard", true);
            parameters.Add("SelectedRiskAssessment", RiskAssessment.All);

            if (!parameters.ContainsKey("JSAStatusList") && strJSAStatus != null && strJSAStatus.Any())
            {
                parameters.Add("JSAStatusList", strJSAStatus);
            }
            else if (strJSAStatus != null && strJSAStatus.Any())
            {
                parameters["JSAStatusList"] = strJSAStatus;
            }

            // JobId, FromDate and ToDate are added only when set, so a reader must check for the
            // key rather than expect a null entry.
            if (!string.IsNullOrWhiteSpace(JobId))
            {
                parameters.Add("JobId", this.JobId);
            }

            if (this.ProposedStartDate.HasValue)
            {
                // Stored as a boxed DateTime, since HasValue is true here.
                parameters.Add("FromDate", this.ProposedStartDate);
            }

            if (this.EstimatedEndDate.HasValue)
            {
                parameters.Add("ToDate", this.EstimatedEndDate);
            }

            return parameters;
        }

        #endregion
    }
}
