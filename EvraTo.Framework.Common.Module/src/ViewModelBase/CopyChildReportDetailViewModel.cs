/*
 * Wraps a CopyChildReportDetail entity for binding and records which sections of a report should
 * be copied into a child report. The entity-backed properties (the two ids and nine Copy flags)
 * write to the entity only when it exists. They mark the view model dirty and run the Changed hook
 * only on a real change, and they call partial Changing/Changed hooks around each write. The type
 * ids, category ids and Show flags live only in this view model. SetCheckboxVisibility reads
 * ChildTypeId and ChildCategoryId to turn Show flags on, so both ids must be set before it is
 * called.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CopyChildReportDetailViewModel : BaseEntityWrapper<Contracts.Custom.HazardousOccurrences.CopyChildReportDetail>
    {
        #region Constructor

        /// <summary>
        /// Starts from a new, empty entity; the third base argument is true here and false in the
        /// overload that wraps an existing entity.
        /// </summary>
        public CopyChildReportDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new Contracts.Custom.HazardousOccurrences.CopyChildReportDetail(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Wraps an entity supplied by the caller instead of creating one.
        /// </summary>
        public CopyChildReportDetailViewModel(Contracts.Custom.HazardousOccurrences.CopyChildReportDetail entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        #endregion

        /// <summary>
        /// Every entity-backed property below follows this pattern: the getter reads through a
        /// null-conditional, and the setter runs the Changing hook, writes only on a real change,
        /// then always raises PropertyChanged.
        /// </summary>
        public string ChildReportId
        {
            get { return this.Entity?.ChildReportId; }
            set
            {
                // With no entity the setter does nothing at all, not even a change notification,
                // and the getter returns null.
                if (this.Entity != null)
                {
                    // The hook receives the value by ref, so an implementing declaration can
                    // replace it before the comparison and the write see it.
                    this.OnChildReportIdChanging(ref value);

                    // Equals handles null on either side, so setting null over null counts as no
                    // change and leaves the dirty state alone.
                    if (!Equals(this.Entity.ChildReportId, value))
                    {
                        this.Entity.ChildReportId = value;
                        this.AddConditionalIsDirty();
                        this.OnChildReportIdChanged();
                    }

                    // Raised even when the value did not change, so bound views refresh after a
                    // rejected or replaced value.
                    this.RaisePropertyChanged(() => this.ChildReportId);
                }
            }
        }
		/// <summary>
		/// Same write-through pattern as ChildReportId, with its own Changing/Changed hooks.
		/// </summary>
		public string VesselId
		{
			get { return this.Entity?.VesselId; }
			set
			{
				if (this.Entity != null)
				{
					this.OnVesselIdChanging(ref value);

					if (!Equals(this.Entity.VesselId, value))
					{
						this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
						this.OnVesselIdChanged();
					}

					this.RaisePropertyChanged(() => this.VesselId);
                }
			}
		}

		public bool CopyWitnessStatement
		{
			// Yields false when there is no entity, which a binding cannot tell apart from a
			// stored false.
			get { return this.Entity?.CopyWitnessStatement ?? false; }
			set
			{
				if (this.Entity != null)
				{
					this.OnCopyWitnessStatementChanging(ref value);

					if (!Equals(this.Entity.CopyWitnessStatement, value))
					{
						this.Entity.CopyWitnessStatement = value;
						this.AddConditionalIsDirty();
						this.OnCopyWitnessStatementChanged();
					}

					this.RaisePropertyChanged(() => this.CopyWitnessStatement);
				}
			}
		}

		public bool CopyInjuredPersonStatement
		{
			get { return this.Entity?.CopyInjuredPersonStatement ?? false; }
			set
			{
				if (this.Entity != null)
				{
					this.OnCopyInjuredPersonStatementChanging(ref value);

					if (!Equals(this.Entity.CopyInjuredPersonStatement, value))
					{
						this.Entity.CopyInjuredPersonStatement = value;
						this.AddConditionalIsDirty();
						this.OnCopyInjuredPersonStatementChanged();
					}

					this.RaisePropertyChanged(() => this.CopyInjuredPersonStatement);
				}
			}
		}

		public bool CopyAction
		{
			get { return this.Entity?.CopyAction ?? false; }
			set
			{
				if (this.Entity != null)
				{
					this.OnCopyActionChanging(ref value);

					if (!Equals(this.Entity.CopyAction, value))
					{
						this.Entity.CopyAction = value;
						this.AddConditionalIsDirty();
						this.OnCopyActionChanged();
					}

					this.RaisePropertyChanged(() => this.CopyAction);
				}
			}
		}

		public bool CopyNotification
		{
			get { return this.Entity?.CopyNotification ?? false; }
			set
			{
				if (this.Entity != null)
				{
					this.OnCopyNotificationChanging(ref value);

					if (!Equals(this.Entity.CopyNotification, value))
					{
						this.Entity.CopyNotification = value;
						this.AddConditionalIsDirty();
						this.OnCopyNotificationChanged();
					}

					this.RaisePropertyChanged(() => this.CopyNotification);
				}
			}
		}

		public bool CopyShipFinding
		{
			get { return this.Entity?.CopyShipFinding ?? false; }
			set
			{
				if (this.Entity != null)
				{
					this.OnCopyShipFindingChanging(ref value);

					if (!Equals(this.Entity.CopyShipFinding, value))
					{
						this.Entity.CopyShipFinding = value;
						this.AddConditionalIsDirty();
						this.OnCopyShipFindingChanged();
					}

					this.RaisePropertyChanged(() => this.CopyShipFinding);
				}
			}
		}

		public bool CopyQuestionaire
		{
			get { return this.Entity?.CopyQuestionaire ?? false; }
			set
			{
				if (this.Entity != null)
				{
					this.OnCopyQuestionaireChanging(ref value);

					if (!Equals(this.Entity.CopyQuestionaire, value))
					{
						this.Entity.CopyQuestionaire = value;
						this.AddConditionalIsDirty();
						this.OnCopyQuestionaireChanged();
					}

					this.RaisePropertyChanged(() => this.CopyQuestionaire);
				}
			}
		}

		public bool CopyDirectCause
		{
			get { return this.Entity?.CopyDirectCause ?? false; }
			set
			{
				if (this.Entity != null)
				{
					this.OnCopyDirectCauseChanging(ref value);

					if (!Equals(this.Entity.CopyDirectCause, value))
					{
						this.Entity.CopyDirectCause = value;
						this.AddConditionalIsDirty();
						this.OnCopyDirectCauseChanged();
					}

					this.RaisePropertyChanged(() => this.CopyDirectCause);
				}
			}
		}

		public bool CopyRootCause
		{
			get { return this.Entity?.CopyRootCause ?? false; }
			set
			{
				if (this.Entity != null)
				{
					this.OnCopyRootCauseChanging(ref value);

					if (!Equals(this.Entity.CopyRootCause, value))
					{
						this.Entity.CopyRootCause = value;
						this.AddConditionalIsDirty();
						this.OnCopyRootCauseChanged();
					}

					this.RaisePropertyChanged(() => this.CopyRootCause);
				}
			}
		}

		public bool CopyInvestigationFinding
		{
			get { return this.Entity?.CopyInvestigationFinding ?? false; }
			set
			{
				if (this.Entity != null)
				{
					this.OnCopyInvestigationFindingChanging(ref value);

					if (!Equals(this.Entity.CopyInvestigationFinding, value))
					{
						this.Entity.CopyInvestigationFinding = value;
						this.AddConditionalIsDirty();
						this.OnCopyInvestigationFindingChanged();
					}

					this.RaisePropertyChanged(() => this.CopyInvestigationFinding);
				}
			}
		}

        private bool _copyAll;
        /// <summary>
        /// Plain backing fields that are not stored in the entity, so changing them never marks the
        /// view model dirty.
        /// </summary>
        private string _parentTypeId;
        private string _parentCategoryId;
        private string _childTypeId;
        private string _childCategoryId;

        /// <summary>
        /// Each Show flag starts false and is only switched on by SetCheckboxVisibility.
        /// </summary>
        private bool _showWitnessStatement;
        private bool _showInjuredStatement;
        private bool _showActions;
        private bool _showNotification;
        private bool _showShipFinding;
        private bool _showQuestionaire;
        private bool _showDirectCause;
        private bool _showRootCause;
        private bool _showInvFinding;

        /// <summary>
        /// Sets Show flags only to true and never back to false, so flags turned on by an earlier
        /// call stay on after ChildTypeId or ChildCategoryId changes. Unmatched type or category
        /// ids leave every flag as it was. The ids are compared to each code's key with string
        /// equality.
        /// </summary>
        public void SetCheckboxVisibility()
        {
            // The three audit categories below each enable all nine flags. A child category
            // matching none of them enables nothing.
            if (this.ChildTypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.InternalAuditNonConformitiesObservations))
            {
                if(this.ChildCategoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.NearMissAudit)) 
                {
                    ShowInjuredStatement = true;
                    ShowWitnessStatement = true;
                    ShowActions = true;
                    ShowNotification = true;
                    ShowShipFinding = true;
                    ShowQuestionaire = true;
                    ShowDirectCause = true;
                    ShowRootCause = true;
                    ShowInvFinding = true;
                }
                else if (this.ChildCategoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.ObservationAudit)) 
                {
                    ShowInjuredStatement = true;
                    ShowWitnessStatement = true;
                    ShowActions = true;
                    ShowNotification = true;
                    ShowShipFinding = true;
                    ShowQuestionaire = true;
                    ShowDirectCause = true;
                    ShowRootCause = true;
                    ShowInvFinding = true;
                }
                else if (this.ChildCategoryId == EnumsHelper.GetKeyValue(HazOccTypeCodes.NonConformityAudit))
                {
                    ShowInjuredStatement = true;
                    ShowWitnessStatement = true;
                    ShowActions = true;
                    ShowNotification = true;
                    ShowShipFinding = true;
                    ShowQuestionaire = true;
                    ShowDirectCause = true;
                    ShowRootCause = true;
                    ShowInvFinding = true;
                }
            }
            else if (this.ChildTypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.InvestigationReport))
            {
                ShowWitnessStatement = true;
                ShowActions = true;
                ShowNotification = true;
                ShowShipFinding = true;
                ShowQuestionaire = true;
                ShowDirectCause = true;
                ShowRootCause = true;
                ShowInvFinding = true;
            }
            else if (this.ChildTypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.MoccCorrectiveAction))
            {
                ShowWitnessStatement = true;
                ShowActions = true;
                ShowShipFinding = true;
                ShowDirectCause = true;
                ShowRootCause = true;
                ShowInvFinding = true;
            }
            else if (this.ChildTypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.IundReport))
            {
                //no copy feature for this category
            }
            else if (this.ChildTypeId == EnumsHelper.GetKeyValue(HazOccReportCodes.FahsReport))
            {
                // Only the notification section is offered for this report type.
                ShowNotification = true;
            }
        }

		/// <summary>
		/// Sets each of the nine Copy flags through its property, so each runs its Changing hook,
		/// dirty marking and PropertyChanged. It does not consult the Show flags, so hidden
		/// sections are set too; with no entity every assignment is ignored.
		/// </summary>
		private void OnCopyAllChanged(bool value)
		{
            this.CopyWitnessStatement = value;
            this.CopyInjuredPersonStatement = value;
            this.CopyAction = value;
            this.CopyNotification = value;
            this.CopyShipFinding = value;
            this.CopyQuestionaire = value;
            this.CopyDirectCause = value;
            this.CopyRootCause = value;
            this.CopyInvestigationFinding = value;
        }
        /// <summary>
        /// Hooks for the entity-backed setters; a hook with no implementing declaration is removed
        /// together with its calls.
        /// </summary>
        partial void OnChildReportIdChanging(ref string value);
        partial void OnChildReportIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnCopyWitnessStatementChanging(ref bool value);
        partial void OnCopyWitnessStatementChanged();
        partial void OnCopyInjuredPersonStatementChanging(ref bool value);
        partial void OnCopyInjuredPersonStatementChanged();
        partial void OnCopyActionChanging(ref bool value);
        partial void OnCopyActionChanged();
        partial void OnCopyNotificationChanging(ref bool value);
        partial void OnCopyNotificationChanged();
        partial void OnCopyShipFindingChanging(ref bool value);
        partial void OnCopyShipFindingChanged();
        partial void OnCopyQuestionaireChanging(ref bool value);
        partial void OnCopyQuestionaireChanged();
        partial void OnCopyDirectCauseChanging(ref bool value);
        partial void OnCopyDirectCauseChanged();
        partial void OnCopyRootCauseChanging(ref bool value);
        partial void OnCopyRootCauseChanged();
        partial void OnCopyInvestigationFindingChanging(ref bool value);
        partial void OnCopyInvestigationFindingChanged();

        /// <summary>
        /// Assigns and notifies on every set, without an equality check or dirty marking.
        /// </summary>
        public string ParentTypeId
        {
            get { return _parentTypeId; }
            set
            {
                _parentTypeId = value;
                RaisePropertyChanged(() => ParentTypeId);
            }
        }

        public string ParentCategoryId
        {
            get { return _parentCategoryId; }
            set
            {
                _parentCategoryId = value;
                RaisePropertyChanged(() => ParentCategoryId);
            }
        }

        /// <summary>
        /// Changing this does not rerun SetCheckboxVisibility; a caller must call it again for the
        /// Show flags to reflect the new type.
        /// </summary>
        public string ChildTypeId
        {
            get { return _childTypeId; }
            set
            {
                _childTypeId = value;
                RaisePropertyChanged(() => ChildTypeId);
            }
        }

        /// <summary>
        /// Consulted by SetCheckboxVisibility only when the child type is the internal audit code.
        /// </summary>
        public string ChildCategoryId
        {
            get { return _childCategoryId; }
            set
            {
                _childCategoryId = value;
                RaisePropertyChanged(() => ChildCategoryId);
            }
        }

        /// <summary>
        /// The Show properties notify on every assignment, so SetCheckboxVisibility raises one
        /// PropertyChanged per flag it sets, even when the flag was already true.
        /// </summary>
        public bool ShowWitnessStatement
        {
            get { return _showWitnessStatement; }
            set
            {
                _showWitnessStatement = value;
                RaisePropertyChanged(() => ShowWitnessStatement);
            }
        }

        public bool ShowInjuredStatement
        {
            get { return _showInjuredStatement; }
            set
            {
                _showInjuredStatement = value;
                RaisePropertyChanged(() => ShowInjuredStatement);
            }
        }

        public bool ShowActions
        {
            get { return _showActions; }
            set
            {
                _showActions = value;
                RaisePropertyChanged(() => ShowActions);
            }
        }

        public bool ShowNotification
        {
            get { return _showNotification; }
            set
            {
                _showNotification = value;
                RaisePropertyChanged(() => ShowNotification);
            }
        }

        public bool ShowShipFinding
        {
            get { return _showShipFinding; }
            set
            {
                _showShipFinding = value;
                RaisePropertyChanged(() => ShowShipFinding);
            }
        }

        public bool ShowQuestionaire
        {
            get { return _showQuestionaire; }
            set
            {
                _showQuestionaire = value;
                RaisePropertyChanged(() => ShowQuestionaire);
            }
        }

        public bool ShowDirectCause
        {
            get { return _showDirectCause; }
            set
            {
                _showDirectCause = value;
                RaisePropertyChanged(() => ShowDirectCause);
            }
        }

        public bool ShowRootCause
        {
            get { return _showRootCause; }
            set
            {
                _showRootCause = value;
                RaisePropertyChanged(() => ShowRootCause);
            }
        }

        public bool ShowInvFinding
        {
            get { return _showInvFinding; }
            set
            {
                _showInvFinding = value;
                RaisePropertyChanged(() => ShowInvFinding);
            }
        }
    }
}
