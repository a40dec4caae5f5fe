/*
 * Presents one port or country-wide alert raised against a port call as a bindable view model over
 * a PortCallwithPortAlert entity. It mixes entity-backed properties with view-only state such as
 * attachments, a numbered checklist and a summary/checklist toggle. Entity-backed properties read
 * through to the entity and, when a value changes, write it back and call AddConditionalIsDirty;
 * the rest live in private fields and only raise change notifications. Construction runs
 * OnInitialised, which builds the attachment collection, sets the priority tooltip, copies the
 * mapped ranks and questions off the entity and turns the questions into numbered child view
 * models. Commands switch panes and open a logs dialog, and Cleanup tears down the child
 * collections before the base wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortCallwithPortAlertViewModel : BaseEntityWrapper<PortCallwithPortAlert>
    {
        /// <summary>
        /// Backs CanViewLogs, which ViewLogsCommand is built with as its can-execute argument.
        /// </summary>
        private bool _canViewLogs;
        /// <summary>
        /// Hold the lists copied from the entity in OnInitialised; assignment shares the entity's
        /// list instances rather than copying their contents.
        /// </summary>
        private List<AlertAcknowledgementRankResponse> _mappedRank;
        private List<QuestionDetailsResponse> _mappedQuestionList;
        /// <summary>
        /// A public delegate field, so any holder can replace it; RaiseOnAcknowledgeChanged calls
        /// it only when set, and Cleanup clears it to drop the reference to the subscriber.
        /// </summary>
        public Action OnAcknowledgeChanged;
        public string PortId
        {
            // With no entity this yields null, which IsCountryAlert then treats as a country-wide
            // alert.
            get { return this.Entity == null ? default(string) : this.Entity.PortId; }
            set
            {
                if (this.Entity != null)
                {
                    // Same pattern as every entity-backed property: write and mark dirty only on a
                    // real change, notify regardless. The notification names PortId alone, while
                    // IsCountryAlert and AlertTypeText are recomputed each time they are read.
                    if (!object.Equals(this.Entity.PortId, value))
                    {
                        this.Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string PortName
        {
            get { return this.Entity == null ? default(string) : this.Entity.PortName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        public string ActivityId
        {
            get { return this.Entity == null ? default(string) : this.Entity.ActivityId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActivityId, value))
                    {
                        this.Entity.ActivityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityId);
                }
            }
        }

        public string AcitvityName
        {
            get { return this.Entity == null ? default(string) : this.Entity.AcitvityName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AcitvityName, value))
                    {
                        this.Entity.AcitvityName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AcitvityName);
                }
            }
        }

        public string CountryId
        {
            get { return this.Entity == null ? default(string) : this.Entity.CountryId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CountryId, value))
                    {
                        this.Entity.CountryId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CountryId);
                }
            }
        }

        public DateTime ActivityDate
        {
            // DateTime is a value type, so with no entity this reads as DateTime.MinValue, which
            // ViewLogs would pass on as StartDate.
            get { return this.Entity == null ? default(DateTime) : this.Entity.ActivityDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActivityDate, value))
                    {
                        this.Entity.ActivityDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActivityDate);
                }
            }
        }

        public string AlertId
        {
            get { return this.Entity == null ? default(string) : this.Entity.AlertId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AlertId, value))
                    {
                        this.Entity.AlertId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AlertId);
                }
            }
        }

        public string AlertTitle
        {
            get { return this.Entity == null ? default(string) : this.Entity.AlertTitle; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AlertTitle, value))
                    {
                        this.Entity.AlertTitle = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AlertTitle);
                }
            }
        }

        public string AlertDescription
        {
            get { return this.Entity == null ? default(string) : this.Entity.AlertDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AlertDescription, value))
                    {
                        this.Entity.AlertDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AlertDescription);
                }
            }
        }

        public bool IsAlertAcknowledged
        {
            get { return this.Entity == null ? default(bool) : this.Entity.IsAlertAcknowledged; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAlertAcknowledged, value))
                    {
                        this.Entity.IsAlertAcknowledged = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsAlertAcknowledged);
                }
            }
        }

        public string AcknowledgedBy
        {
            get { return this.Entity == null ? default(string) : this.Entity.AcknowledgedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AcknowledgedBy, value))
                    {
                        this.Entity.AcknowledgedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AcknowledgedBy);
                }
            }
        }

        public string AcknowledgedByRole
        {
            get { return this.Entity == null ? default(string) : this.Entity.AcknowledgedByRole; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AcknowledgedByRole, value))
                    {
                        this.Entity.AcknowledgedByRole = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AcknowledgedByRole);
                }
            }
        }

        public DateTime? AcknowledgedDate
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.AcknowledgedDate; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals over nullable dates treats two nulls as equal and null against
                    // a set date as different, so clearing a date marks dirty once and clearing it
                    // again only notifies.
                    if (!object.Equals(this.Entity.AcknowledgedDate, value))
                    {
                        this.Entity.AcknowledgedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AcknowledgedDate);
                }
            }
        }

        private bool _isChecklistVisible;

        private DocumentDetailCollectionViewModel _attachments;

        private bool _hasAcknowledge;

        private string _vesselId;

        /// <summary>
        /// True when PortId is null, empty or whitespace: an alert whose PortId is "  " counts as
        /// country-wide, one with any non-blank id as a port alert.
        /// </summary>
        public bool IsCountryAlert => string.IsNullOrWhiteSpace(PortId);


        private SpecialisedObservableCollection<QuestionDetailsResponseViewModel> _questionsList;

        /// <summary>
        /// Read by SetAlertPriorityTooltip only during OnInitialised, so changing PriorityId later
        /// leaves PortAlertStatusTooltip as it was.
        /// </summary>
        public string PriorityId
        {
            get { return this.Entity == null ? default(string) : this.Entity.PriorityId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PriorityId, value))
                    {
                        this.Entity.PriorityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PriorityId);
                }
            }
        }

        public string Priority
        {
            get { return this.Entity == null ? default(string) : this.Entity.Priority; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Priority, value))
                    {
                        this.Entity.Priority = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Priority);
                }
            }
        }

        /// <summary>
        /// Maps the alert priority to a grid KPI: Critical and Urgent give HighPriorityAlert,
        /// Important and Low give MedPriorityAlert, and a blank PriorityId or any other priority
        /// falls to DefaultGrid.
        /// </summary>
        private KPI GetKPIForPriority()
        {
            // A blank id becomes a null nullable enum, so the switch reaches its default case
            // without handing an empty string to EnumsHelper.
            var priorityKey = string.IsNullOrWhiteSpace(PriorityId) ? default(AlertPriority?) : EnumsHelper.GetEnumById<AlertPriority>(PriorityId);

            switch (priorityKey)
            {
                case AlertPriority.Critical:
                case AlertPriority.Urgent:
                    return KPI.HighPriorityAlert;
                case AlertPriority.Important:
                case AlertPriority.Low:
                    return KPI.MedPriorityAlert;
                default:
                    return KPI.DefaultGrid;
            }
        }


        #region Navigation Elements
        /// <summary>
        /// The summary pane starts visible and the checklist hidden; only ShowSummary and
        /// ShowChecklist change these two flags.
        /// </summary>
        private bool _isSummaryVisible = true;

        #region Constructor
        /// <summary>
        /// Wraps an existing entity; OnInitialised runs after the base constructor has received the
        /// entity and navigation context.
        /// </summary>
        public PortCallwithPortAlertViewModel(PortCallwithPortAlert entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a freshly created PortCallwithPortAlert, so OnInitialised sees whatever
        /// AlertId, PriorityId and mapped lists a new entity holds.
        /// </summary>
        public PortCallwithPortAlertViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PortCallwithPortAlert(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Attachments are built from AlertId and VesselId as they stand now; VesselId is a
        /// view-only field set through its setter, so the attachment parameters carry whatever it
        /// holds at this point. Without an entity the mapped lists stay null and no checklist is
        /// built.
        /// </summary>
        private void OnInitialised()
        {
            InitialseAttachments();
            SetAlertPriorityTooltip();
            if (Entity != null)
            {
                MappedQuestionList = Entity.MappedQuestionList;
                MappedRank = Entity.MappedRank;
                InitialiseMappedQuestions();
            }
        }

        #endregion

        private string _portAlertStatusTooltip;

        /// <summary>
        /// Internal, so bindable only within this assembly; it stays null when PriorityId is blank
        /// or matches none of the four priorities.
        /// </summary>
        internal string PortAlertStatusTooltip
        {
            get { return _portAlertStatusTooltip; }
            set
            {
                Set(() => PortAlertStatusTooltip, ref _portAlertStatusTooltip, value);
            }
        }

        #endregion

        /// <summary>
        /// Derived from IsCountryAlert on every read, with no backing field.
        /// </summary>
        public string AlertTypeText => IsCountryAlert ? "Country Wide Alert" : "Port Alert";

        private int _checklistCount;
        /// <summary>
        /// Count of checklist rows: 0 while the question list is null, otherwise the number of
        /// child view models, e.g. 3 after three mapped questions. InitialiseMappedQuestions raises
        /// its notification.
        /// </summary>
        public int ChecklistCount
        {
            get { return _checklistCount = _questionsList == null ? default(int) : QuestionsList.Count(); }
        }

        public bool IsSummaryVisible => _isSummaryVisible;

        public bool IsChecklistVisible => _isChecklistVisible;

        /// <summary>
        /// ShowSummary and ShowChecklist set the two flags as a pair so exactly one pane is
        /// visible. Both notifications are needed because the visibility properties are getter-only
        /// over these fields.
        /// </summary>
        private void ShowSummary()
        {
            _isSummaryVisible = true;
            _isChecklistVisible = false;
            RaisePropertyChanged(() => IsSummaryVisible);
            RaisePropertyChanged(() => IsChecklistVisible);
        }

        private void ShowChecklist()
        {
            _isSummaryVisible = false;
            _isChecklistVisible = true;
            RaisePropertyChanged(() => IsSummaryVisible);
            RaisePropertyChanged(() => IsChecklistVisible);
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _showSummaryCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ShowSummaryCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance.
                return _showSummaryCommand ?? (_showSummaryCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowSummary));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _showChecklistCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ShowChecklistCommand
        {
            get
            {
                return _showChecklistCommand ?? (_showChecklistCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ShowChecklist));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _viewLogsCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand ViewLogsCommand
        {
            get
            {
                // Cached like the other commands, with ViewLogs as the action and CanViewLogs as
                // the can-execute argument.
                return _viewLogsCommand ?? (_viewLogsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewLogs,CanViewLogs));
            }
        }

        #region Helper Method

        /// <summary>
        /// Builds QuestionsList at most once: if it already exists, the method returns before
        /// notifying. Each mapped question is wrapped in its own view model and numbered from 1 in
        /// list order, so three questions get SequenceNo 1, 2 and 3.
        /// </summary>
        private void InitialiseMappedQuestions()
        {
            if (QuestionsList != null) return;

            // A null or empty mapped list leaves QuestionsList null, so ChecklistCount stays 0.
            if (Entity != null && Entity.MappedQuestionList != null && Entity.MappedQuestionList.Any())
            {
                int count = 0;
                QuestionsList = new SpecialisedObservableCollection<QuestionDetailsResponseViewModel>(NavigationContext, Entity.MappedQuestionList.Select(x =>
                {
                    var model = new QuestionDetailsResponseViewModel(x, NavigationContext);
                    // count is captured by the lambda and incremented as the collection
                    // constructor enumerates the projection.
                    model.SequenceNo = ++count;
                    return model;
                }));
            }
            // Notified even when no list was built, so a view showing the count refreshes to 0.
            this.RaisePropertyChanged(() => this.ChecklistCount);
        }

        /// <summary>
        /// Compares PriorityId with the key of each AlertPriority value from
        /// EnumsHelper.GetKeyValue. A blank or unmatched id leaves the tooltip unchanged.
        /// </summary>
        private void SetAlertPriorityTooltip()
        {
            if (!string.IsNullOrWhiteSpace(PriorityId))
            {
                if (PriorityId == EnumsHelper.GetKeyValue(AlertPriority.Low))
                {
                    PortAlertStatusTooltip = "Low-Routine";
                }
                else if (PriorityId == EnumsHelper.GetKeyValue(AlertPriority.Important))
                {
                    PortAlertStatusTooltip = "Medium-Important";
                }
                else if (PriorityId == EnumsHelper.GetKeyValue(AlertPriority.Urgent))
                {
                    PortAlertStatusTooltip = "High-Urgent";
                }
                else if (PriorityId == EnumsHelper.GetKeyValue(AlertPriority.Critical))
                {
                    PortAlertStatusTooltip = "Critical-Immediate Action";
                }
            }
        }

        private void RaiseOnAcknowledgeChanged()
        {
            // Firing with no subscriber attached is a no-op rather than a null call.
            if(OnAcknowledgeChanged != null)
            {
                OnAcknowledgeChanged();
            }
        }

        /// <summary>
        /// Creates the attachment collection only on the first call, scoped to this alert's AlertId
        /// and VesselId under the port alert sub-module and NSO category. Every call, first or not,
        /// then refreshes it.
        /// </summary>
        private void InitialseAttachments()
        {
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(this.NavigationContext,
                    new AttachmentParameters()
                    {
                        SourceId = this.AlertId, VesselId = this.VesselId, DocumentSubModule = SubModule.PortAlert
                        , Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.NSO, EtxId = "METX00000003"
                    });
            }
            Attachments.Refresh();
        }

        /// <summary>
        /// Opens the port alert logs dialog with identifiers keyed by name: the base wrapper's ID
        /// goes in as ParentId, ActivityDate as StartDate and ActivityId as PosId.
        /// </summary>
        private void ViewLogs()
        {
            var parameters = new Dictionary<string, object>()
            {
                {"VesselId", VesselId},
                {"ParentId", this.ID},
                {"PortAlertId" , this.AlertId},
                { "StartDate",  ActivityDate},
                { "PosId",  ActivityId},
                { "PortId",  PortId}
            };

            VMService.ModuleNavigationService.Common.NavigateToPortAlertLogsDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// Releases owned children before the base cleanup: the attachment and question collections
        /// are cleaned and dropped, and the acknowledgement callback is cleared. A second call
        /// finds both fields null and goes straight to the base.
        /// </summary>
        public override void Cleanup()
        {
            if (this._attachments != null)
            {
                this._attachments.Cleanup();
                this._attachments = null;
            }

            if (_questionsList != null)
            {
                _questionsList.Cleanup();
                _questionsList = null;
            }

            OnAcknowledgeChanged = null;
            
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// MappedRank and MappedQuestionList only store and notify. Assigning a new question list
        /// does not rebuild QuestionsList, which InitialiseMappedQuestions builds once from the
        /// entity.
        /// </summary>
        public List<AlertAcknowledgementRankResponse> MappedRank
        {
            get { return _mappedRank; }
            set
            {
                _mappedRank = value;
                RaisePropertyChanged(() => MappedRank);
            }
        }

        public List<QuestionDetailsResponse> MappedQuestionList
        {
            get { return _mappedQuestionList; }
            set
            {
                _mappedQuestionList = value;
                RaisePropertyChanged(() => MappedQuestionList);
            }
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }

        /// <summary>
        /// Not stored on the entity, so changing it neither marks the wrapper dirty nor updates
        /// attachment parameters already built.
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

        public SpecialisedObservableCollection<QuestionDetailsResponseViewModel> QuestionsList
        {
            get { return _questionsList; }
            set
            {
                _questionsList = value;
                RaisePropertyChanged(() => QuestionsList);
            }
        }

        public bool CanViewLogs
        {
            get { return _canViewLogs; }
            set
            {
                _canViewLogs = value;
                RaisePropertyChanged(() => CanViewLogs);
            }
        }
        /// <summary>
        /// Passes true for isStartMarkingDirty to the two-argument-plus-flag constructor, which in
        /// turn runs OnInitialised.
        /// </summary>
        public PortCallwithPortAlertViewModel(PortCallwithPortAlert entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// A view-only flag, separate from the entity's IsAlertAcknowledged; setting it never marks
        /// the wrapper dirty.
        /// </summary>
        public bool HasAcknowledge
        {
            get { return _hasAcknowledge; }
            set
            {
                _hasAcknowledge = value;
                RaisePropertyChanged(() => HasAcknowledge);
            }
        }
    }
}
