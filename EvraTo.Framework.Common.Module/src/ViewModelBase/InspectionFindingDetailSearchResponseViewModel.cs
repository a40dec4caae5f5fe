/*
 * Wraps one inspection finding search result so a list can bind to it, and turns row actions into
 * inspection navigation. Most properties read and write straight through to the wrapped entity,
 * and mark the wrapper dirty only when a value really changes. Responsibility, VesselName, the
 * check box flags and ManageActionColor live only on the wrapper. Both commands build
 * InspectionsStartParameters from the entity's vessel, inspection, finding and due date, hand them
 * to the inspection navigation service, and then call OnNavigate so the owner can react.
 * ActionCount gates the manage-actions command, and two private helpers derive the colour and the
 * responsibility text from the loaded counts and names.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ModuleNavigation.Inspection;
    using EvraTo.Framework.Common.ViewModel;

    public partial class InspectionFindingDetailSearchResponseViewModel : BaseEntityWrapper<InspectionFindingDetailSearchResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public InspectionFindingDetailSearchResponseViewModel(InspectionFindingDetailSearchResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public InspectionFindingDetailSearchResponseViewModel(InspectionFindingDetailSearchResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public InspectionFindingDetailSearchResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public InspectionFindingDetailSearchResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionFindingDetailSearchResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public InspectionFindingDetailSearchResponseViewModel()
        {
        }

        public Action SelectionChanged;
        /// <summary>
        /// Optional callback the owner assigns. Both commands call it only after the navigation
        /// request has been handed to the service, and a null value simply skips the call.
        /// </summary>
        public Action OnNavigate;
        private bool _isChecked;
        private bool _isCheckBoxEnable;
        /// <summary>
        /// Backing field for ManageActionColor, which SetManageActionColor fills from the action
        /// counts; it is not part of the entity, so changing it never marks the wrapper dirty.
        /// </summary>
        private KPI _manageActionColor;
        private bool _isHidden;
        /// <summary>
        /// Holds the text chosen by SetResponsibilityName and starts as null until something
        /// assigns Responsibility.
        /// </summary>
        private string _responsibility;
        private string _vesselName;

        #region Command

        #region NavigateManageActionsCommand
        /// <summary>
        /// Created lazily on the first read of NavigateManageActionsCommand and then reused, so
        /// every binding shares one command instance and one CanExecute predicate.
        /// </summary>
        private RelayCommand _navigateManageActionsCommand;
        public RelayCommand NavigateManageActionsCommand
        {
            get { return _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(NavigateManageActions, CanNavigateManageActions)); }
        }

        private bool CanNavigateManageActions()
        {
            // ActionCount is nullable, and the lifted comparison treats null as not greater than
            // zero: null gives false, 0 gives false, 3 gives true. The command therefore stays
            // disabled for findings with no recorded actions.
            return ActionCount > 0;
        }

        private void NavigateManageActions()
        {
            // FromDate and ToDate both take DateDue, so the range starts and ends on the finding's
            // due date, and both are null when no due date is loaded. The vessel filter uses
            // VesselId as its identifier. The finding tab is preselected only when FindingId has
            // non-blank text, and IsManageActionsSelected is set to true, which is what sets this
            // request apart from ViewFinding.
            var inspectionsStartParameters = new InspectionsStartParameters
            {
                FromDate = this.DateDue,
                ToDate = this.DateDue,
                VesselId = this.VesselId,
                InspectionId = this.InspectionId,
                InspectionFilter = EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter.AllInspections,
                Filter = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel, Identifier = this.VesselId },
                FindingId = this.FindingId,
                IsFindingTabSelected = !string.IsNullOrWhiteSpace(this.FindingId),
                IsManageActionsSelected = true
            };

            // Navigation is requested before OnNavigate runs, so the owner's callback runs after
            // the request has already been issued; VMService comes from the base wrapper.
            this.VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(inspectionsStartParameters);

            if (OnNavigate != null)
            {
                OnNavigate();
            }
        }
        #endregion

        #region ViewFindingCommand
        /// <summary>
        /// No CanExecute predicate is given, so viewing a finding is always available, unlike the
        /// manage-actions command.
        /// </summary>
        private RelayCommand _viewFindingCommand;
        public RelayCommand ViewFindingCommand
        {
            get { return _viewFindingCommand ?? (_viewFindingCommand = new RelayCommand(ViewFinding)); }
        }

        private void ViewFinding()
        {
            // Uses the same vessel, inspection, date and filter set-up as NavigateManageActions,
            // but leaves IsManageActionsSelected at its default. That is the only difference
            // between the two requests.
            var inspectionsStartParameters = new InspectionsStartParameters(DateDue, DateDue, VesselId, InspectionId,
                                                  EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter.
                                                      AllInspections,
                                                  new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem
                                                  {
                                                      UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.
                                                                UserMenuItemType.Vessel,
                                                      Identifier = VesselId
                                                  });
            // InspectionId is assigned again after the constructor, and FindingId and the tab flag
            // follow. A FindingId of only spaces leaves IsFindingTabSelected false.
            inspectionsStartParameters.InspectionId = InspectionId;
            inspectionsStartParameters.FindingId = FindingId;
            inspectionsStartParameters.IsFindingTabSelected = !string.IsNullOrWhiteSpace(FindingId);


            this.VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(inspectionsStartParameters);

            if (OnNavigate != null)
            {
                OnNavigate();
            }
        }
        #endregion
        #endregion

        #region Properties

        #region Entity Properties

        /// <summary>
        /// Entity-backed properties all follow one pattern. The getter returns null, or the type's
        /// default, when no entity is wrapped, and the setter then does nothing at all. With an
        /// entity, Object.Equals compares the old and new values, so null to null or the same text
        /// causes no write and no AddConditionalIsDirty call. PropertyChanged is still raised on
        /// every assignment.
        /// </summary>
        public string InspectionId
        {
            get { return (Entity != null) ? Entity.InspectionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        /// <summary>
        /// The name of the finding's vessel, as the list that shows it knows it.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// VesselId feeds both the VesselId of the navigation parameters and the vessel filter's
        /// Identifier, so a null here reaches both fields.
        /// </summary>
        public string VesselId
        {
            get { return (Entity != null) ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// FindingId decides IsFindingTabSelected in both commands: a null, empty or whitespace id
        /// sets the flag to false.
        /// </summary>
        public string FindingId
        {
            get { return (Entity != null) ? Entity.FindingId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FindingId, value))
                    {
                        Entity.FindingId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FindingId);
                }
            }
        }
        public string VesRefNo
        {
            get { return (Entity != null) ? Entity.VesRefNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesRefNo, value))
                    {
                        Entity.VesRefNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesRefNo);
                }
            }
        }
        public string ChapterRefNo
        {
            get { return (Entity != null) ? Entity.ChapterRefNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChapterRefNo, value))
                    {
                        Entity.ChapterRefNo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ChapterRefNo);
                }
            }
        }
        public string FindingTypeId
        {
            get { return (Entity != null) ? Entity.FindingTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FindingTypeId, value))
                    {
                        Entity.FindingTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => FindingTypeId);
                }
            }
        }
        public string InspectionType
        {
            get { return (Entity != null) ? Entity.InspectionType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InspectionType);
                }
            }
        }
        public string Type
        {
            get { return (Entity != null) ? Entity.Type : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Type);
                }
            }
        }
        /// <summary>
        /// DateDue is the only date passed to navigation and is used as both ends of the range.
        /// Object.Equals on two nullable dates is true when both are null or both hold the same
        /// value, so assigning the same date again does not mark the wrapper dirty.
        /// </summary>
        public DateTime? DateDue
        {
            get { return (Entity != null) ? Entity.DateDue : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DateDue, value))
                    {
                        Entity.DateDue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DateDue);
                }
            }
        }
        public string Description
        {
            get { return (Entity != null) ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// RiskAssessmentCategoryName is the only source SetResponsibilityName tries when
        /// VlkIdResponsibility is blank.
        /// </summary>
        public string RiskAssessmentCategoryName
        {
            get { return (Entity != null) ? Entity.RiskAssessmentCategoryName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskAssessmentCategoryName, value))
                    {
                        Entity.RiskAssessmentCategoryName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RiskAssessmentCategoryName);
                }
            }
        }
        public string RiskAssessmentAreaName
        {
            get { return (Entity != null) ? Entity.RiskAssessmentAreaName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskAssessmentAreaName, value))
                    {
                        Entity.RiskAssessmentAreaName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RiskAssessmentAreaName);
                }
            }
        }
        /// <summary>
        /// ActionCount drives both CanNavigateManageActions and SetManageActionColor; null and 0
        /// lead to different colours, as traced at SetManageActionColor.
        /// </summary>
        public int? ActionCount
        {
            get { return (Entity != null) ? Entity.ActionCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ActionCount, value))
                    {
                        Entity.ActionCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ActionCount);
                }
            }
        }
        /// <summary>
        /// Compared with ActionCount to decide whether every action is cleared. A null cleared
        /// count never counts as all cleared.
        /// </summary>
        public int? ClearedActionCount
        {
            get { return (Entity != null) ? Entity.ClearedActionCount : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClearedActionCount, value))
                    {
                        Entity.ClearedActionCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ClearedActionCount);
                }
            }
        }
        /// <summary>
        /// A non-nullable flag, so the getter falls back to false rather than null when no entity
        /// is wrapped.
        /// </summary>
        public bool IsDefectLinked
        {
            get { return (Entity != null) ? Entity.IsDefectLinked : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDefectLinked, value))
                    {
                        Entity.IsDefectLinked = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsDefectLinked);
                }
            }
        }
        public DateTime? DateCleared
        {
            get { return (Entity != null) ? Entity.DateCleared : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DateCleared, value))
                    {
                        Entity.DateCleared = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DateCleared);
                }
            }
        }
        /// <summary>
        /// When this has non-blank text, SetResponsibilityName takes the responsibility from rank,
        /// role or third-party position instead of from the risk assessment category.
        /// </summary>
        public string VlkIdResponsibility
        {
            get { return (Entity != null) ? Entity.VlkIdResponsibility : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VlkIdResponsibility, value))
                    {
                        Entity.VlkIdResponsibility = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VlkIdResponsibility);
                }
            }
        }
        public string RankId
        {
            get { return (Entity != null) ? Entity.RankId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RankId);
                }
            }
        }
        /// <summary>
        /// First choice in SetResponsibilityName, ahead of RoleName and then ThirdPartyPosition.
        /// </summary>
        public string RankName
        {
            get { return (Entity != null) ? Entity.RankName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RankName);
                }
            }
        }
        public string RoleName
        {
            get { return (Entity != null) ? Entity.RoleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RoleName);
                }
            }
        }
        public string ThirdPartyPosition
        {
            get { return (Entity != null) ? Entity.ThirdPartyPosition : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ThirdPartyPosition);
                }
            }
        }
        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// Chooses the colour from the two counts. Good needs both counts loaded, at least one
        /// action and equal counts, so 3 of 3 cleared gives Good. Otherwise exactly 0 actions gives
        /// Blank, and everything else gives OutstandingCAR: 3 with 1 cleared, 3 with a null cleared
        /// count, or a null ActionCount, because null == 0 is false.
        /// </summary>
        private void SetManageActionColor()
        {
            if (ClearedActionCount != null && ActionCount != null && ActionCount > 0 && ActionCount == ClearedActionCount)
            {
                ManageActionColor = KPI.Good;
            }
            else
            {
                if (ActionCount == 0)
                    ManageActionColor = KPI.Blank;
                else
                    ManageActionColor = KPI.OutstandingCAR;
            }
        }

        /// <summary>
        /// Picks the first non-blank source and leaves Responsibility untouched when none
        /// qualifies. With VlkIdResponsibility set, the order is RankName, RoleName,
        /// ThirdPartyPosition: a blank rank and a RoleName of "R" yields "R". Without it, only
        /// RiskAssessmentCategoryName is tried. Nothing is cleared first, so calling it again after
        /// every source has gone blank keeps the earlier text.
        /// </summary>
        private void SetResponsibilityName()
        {
            if (!string.IsNullOrWhiteSpace(VlkIdResponsibility))
            {
                if (!string.IsNullOrWhiteSpace(RankName))
                    Responsibility = RankName;
                else if (!string.IsNullOrWhiteSpace(RoleName))
                    Responsibility = RoleName;
                else if (!string.IsNullOrWhiteSpace(ThirdPartyPosition))
                    Responsibility = ThirdPartyPosition;
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(RiskAssessmentCategoryName))
                    Responsibility = RiskAssessmentCategoryName;
            }
        }
        #endregion

        /// <summary>
        /// A wrapper-only value: setting it never touches the entity or the dirty state, and it
        /// raises PropertyChanged on every assignment, even when the text is unchanged.
        /// </summary>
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
        /// Like Responsibility, this view flag and the two after it are kept on the wrapper only;
        /// they are not copied into the entity and never mark the wrapper dirty.
        /// </summary>
        public bool IsCheckBoxEnable
        {
            get { return _isCheckBoxEnable; }
            set
            {
                _isCheckBoxEnable = value;
                RaisePropertyChanged(() => IsCheckBoxEnable);
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, so assigning the same value again still
        /// notifies bound controls.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged(() => IsChecked);
            }
        }

        public bool IsHidden
        {
            get { return _isHidden; }
            set
            {
                _isHidden = value;
                RaisePropertyChanged(() => IsHidden);
            }
        }

        /// <summary>
        /// Filled by SetManageActionColor. As with the other wrapper-only values, bindings are
        /// notified even when the same KPI is assigned again.
        /// </summary>
        public KPI ManageActionColor
        {
            get { return _manageActionColor; }
            set
            {
                _manageActionColor = value;
                RaisePropertyChanged(() => ManageActionColor);
            }
        }
    }
}
