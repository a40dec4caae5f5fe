/*
 * Wraps an office management-of-change detail response entity so a view can bind to it. Most
 * properties read straight from Entity and write back to it, marking the wrapper dirty on a real
 * change and raising change notification. A second group (vessel selection, awaiting flag, status
 * KPI, risk colour, status short code) lives only in backing fields and is never written to the
 * entity. OnInitialised derives those display values from MocStatusEnum, IsMOCEscalated and
 * RiskFactor. Setting those entity properties later does not call it again, so the derived values
 * keep showing the entity as it was when it ran. Cleanup clears the vessel selection before the
 * base class cleans up.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// OOC detail response view model class.
    /// </summary>
    public partial class OfficeManagementOfChangeDetailResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeManagementOfChangeDetailResponse>
    {
        #region Declaration
        private EvraTo.DataServices.Shared.Contracts.Common.User _loginUserDetail;

        private System.Collections.Generic.List<string> _availableActionRights;

        private string _abrObjectOfChange;

        /// <summary>
        /// Backs SelectedVessel. It is view state only and is reset to null in Cleanup.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem _selectedVessel;

        private bool _isApprovalToProceed;

        private bool _isCreateRA;

        /// <summary>
        /// Backs IsAwaitingDisplayed, which OnInitialised computes from the status and escalation
        /// flag.
        /// </summary>
        private bool _isAwaitingDisplayed;

        private bool _isApproveRA;

        private bool _isImplementChange;

        private bool _isClose;

        private bool _isMOCAdded;

        /// <summary>
        /// Backs StatusKPI. Only SetStatusKPI assigns it, so it keeps KPI's default until a listed
        /// status is seen.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _statusKPI;

        /// <summary>
        /// Backs RiskColor, which the RiskFactor switch in OnInitialised picks.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _riskColor;

        /// <summary>
        /// Backs StatusShortCode. It stays null until SetStatusShortCode meets a status it lists.
        /// </summary>
        private string _statusShortCode;

        private bool _isSelectTaskTab;

        private bool _isApplyExpiredPermitFilter;

        private bool _isApplyRequisitionRequiredFilter;

        private bool _isMOCTaskTabSelected;
        #endregion

        /// <summary>
        /// Gets or sets the Mod ID.
        /// </summary>
        public string ModId
        {
            get
            {
                // The null-conditional read returns null while no entity is wrapped, so a binding
                // sees an empty value instead of an exception.
                return this.Entity?.ModId;
            }

            set
            {
                // With no entity, the assignment is dropped silently and no notification is
                // raised. The value is not kept anywhere to apply later.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by value, so assigning an equal string marks
                    // nothing dirty.
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;
                        // Called only on a real change, after the entity already holds the new
                        // value, so anything it inspects sees the updated state.
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so every assignment notifies once
                    // an entity exists. The lambda names the property without a string literal.
                    this.RaisePropertyChanged(() => this.ModId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the vessel ID.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the originator.
        /// </summary>
        public string Originator
        {
            get
            {
                return this.Entity?.Originator;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Originator, value))
                    {
                        this.Entity.Originator = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Originator);
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference number.
        /// </summary>
        public int ReferenceNumber
        {
            get
            {
                // The ?? 0 fallback means a missing entity and a real reference number of 0 both
                // read as 0.
                return this.Entity?.ReferenceNumber ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed for object.Equals, which still compares them by value.
                    // Setting 5 over 5 marks nothing dirty but still notifies.
                    if (!object.Equals(this.Entity.ReferenceNumber, value))
                    {
                        this.Entity.ReferenceNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        public string Status
        {
            get
            {
                return this.Entity?.Status;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets the object of change.
        /// </summary>
        public string ObjectOfChange
        {
            get
            {
                return this.Entity?.ObjectOfChange;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ObjectOfChange, value))
                    {
                        // The entity is updated and the dirty flag raised before the partial hook
                        // runs, so the hook sees the new ObjectOfChange.
                        this.Entity.ObjectOfChange = value;
                        this.AddConditionalIsDirty();
                        // Runs only on an actual change, not on a repeat of the same text. If no
                        // other part of this partial class implements the hook, the call does
                        // nothing.
                        this.OnObjectOfChangeChanged();
                    }

                    this.RaisePropertyChanged(() => this.ObjectOfChange);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Request date.
        /// </summary>
        public System.DateTime RequestDate
        {
            get
            {
                // Without an entity this returns default(DateTime), which is DateTime.MinValue,
                // because the property type is not nullable.
                return this.Entity?.RequestDate ?? default(System.DateTime);
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestDate, value))
                    {
                        this.Entity.RequestDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RequestDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the proposedStartDate.
        /// </summary>
        public System.DateTime? ProposedStartDate
        {
            get
            {
                // This one is nullable, so "no entity" and "no proposed date" both read as null
                // and cannot be told apart here.
                return this.Entity?.ProposedStartDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Boxed nullable dates compare by value. null against null counts as equal,
                    // and DateTime equality uses ticks only, so a value differing only in Kind
                    // counts as unchanged.
                    if (!object.Equals(this.Entity.ProposedStartDate, value))
                    {
                        this.Entity.ProposedStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ProposedStartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the estimated start date.
        /// </summary>
        public System.DateTime? EstimatedStartDate
        {
            get
            {
                return this.Entity?.EstimatedStartDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EstimatedStartDate, value))
                    {
                        this.Entity.EstimatedStartDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.EstimatedStartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the MOC status Enum.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus MocStatusEnum
        {
            get
            {
                // Falls back to the enum's zero value when no entity is wrapped. That value is
                // what the status mappings below then test.
                return this.Entity?.MocStatusEnum ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Enum values are boxed and compared by value, so re-selecting the current
                    // status marks nothing dirty.
                    if (!object.Equals(this.Entity.MocStatusEnum, value))
                    {
                        this.Entity.MocStatusEnum = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MocStatusEnum);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Reason.
        /// </summary>
        public string Reason
        {
            get
            {
                return this.Entity?.Reason;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Reason, value))
                    {
                        this.Entity.Reason = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Reason);
                }
            }
        }

        /// <summary>
        /// Gets or sets the closed remark.
        /// </summary>
        public string ClosedRemark
        {
            get
            {
                return this.Entity?.ClosedRemark;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClosedRemark, value))
                    {
                        this.Entity.ClosedRemark = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ClosedRemark);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public string Type
        {
            get
            {
                return this.Entity?.Type;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }

        /// <summary>
        /// Gets or sets the risk factor.
        /// </summary>
        public int RiskFactor
        {
            get
            {
                // Reads 0 without an entity. In OnInitialised, 0 falls through to the default
                // branch and gives a Successful risk colour.
                return this.Entity?.RiskFactor ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RiskFactor, value))
                    {
                        this.Entity.RiskFactor = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RiskFactor);
                }
            }
        }

        /// <summary>
        /// Gets or sets the risk factor description
        /// </summary>
        public string RiskFactorDescription
        {
            get
            {
                return this.Entity?.RiskFactorDescription;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RiskFactorDescription, value))
                    {
                        this.Entity.RiskFactorDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RiskFactorDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of change.
        /// </summary>
        public string NameOfChange
        {
            get
            {
                return this.Entity?.NameOfChange;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NameOfChange, value))
                    {
                        this.Entity.NameOfChange = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NameOfChange);
                }
            }
        }

        /// <summary>
        /// Gets or sets the status id.
        /// </summary>
        public string StatusId
        {
            get
            {
                return this.Entity?.StatusId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.StatusId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the booelan flag to indicate whether MOC escalated or not.
        /// </summary>
        public bool IsMOCEscalated
        {
            get
            {
                // Reads false without an entity. That lets IsAwaitingDisplayed be true whenever
                // the status test alone passes.
                return this.Entity?.IsMOCEscalated ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMOCEscalated, value))
                    {
                        this.Entity.IsMOCEscalated = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsMOCEscalated);
                }
            }
        }

        /// <summary>
        /// Gets or sets the booelan flag to indicate whether MOC Reopened or not.
        /// </summary>
        public bool IsMOCReopen
        {
            get
            {
                return this.Entity?.IsMOCReopen ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMOCReopen, value))
                    {
                        this.Entity.IsMOCReopen = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsMOCReopen);
                }
            }
        }

        /// <summary>
        /// Gets or sets the reopen comment.
        /// </summary>
        public string ReopenComment
        {
            get
            {
                return this.Entity?.ReopenComment;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReopenComment, value))
                    {
                        this.Entity.ReopenComment = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReopenComment);
                }
            }
        }

        /// <summary>
        /// Below method will execute after view model initialisation.
        /// </summary>
        private void OnInitialised()
        {
            /* Is Awaiting */
            this.IsAwaitingDisplayed = this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.A && !this.IsMOCEscalated;

            // The awaiting flag above is true only for MOCStatus.A with no escalation: A and
            // escalated gives false, and any other status gives false. The KPI and short code are
            // then set from the same status, each by its own lookup.
            this.SetStatusKPI();
            this.SetStatusShortCode();

            // Maps RiskFactor in pairs to a colour. For example, 4 lands on the 3/4 case and gives
            // KPI.Zero.
            switch (this.RiskFactor)
            {
                // 1 and 2 give Successful, the same colour as the default branch.
                case 1:
                case 2:
                    this.RiskColor = EvraTo.Framework.Common.Model.KPI.Successful;
                    break;
                // 3 and 4 map to KPI.Zero.
                case 3:
                case 4:
                    this.RiskColor = EvraTo.Framework.Common.Model.KPI.Zero;
                    break;
                // 5 and 6 are the only factors that give Escalation.
                case 5:
                case 6:
                    this.RiskColor = EvraTo.Framework.Common.Model.KPI.Escalation;
                    break;
                // 0, negatives and anything above 6 all fall here and read as Successful, so an
                // out-of-range factor looks like a low one.
                default:
                    this.RiskColor = EvraTo.Framework.Common.Model.KPI.Successful;
                    break;
            }
        }

        /// <summary>
        /// Set the short code for MOC status.
        /// </summary>
        private void SetStatusShortCode()
        {
            // The chain stops at the first match. A status not listed (any beyond these thirteen)
            // leaves StatusShortCode as it was, which is null on a fresh instance.
            if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.RI)
            {
                // MOCStatus.RI yields "RC", so the short code is not always the enum name.
                this.StatusShortCode = "RC";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.RO)
            {
                this.StatusShortCode = "RO";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.CM)
            {
                this.StatusShortCode = "CA";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.A)
            {
                this.StatusShortCode = "OP";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.RMA)
            {
                this.StatusShortCode = "RM";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.IM)
            {
                // IM and IMA both produce "IM", so the short code alone cannot separate these two
                // statuses.
                this.StatusShortCode = "IM";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.IMA)
            {
                this.StatusShortCode = "IM";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.C)
            {
                this.StatusShortCode = "CL";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.R)
            {
                this.StatusShortCode = "RJ";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.RMRR)
            {
                // RMRR yields "ZZ". This is the same status that SetStatusKPI maps to Escalation.
                this.StatusShortCode = "ZZ";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.RM)
            {
                // RM yields "AP", while RMA above yields "RM". Keep the two apart when editing.
                this.StatusShortCode = "AP";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.FAP)
            {
                // FAP, FCA and E get short codes here but have no branch in SetStatusKPI, so their
                // KPI is left unchanged.
                this.StatusShortCode = "FAP";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.FCA)
            {
                this.StatusShortCode = "FCA";
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.E)
            {
                this.StatusShortCode = "ES";
            }
        }

        /// <summary>
        /// Set KPI for MOC Status.
        /// </summary>
        private void SetStatusKPI()
        {
            // RI, RO, A, RMA, IM and IMA all map to Pending. CM and C map to Successful, R maps to
            // Zero and RMRR maps to Escalation. Any other status leaves StatusKPI untouched.
            if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.RI)
            {
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Pending;
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.RO)
            {
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Pending;
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.R)
            {
                // R (which shows "RJ" as its short code) is the only status mapped to KPI.Zero
                // here.
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Zero;
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.CM)
            {
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Successful;
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.A)
            {
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Pending;
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.RMA)
            {
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Pending;
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.IM)
            {
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Pending;
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.IMA)
            {
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Pending;
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.C)
            {
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Successful;
            }
            else if (this.MocStatusEnum == EvraTo.DataServices.Shared.Enumerations.Vessel.MOCStatus.RMRR)
            {
                // RMRR is the only status that reaches Escalation in this method.
                this.StatusKPI = EvraTo.Framework.Common.Model.KPI.Escalation;
            }
        }

        /// <summary>
        /// Releases the vessel selection before the base class runs its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The check avoids raising a change notification when nothing is selected.
            if (SelectedVessel != null)
            {
                // Goes through the property setter, so listeners are told the selection is gone.
                SelectedVessel = null;
            }

            // Called last, so the clearing notification above goes out before the base class tears
            // anything down.
            base.Cleanup();
        }
        /// <summary>
        /// Partial hook that the ObjectOfChange setter calls after a real change. Another part of
        /// this partial class may supply the body.
        /// </summary>
        partial void OnObjectOfChangeChanged();

        /// <summary>
        /// Held only in the view model, not the entity, so changing it never marks the wrapper
        /// dirty.
        /// </summary>
        public EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Unlike the entity-backed properties, there is no equality check, so assigning
                // the same vessel still notifies.
                _selectedVessel = value;
                RaisePropertyChanged(() => SelectedVessel);
            }
        }

        /// <summary>
        /// Only OnInitialised computes this value. Assigning it directly overrides the status-based
        /// result until OnInitialised runs again.
        /// </summary>
        public bool IsAwaitingDisplayed
        {
            get { return _isAwaitingDisplayed; }
            set
            {
                _isAwaitingDisplayed = value;
                RaisePropertyChanged(() => IsAwaitingDisplayed);
            }
        }

        /// <summary>
        /// Set by SetStatusKPI. Like the other view-only properties, it notifies on every
        /// assignment, even an unchanged one.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI StatusKPI
        {
            get { return _statusKPI; }
            set
            {
                _statusKPI = value;
                RaisePropertyChanged(() => StatusKPI);
            }
        }

        /// <summary>
        /// Set by the RiskFactor switch in OnInitialised and not updated when RiskFactor changes
        /// later.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }

        /// <summary>
        /// Set by SetStatusShortCode. It remains null if the status was never one of the listed
        /// values.
        /// </summary>
        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }
    }
}
