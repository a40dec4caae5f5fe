/*
 * Presents a rounds report work order entity to the UI as a bindable wrapper. Property setters
 * write through to the wrapped Entity, mark it dirty only when the value actually changes, and
 * raise change notification whenever an entity is present. Initialisation clears the work done
 * date, stamps the HSE acknowledgement date when it is absent, and works out whether a report
 * e-form is mapped to the job. It then creates the attachment collection and the work done date
 * validation rule. Hazard methods walk the work activity list and use active or deactivated
 * hazards depending on IsActivated. Cleanup releases the attachments, the rank list and the work
 * done callback before calling the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;

    using GalaSoft.MvvmLight;

    using Newtonsoft.Json.Linq;

    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.Module.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
    using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.MapRA;
    using EvraTo.Framework.Common.ViewModel;

    using Task = System.Threading.Tasks.Task;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    /// <summary>
    /// Class RoundsReportWorkOrderViewModel.
    /// Wraps the <see cref="EvraTo.Contracts.Custom.PlannedMaintenance.RoundsReportWorkOrder" />
    /// </summary>
    /// <seealso cref="EvraTo.Contracts.Custom.PlannedMaintenance.RoundsReportWorkOrder" />
    public partial class RoundsReportWorkOrderViewModel : BaseEntityWrapper<RoundsReportWorkOrder>
    {
        /// <summary>
        /// Initialises this instance.
        /// </summary>
        private void OnInitialised()
        {
            // Goes through the setter, so an existing date is cleared with dirty tracking and
            // OnWorkDoneDateChanged; with no entity the setter does nothing. Together with the
            // validation created below, the form starts invalid until a date is entered or
            // SetDefaultWorkDoneDate runs.
            this.WorkDoneDate = null;

            if (!this.HseAndSafetyPrecautionsAcknowledgeDate.HasValue)
            {
                // Writes to the entity directly rather than through the property setter, so
                // defaulting the acknowledgement date to now does not mark the wrapper dirty; the
                // notification is raised by hand instead.
                this.Entity.HseAndSafetyPrecautionsAcknowledgeDate = DateTime.Now;
                RaisePropertyChanged(() => this.HseAndSafetyPrecautionsAcknowledgeDate);
            }

            // True only when an e-form is required and a non-blank parent e-form id exists;
            // required with a blank or whitespace id gives false. The backing field is set
            // directly, so the notification is raised explicitly.
            this._reportEformMappedToJob = this.ReportEformRequired && !string.IsNullOrWhiteSpace(this.ParentReportEformEtpId);
            RaisePropertyChanged(() => this.ReportEformMappedToJob);

            this.InitialiseAttachments();
            this.CreateValidation();
        }

        /// <summary>
        /// Raises the on work done date changed.
        /// </summary>
        private void RaiseOnWorkDoneDateChanged()
        {
            // The callback is a public field and may be null, for example after Cleanup, so it is
            // checked before it is invoked.
            if (this.OnWorkDoneChanged != null)
            {
                OnWorkDoneChanged();
            }
        }

        /// <summary>
        /// The OnWorkDoneChanged
        /// </summary>
        public Action OnWorkDoneChanged;

        /// <summary>
        /// Gets or sets the work done date.
        /// </summary>
        /// <value>The work done date.</value>
        public DateTime? WorkDoneDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.WorkDoneDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares the nullable dates by value, so assigning the same
                    // date or null again skips the dirty flag and the change hook but still raises
                    // notification.
                    if (!object.Equals(this.Entity.WorkDoneDate, value))
                    {
                        this.Entity.WorkDoneDate = value;
                        this.AddConditionalIsDirty();

                        this.OnWorkDoneDateChanged();
                    }

                    RaisePropertyChanged(() => this.WorkDoneDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the due date.
        /// </summary>
        /// <value>The due date.</value>
        public DateTime? DueDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DueDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DueDate, value))
                    {
                        this.Entity.DueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the HSE and safety precautions acknowledge date.
        /// </summary>
        /// <value>The HSE and safety precautions acknowledge date.</value>
        public DateTime? HseAndSafetyPrecautionsAcknowledgeDate
        {
            get
            {
                return this.Entity == null ? null : this.Entity.HseAndSafetyPrecautionsAcknowledgeDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HseAndSafetyPrecautionsAcknowledgeDate, value))
                    {
                        this.Entity.HseAndSafetyPrecautionsAcknowledgeDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.HseAndSafetyPrecautionsAcknowledgeDate);
                }
            }
        }

        /// <summary>
        /// Sets the default work done date.
        /// </summary>
        public void SetDefaultWorkDoneDate()
        {
            if (this.Entity != null)
            {
                // Bypasses the setter, so stamping the current time neither marks the wrapper
                // dirty nor triggers OnWorkDoneDateChanged; it only refreshes the binding and
                // satisfies the validation rule.
                this.Entity.WorkDoneDate = DateTime.Now;
                RaisePropertyChanged(() => this.WorkDoneDate);
            }
        }

        /// <summary>
        /// Creates the validation.
        /// </summary>
        private void CreateValidation()
        {
            // The rule returns an empty string when the date has a value, and the blank-date
            // message otherwise.
            this.AddPropertyValidation(
             () => this.WorkDoneDate,
             () => !this.WorkDoneDate.HasValue ? $"Work done date cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Initialises the attachments.
        /// </summary>
        private void InitialiseAttachments()
        {
            // The collection is only built once; later calls leave an existing collection and its
            // loaded documents as they are.
            if (this.Attachments == null)
            {
                var parameters = new AttachmentParameters()
                {
                    VesselId = this.VesselId,
                    DocumentSubModule = SubModule.HSSEIncident,
                    Category = DocumentCategory.ReportEformAttachment,
                    EtxId = "GLAS00000086"
                };

                this.Attachments = new DocumentDetailCollectionViewModel(NavigationContext, parameters);
                // Loads the attachment documents straight away, using the vessel, sub-module,
                // category and id given in the parameters.
                this.Attachments.Refresh();
            }
        }

        private EvraTo.Framework.Common.Module.ViewModel.Attachments.DocumentDetailCollectionViewModel _attachments;

        /// <summary>
        /// Sets the hazard count.
        /// </summary>
        public void SetHazardCount()
        {
            // With a null list HazardCount keeps its previous value; otherwise it is reset and
            // summed afresh. Example: activated, with activities holding 2 and 3 active hazards,
            // gives 5, and a null hazard set counts as 0.
            if (this.WorkActivityList != null)
            {
                this.HazardCount = 0;
                foreach (var workActivity in this.WorkActivityList)
                {
                    if (this.IsActivated)
                    {
                        this.HazardCount = this.HazardCount + (workActivity.ActiveHazards != null ? workActivity.ActiveHazards.Count() : 0);
                    }
                    else
                    {
                        this.HazardCount = this.HazardCount + (workActivity.DeActiveHazards != null ? workActivity.DeActiveHazards.Count() : 0);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the hazards visibility.
        /// </summary>
        private void SetHazardsVisibility()
        {
            if (this.WorkActivityList != null && this.WorkActivityList.Any())
            {
                foreach (var workActivity in this.WorkActivityList)
                {
                    // An activity shows risk only when the hazard set that matches the activation
                    // state is non-empty, so an activated order with only deactivated hazards
                    // hides it.
                    if (workActivity.ActiveHazards != null && workActivity.ActiveHazards.Any() && this.IsActivated)
                    { 
                        workActivity.IsRiskVisible = true;
                    }
                    else if (workActivity.DeActiveHazards != null && workActivity.DeActiveHazards.Any() && !this.IsActivated)
                    { 
                        workActivity.IsRiskVisible = true;
                    }
                    else
                    {
                        workActivity.IsRiskVisible = false;
                    }
                }
            }
        }

        private SpecialisedObservableCollection<RoundsScheduleTaskViewModel> _selectedWorkOrdersToReport;
        private SpecialisedObservableCollection<ParameterGenericColumn> _columnList;

        /// <summary>
        /// The _selected safety precautions
        /// </summary>
        private SpecialisedObservableCollection<SafetyPrecautionWrapper> _selectedSafetyPrecautions;

        /// <summary>
        /// The _is other safety precaution selected
        /// </summary>
        private bool _isOtherSafetyPrecautionSelected;

        /// <summary>
        /// The _other safety precaution
        /// </summary>
        private string _otherSafetyPrecaution;

        /// <summary>
        /// The _is show details
        /// </summary>
        private bool _isShowDetails;

        /// <summary>
        /// The is expanded
        /// </summary>
        private bool isExpanded;

        /// <summary>
        /// The details view
        /// </summary>
        private HazardSideDetailViewModel _detailsView;
        private bool _isActivated;
        private SpecialisedObservableCollection<HazardDetailViewModel> _workActivityList;
        private HazardDetailViewModel _selectedWorkActivity;
        private int _hazardCount;
        private KPI _riskColor;
        private string _riskDescription;
        private float? _totalManHours;
        private List<WorkOrderRank> _workOrderRanks;
        private string _latestReportEFormId;
        private bool _reportEformMappedToJob;
        private bool _reportEformHistoryAvailable;

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (this._attachments != null)
            {
                this._attachments.Cleanup();
                this._attachments = null;
            }

            if (this._workOrderRanks != null)
            {
                this._workOrderRanks.Clear();
                this._workOrderRanks = null;
            }


            // Detaching the callback drops the reference to whoever subscribed, so a cleaned-up
            // wrapper no longer calls back into them.
            this.OnWorkDoneChanged = null;

            // Base cleanup runs last, after this class's own resources are released.
            base.Cleanup();
        }
    }
}
