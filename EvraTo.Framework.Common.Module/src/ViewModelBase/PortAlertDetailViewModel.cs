/*
 * Wraps a PortAlertDetail entity as a bindable view model for one port or country-wide alert. Each
 * entity-backed property passes reads and writes through to Entity, calls AddConditionalIsDirty
 * only when the value really changes, and raises PropertyChanged. Every constructor ends in
 * OnInitialised, which registers validations, builds and refreshes the attachment collection,
 * stamps a new row Guid, wraps mapped checklist questions and sets the priority tooltip.
 * Attachment collection events are forwarded to the ExternalChanges callback. Cleanup detaches
 * those handlers and releases the attachments, the questions and the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using Unity;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.AlertMaintainer;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.AlertMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Maintainer;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortAlertDetailViewModel : BaseEntityWrapper<PortAlertDetail>
    {
        /// <summary>
        /// Backs CanViewLogs, a plain flag that callers set and that is not stored on the entity.
        /// </summary>
        private bool _canViewLogs;
        #region Variables

        /// <summary>
        /// Callback invoked by RaiseExternalChanges whenever the attachment collection or its
        /// property values change; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        public Action OnHasAcknowledgeChanged;

        /// <summary>
        /// Backs StartDate, which is held only in this view model and is passed to the logs dialog
        /// by ViewLogs.
        /// </summary>
        DateTime? _startDate;

        string _vesselid;
        DocumentDetailCollectionViewModel _attachments;
        bool _hasAcknowledge;

        String _portAlertStatusTooltip;

        /// <summary>
        /// Stays null until InitialiseMappedQuestions finds at least one mapped question on the
        /// entity.
        /// </summary>
        SpecialisedObservableCollection<QuestionDetailsResponseViewModel> _questionsList;

        int _checklistCount = 0;
        bool _isChecklistMandatory = false;

        #endregion

        #region Properties

        /// <summary>
        /// Sets the pattern for the entity-backed properties below: reads give null or the type's
        /// default when Entity is null, and writes are then ignored with no notification. The
        /// entity changes and is marked dirty only when the new value differs by Equals, but
        /// PropertyChanged is raised on every write while an entity exists.
        /// </summary>
        public string PatId
        {
            get { return Entity?.PatId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PatId, value))
                    {
                        Entity.PatId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PatId);
                }
            }
        }

        /// <summary>
        /// A blank value makes IsCountryAlert true and AlertTypeText read "Country Wide Alert".
        /// </summary>
        public string PrtId
        {
            get { return Entity?.PrtId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrtId, value))
                    {
                        Entity.PrtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrtId);
                }
            }
        }

        /// <summary>
        /// OnTitleChanged runs only after a real change and after the dirty mark. A Title that is
        /// blank or whitespace fails the validation added in CreateValidations.
        /// </summary>
        public string Title
        {
            get { return Entity?.Title; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                        OnTitleChanged();
                    }

                    RaisePropertyChanged(() => Title);
                }
            }
        }

        /// <summary>
        /// Holds HTML. The blank check for validation goes through IsDescriptionBlank, which
        /// compares the extracted text rather than the raw string.
        /// </summary>
        public string Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Falls back to false when there is no entity. The OnIsActiveChanged hook runs only when
        /// the value actually changes.
        /// </summary>
        public bool IsActive
        {
            get { return Entity?.IsActive ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        OnIsActiveChanged();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity?.IsDeleted ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Reads Guid.Empty when there is no entity. InitialiseRowGuid writes the entity field
        /// directly, so a new entity's generated Guid is not marked dirty.
        /// </summary>
        public Guid RowIdentifier
        {
            get { return Entity?.RowIdentifier ?? default(Guid); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }

        public bool IsAcknowledged
        {
            get { return Entity?.IsAcknowledged ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAcknowledged, value))
                    {
                        Entity.IsAcknowledged = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAcknowledged);
                }
            }
        }

        public DateTime? AcknowledgeDate
        {
            get { return Entity?.AcknowledgeDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeDate, value))
                    {
                        Entity.AcknowledgeDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeDate);
                }
            }
        }

        public string AcknowledgeUserId
        {
            get { return Entity?.AcknowledgeUserId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeUserId, value))
                    {
                        Entity.AcknowledgeUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeUserId);
                }
            }
        }

        public string AcknowledgeUserName
        {
            get { return Entity?.AcknowledgeUserName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeUserName, value))
                    {
                        Entity.AcknowledgeUserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeUserName);
                }
            }
        }

        public string AcknowledgeUserRank
        {
            get { return Entity?.AcknowledgeUserRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeUserRank, value))
                    {
                        Entity.AcknowledgeUserRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeUserRank);
                }
            }
        }

        public string PrtName
        {
            get { return Entity?.PrtName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrtName, value))
                    {
                        Entity.PrtName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrtName);
                }
            }
        }

        public string PortReferenceId
        {
            get { return Entity?.PortReferenceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortReferenceId, value))
                    {
                        Entity.PortReferenceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortReferenceId);
                }
            }
        }

        /// <summary>
        /// HasLastAcknowledgedOffice is derived from this value, and like the master variant it
        /// gets no notification from this setter.
        /// </summary>
        public string LastAcknowledgeOfficeUserId
        {
            get { return Entity?.LastAcknowledgeOfficeUserId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastAcknowledgeOfficeUserId, value))
                    {
                        Entity.LastAcknowledgeOfficeUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAcknowledgeOfficeUserId);
                }
            }
        }

        public string LastAcknowledgeOfficeName
        {
            get { return Entity?.LastAcknowledgeOfficeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastAcknowledgeOfficeName, value))
                    {
                        Entity.LastAcknowledgeOfficeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAcknowledgeOfficeName);
                }
            }
        }

        public DateTime? LastAcknowledgeOfficeDate
        {
            get { return Entity?.LastAcknowledgeOfficeDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastAcknowledgeOfficeDate, value))
                    {
                        Entity.LastAcknowledgeOfficeDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAcknowledgeOfficeDate);
                }
            }
        }

        public string LastAcknowledgeOfficeRank
        {
            get { return Entity?.LastAcknowledgeOfficeRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastAcknowledgeOfficeRank, value))
                    {
                        Entity.LastAcknowledgeOfficeRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAcknowledgeOfficeRank);
                }
            }
        }

        public string LastAcknowledgeOfficeRankId
        {
            get { return Entity?.LastAcknowledgeOfficeRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastAcknowledgeOfficeRankId, value))
                    {
                        Entity.LastAcknowledgeOfficeRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastAcknowledgeOfficeRankId);
                }
            }
        }

        /// <summary>
        /// HasLastAcknowledgedMaster is derived from this value, but this setter raises no
        /// notification for the derived property.
        /// </summary>
        public string AcknowledgeByMasterUserId
        {
            get { return Entity?.AcknowledgeByMasterUserId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeByMasterUserId, value))
                    {
                        Entity.AcknowledgeByMasterUserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeByMasterUserId);
                }
            }
        }

        public string AcknowledgeByMasterName
        {
            get { return Entity?.AcknowledgeByMasterName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeByMasterName, value))
                    {
                        Entity.AcknowledgeByMasterName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeByMasterName);
                }
            }
        }

        public DateTime? AcknowledgeByMasterDate
        {
            get { return Entity?.AcknowledgeByMasterDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeByMasterDate, value))
                    {
                        Entity.AcknowledgeByMasterDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeByMasterDate);
                }
            }
        }

        public string AcknowledgeByMasterRankId
        {
            get { return Entity?.AcknowledgeByMasterRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeByMasterRankId, value))
                    {
                        Entity.AcknowledgeByMasterRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeByMasterRankId);
                }
            }
        }

        public string AcknowledgeByMasterRank
        {
            get { return Entity?.AcknowledgeByMasterRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeByMasterRank, value))
                    {
                        Entity.AcknowledgeByMasterRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeByMasterRank);
                }
            }
        }

        public string AcknowledgeUserRankId
        {
            get { return Entity?.AcknowledgeUserRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AcknowledgeUserRankId, value))
                    {
                        Entity.AcknowledgeUserRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgeUserRankId);
                }
            }
        }

        public DateTime? MaxValidDate
        {
            get { return Entity?.MaxValidDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaxValidDate, value))
                    {
                        Entity.MaxValidDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxValidDate);
                }
            }
        }

        public string PosId
        {
            get { return Entity?.PosId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PosId);
                }
            }
        }

        /// <summary>
        /// The OnPatIsHighAlertChanged hook runs only on a real change, after the dirty mark.
        /// </summary>
        public bool PatIsHighAlert
        {
            get { return Entity?.PatIsHighAlert ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PatIsHighAlert, value))
                    {
                        Entity.PatIsHighAlert = value;
                        AddConditionalIsDirty();
                        OnPatIsHighAlertChanged();
                    }

                    RaisePropertyChanged(() => PatIsHighAlert);
                }
            }
        }

        /// <summary>
        /// Used as the initial SourceId of the attachment parameters when InitialseAttachments
        /// first creates the collection.
        /// </summary>
        public string AldId
        {
            get { return Entity?.AldId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AldId, value))
                    {
                        Entity.AldId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AldId);
                }
            }
        }

        /// <summary>
        /// SetAlertPriorityTooltip and GetKPIForPriority both read this value. The tooltip is
        /// derived only during initialisation, so setting this later leaves PortAlertStatusTooltip
        /// unchanged.
        /// </summary>
        public string PriorityId
        {
            get { return Entity?.PriorityId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PriorityId, value))
                    {
                        Entity.PriorityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PriorityId);
                }
            }
        }

        public string Priority
        {
            get { return Entity?.Priority; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Priority);
                }
            }
        }
        #endregion

        #region Constructor / Init

        /// <summary>
        /// Wraps a freshly created, empty PortAlertDetail. The third base argument is true here and
        /// false in the constructors that take an existing entity.
        /// </summary>
        public PortAlertDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortAlertDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Shared by all constructors. Attachments are built from AldId and VesselId as they stand
        /// on the entity at this moment, and the tooltip reflects only the PriorityId present at
        /// construction.
        /// </summary>
        void OnInitialised()
        {
            CreateValidations();
            InitialseAttachments();
            InitialiseRowGuid();
            InitialiseMappedQuestions();
            SetAlertPriorityTooltip();
        }

        /// <summary>
        /// True when a master acknowledgement user id is present; a whitespace-only id counts as
        /// absent.
        /// </summary>
        public bool HasLastAcknowledgedMaster => !string.IsNullOrWhiteSpace(AcknowledgeByMasterUserId);

        public bool HasLastAcknowledgedOffice => !string.IsNullOrWhiteSpace(LastAcknowledgeOfficeUserId);

        #endregion

        #region Helpers

        public string AlertTypeText => IsCountryAlert ? "Country Wide Alert" : "Port Alert";

        /// <summary>
        /// A port alert becomes country-wide simply by having no port id, so an empty or whitespace
        /// PrtId is enough.
        /// </summary>
        public bool IsCountryAlert => string.IsNullOrWhiteSpace(PrtId);

        /// <summary>
        /// Recounts on every read and is 0 while no question list exists; for example, three mapped
        /// questions read as 3.
        /// </summary>
        public int ChecklistCount => _checklistCount = _questionsList != null ? QuestionsList.Count() : 0;

        /// <summary>
        /// True as soon as any wrapped question has IsAnswerMandatory set. It is false when the
        /// list is null, and Any also gives false for an empty list.
        /// </summary>
        public bool IsChecklistMandatory => _isChecklistMandatory = _questionsList != null && QuestionsList.Any(x => x.IsAnswerMandatory);

        #endregion

        #region Commands

        GalaSoft.MvvmLight.Command.RelayCommand _viewLogsCommand;

        /// <summary>
        /// Created lazily on first access and cached; Cleanup drops the cached instance.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ViewLogsCommand
        {
            get { return _viewLogsCommand ?? (_viewLogsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewLogs, CanViewLogs)); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Compares PriorityId with the key value of each AlertPriority member in turn. A blank id,
        /// or one that matches none of the four, leaves the tooltip as it was, which is null on a
        /// new instance.
        /// </summary>
        void SetAlertPriorityTooltip()
        {
            if (!string.IsNullOrWhiteSpace(PriorityId))
            {

                if (PriorityId == EnumsHelper.GetKeyValue(AlertPriority.Routine))
                    PortAlertStatusTooltip = "Low-Routine";
                else if (PriorityId == EnumsHelper.GetKeyValue(AlertPriority.Important))
                    PortAlertStatusTooltip = "Medium-Important";
                else if (PriorityId == EnumsHelper.GetKeyValue(AlertPriority.Urgent))
                    PortAlertStatusTooltip = "High-Urgent";
                else if (PriorityId == EnumsHelper.GetKeyValue(AlertPriority.Critical))
                    PortAlertStatusTooltip = "Critical-Immediate Action";
            }
        }

        /// <summary>
        /// The busy counter is raised before the upload and always lowered in finally, so a failed
        /// upload still clears the busy state. Cancellation is swallowed and the task completes
        /// normally, while other exceptions reach the caller. The upload uses PatId and the port
        /// alert category, not the question-reply category set in the attachment parameters.
        /// </summary>
        public async Task UploadAttachments()
        {
            AddIsBusy();

            try
            {
                await Attachments.UploadAttachments(null, PatId, DocumentCategory.Maintainer_PortAlert_Category);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// PatId goes through its setter, so it is marked dirty and notified. The attachment
        /// parameters' SourceId, created from AldId, is then replaced with the same id so that
        /// later attachment operations point at it.
        /// </summary>
        public void SetSourceId(string patId)
        {
            PatId = patId;

            if (_attachments != null && _attachments.Parameters != null)
            {
                _attachments.Parameters.SourceId = PatId;
            }
        }

        /// <summary>
        /// Only new entities get a Guid. It is assigned directly on the entity, bypassing the
        /// RowIdentifier setter, so there is no dirty mark or notification.
        /// </summary>
        void InitialiseRowGuid()
        {
            if (Entity != null && IsNew)
            {
                Entity.RowIdentifier = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Each validator returns an error message, or string.Empty when the value passes.
        /// </summary>
        void CreateValidations()
        {
            AddPropertyValidation(() => Title,
                                  () => string.IsNullOrWhiteSpace(Title)
                                            ? "Title cannot be blank."
                                            : string.Empty);
            AddPropertyValidation(() => Description,
                                () => IsDescriptionBlank()
                                            ? "Description cannot be blank."
                                            : string.Empty);
        }

        /// <summary>
        /// A whitespace check on the raw string alone would treat HTML markup such as
        /// "&lt;p&gt;&lt;/p&gt;" as content. The value is therefore imported as HTML with the
        /// Telerik provider and exported as plain text, and only that text is tested. A new pair of
        /// providers is built on every check.
        /// </summary>
        bool IsDescriptionBlank()
        {
            if (string.IsNullOrWhiteSpace(Description)) return true;
            else
            {
                ITextBasedDocumentFormatProvider txtProvider = new TxtFormatProvider();
                HtmlFormatProvider htmlProvider = new HtmlFormatProvider();

                string txt = txtProvider.Export(htmlProvider.Import(Description));

                return string.IsNullOrWhiteSpace(txt);
            }
        }

        /// <summary>
        /// The null check lets attachment events fire safely when nothing has subscribed, including
        /// after Cleanup clears the callback.
        /// </summary>
        void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Creates the collection only when none exists, but always refreshes it and adds both
        /// handlers. Cleanup removes one subscription of each, so this should run once per
        /// instance, as it does from OnInitialised.
        /// </summary>
        void InitialseAttachments()
        {
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = AldId,
                    VesselId = VesselId,
                    DocumentSubModule = SubModule.Maintainer_PortAlert,
                    Category = DocumentCategory.Maintainer_PortAlert_QuestionReply,
                    EtxId = "METX00000003"
                });
            }

            Attachments.Refresh();
            Attachments.OnRefreshComplete += OnRefreshComplete;
            Attachments.OnDocumentCollectionChanged += RaiseExternalChanges;
        }

        /// <summary>
        /// An alert counts as changed when its own fields changed, or the attachment collection or
        /// any single attachment reports dirty. With no collection, only the view model's own
        /// IsDirty is used.
        /// </summary>
        public bool IsAlertDirty()
        {
            return IsDirty || (_attachments != null && (_attachments.IsDirty || _attachments.Any(attachment => attachment.IsDirty)));
        }

        /// <summary>
        /// The handler for attachment property value changes is attached only after a refresh
        /// completes, rather than when the collection is created.
        /// </summary>
        void OnRefreshComplete()
        {
            if (_attachments != null)
            {
                _attachments.OnPropertyValuesChanged += RaiseExternalChanges;
            }
        }

        /// <summary>
        /// Packs the identifiers the logs dialog needs into a keyed dictionary. StartDate may be
        /// null, and PortId is taken from PortReferenceId rather than PrtId.
        /// </summary>
        void ViewLogs()
        {
            Dictionary<String, object> arguments = new Dictionary<string, object>();
            arguments["VesselId"] = VesselId;
            arguments["ParentId"] = ID;
            arguments["PortAlertId"] = PatId;
            arguments["StartDate"] = _startDate;
            arguments["PosId"] = PosId;
            arguments["PortId"] = PortReferenceId;
            VMService.ModuleNavigationService.Common.NavigateToPortAlertLogsDialog(NavigationContext, arguments);
        }

        /// <summary>
        /// A blank PriorityId stays null and falls through to KPI.None, as does any priority not
        /// listed. For example, Urgent maps to PortAlert_Immediate_Critical and Important maps to
        /// PortAlert_Routine_Important.
        /// </summary>
        KPI GetKPIForPriority()
        {
            AlertPriority? alertPriority = null;
            if (!string.IsNullOrWhiteSpace(PriorityId)) alertPriority = EnumsHelper.GetEnumById<AlertPriority>(PriorityId);

            switch (alertPriority)
            {
                case AlertPriority.Critical:
                case AlertPriority.Urgent:
                    return KPI.PortAlert_Immediate_Critical;

                case AlertPriority.Routine:
                case AlertPriority.Important:
                    return KPI.PortAlert_Routine_Important;

            }

            return KPI.None;
        }

        #endregion



        #region Questions / Checklist
        /// <summary>
        /// Runs only once, since an existing list returns early without raising notifications. The
        /// counter is captured by the Select lambda and pre-incremented per item, so three mapped
        /// questions get SequenceNo 1, 2 and 3 in source order. A null or empty mapped list leaves
        /// QuestionsList null, so ChecklistCount reads 0.
        /// </summary>
        void InitialiseMappedQuestions()
        {
            if (QuestionsList != null)
                return;
            if (Entity != null && Entity.MappedQuestionList != null && Entity.MappedQuestionList.Any())
            {
                int count = 0;
                QuestionsList = new SpecialisedObservableCollection<QuestionDetailsResponseViewModel>(
                     NavigationContext, Entity.MappedQuestionList.Select(x => new QuestionDetailsResponseViewModel(x, NavigationContext)
                     {
                         SequenceNo = ++count
                     }));
            }

            // ChecklistCount and IsChecklistMandatory have no setters, so they are notified here
            // after the list is built.
            RaisePropertyChanged(() => ChecklistCount);
            RaisePropertyChanged(() => IsChecklistMandatory);
        }

        /// <summary>
        /// Validate is called before the &amp;&amp; test, so short-circuiting never skips a
        /// question and every question shows its own errors. For example, if the first of two
        /// questions fails, the second is still validated and the result is false. A null list
        /// counts as valid.
        /// </summary>
        public bool CheckQuestionsValid()
        {
            bool valid = true;
            if (QuestionsList != null)
            {
                QuestionsList.ForEach(x =>
                {
                    valid = x.Validate() && valid;
                });
            }

            return valid;
        }
        #endregion
        /// <summary>
        /// Handlers are removed before the collection is cleaned up and dropped, so later
        /// attachment events no longer call RaiseExternalChanges. The questions and the cached
        /// command are released next, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_attachments != null)
            {
                Attachments.OnRefreshComplete -= OnRefreshComplete;
                Attachments.OnDocumentCollectionChanged -= RaiseExternalChanges;
                _attachments.OnPropertyValuesChanged -= RaiseExternalChanges;

                _attachments.Cleanup();
                _attachments = null;
            }

            if(_questionsList!=null)
            {
                _questionsList.Cleanup();
                _questionsList = null;
            }

            ExternalChanges = null;
            _viewLogsCommand = null;

            base.Cleanup();
        }
        /// <summary>
        /// Hooks called from the Title, Description, IsActive and PatIsHighAlert setters only after
        /// a real change. A partial method with no implementing declaration does nothing when
        /// called.
        /// </summary>
        partial void OnTitleChanged();
        partial void OnDescriptionChanged();
        partial void OnIsActiveChanged();
        partial void OnPatIsHighAlertChanged();
        /// <summary>
        /// View-only state that is not stored on the entity and never marks the model dirty;
        /// PropertyChanged is raised on every set.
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

        /// <summary>
        /// Setting this notifies only QuestionsList. The derived ChecklistCount and
        /// IsChecklistMandatory are notified by InitialiseMappedQuestions, not here.
        /// </summary>
        public SpecialisedObservableCollection<QuestionDetailsResponseViewModel> QuestionsList
        {
            get { return _questionsList; }
            set
            {
                _questionsList = value;
                RaisePropertyChanged(() => QuestionsList);
            }
        }

        /// <summary>
        /// Filled by SetAlertPriorityTooltip during initialisation with a label for the alert
        /// priority.
        /// </summary>
        public String PortAlertStatusTooltip
        {
            get { return _portAlertStatusTooltip; }
            set
            {
                _portAlertStatusTooltip = value;
                RaisePropertyChanged(() => PortAlertStatusTooltip);
            }
        }

        /// <summary>
        /// Replacing the collection through this setter does not move the event handlers attached
        /// in InitialseAttachments and OnRefreshComplete to the new instance.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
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
        /// Same pass-through pattern as the other entity properties. InitialseAttachments copies
        /// this value into the attachment parameters, and ViewLogs sends it to the logs dialog.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty defaulting to true.
        /// </summary>
        public PortAlertDetailViewModel(PortAlertDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity, passing false as the third base argument, unlike the
        /// constructor that creates a new PortAlertDetail. Initialisation then runs against the
        /// existing entity's values.
        /// </summary>
        public PortAlertDetailViewModel(PortAlertDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Held outside the entity, so setting it never marks the alert dirty. It is only used as
        /// the StartDate argument when opening the logs dialog.
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged(() => StartDate);
            }
        }
    }
}
