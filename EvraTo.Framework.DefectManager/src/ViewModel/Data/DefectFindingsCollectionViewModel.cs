/*
 * Holds the inspection findings linked to one defect work order on a vessel, loads them in Refresh
 * and lets the user link more through the link-finding wizard. LinkFindings opens the wizard with
 * this collection's ID as parent. Findings sent back over the messenger under that ID reach
 * AddFindings, which wraps the new ones and appends them. A row deleted through its OnDeleted
 * handler is either removed or flagged deleted. Refresh, deletions and range changes recount the
 * non-deleted rows into LinkedFindingsCount. Adding and deleting both mark the collection dirty,
 * may change the link button's visibility and fire OnChanged.
 */
namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.Model.Marine.Common;
    using EvraTo.Framework.Common.Model.Marine.DefectManager;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Resources;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.DefectManager;

    public class DefectFindingsCollectionViewModel : BaseEntityCollection<LinkedDefectFindingsResponseViewModel>
    {
        #region Public Fields

        /// <summary>
        /// Gets or sets delegate to refresh
        /// the intpector findings.
        /// </summary>
        public Action OnRefreshComplete;

        /// <summary>
        /// The on changed.
        /// </summary>
        public Action OnChanged;

        #endregion Public Fields

        #region Private Fields

        private string _vesselId;
        private string _vesselName;
        private string _defectWorkOrderId;
        /// <summary>
        /// Scratch list reused by AddFindings to gather new rows before a single AddRange.
        /// </summary>
        private List<LinkedDefectFindingsResponseViewModel> _list;
        private string _componentId;
        private string _parentComponentId;
        private string _systemAreaId;
        private int _linkedFindingsCount;
        private bool _isLinkButtonVisible;
        private bool _isCocRequired;
        private RelayCommand _linkFindingsCommand;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the linked findings count.
        /// </summary>
        public int LinkedFindingsCount
        {
            get
            {
                return this._linkedFindingsCount;
            }

            set
            {
                // OnRefreshComplete fires on every assignment, even when the count does not
                // change. Refresh therefore notifies twice: once through this setter during the
                // recount and once directly at its end.
                this.Set(() => this.LinkedFindingsCount, ref this._linkedFindingsCount, value);

                if (this.OnRefreshComplete != null)
                {
                    this.OnRefreshComplete.Invoke();
                }
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether link button is visible.
        /// </summary>
        public bool IsLinkButtonVisible
        {
            get
            {
                return this._isLinkButtonVisible;
            }

            set
            {
                this.Set(() => this.IsLinkButtonVisible, ref this._isLinkButtonVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether COC is required.
        /// </summary>
        public bool IsCocRequired
        {
            get
            {
                return this._isCocRequired;
            }

            set
            {
                this.Set(() => this.IsCocRequired, ref this._isCocRequired, value);
            }
        }

        /// <summary>
        /// Gets the link findings command.
        /// </summary>
        public RelayCommand LinkFindingsCommand
        {
            get
            {
                // CanLinkFindings returns true, so the command is never disabled.
                return this._linkFindingsCommand ?? (this._linkFindingsCommand = new RelayCommand(this.LinkFindings, this.CanLinkFindings));
            }
        }
        #endregion Public Properties

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectFindingsCollectionViewModel" /> class.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="dwoId">
        /// The dwo id.
        /// </param>
        /// <param name="vesselId">
        /// The vessel id.
        /// </param>
        /// <param name="vesselName">
        /// The vessel name.
        /// </param>
        /// <param name="isCocRequired">
        /// The flag indicates whether it is coc popup update.
        /// </param>
        /// <param name="componentId">
        /// The component id.
        /// </param>
        /// <param name="parentComponentId">
        /// The parent component id.
        /// </param>
        /// <param name="systemAreaId">
        /// The system area id.
        /// </param>
        public DefectFindingsCollectionViewModel(INavigationContext context, string dwoId, string vesselId, string vesselName, bool isCocRequired, string componentId, string parentComponentId, string systemAreaId)
                    : base(context)
        {
            // Registered with this collection's ID as the token, and LinkFindings sends the same
            // ID as ParentId. Messages carrying another token do not reach AddFindings.
            Messenger.Default.Register<List<InspectionFindingDetailSearchResponse>>(this, this.ID, this.AddFindings);
            this._vesselId = vesselId;
            this._vesselName = vesselName;
            this._defectWorkOrderId = dwoId;
            this._isCocRequired = isCocRequired;
            this._componentId = componentId;
            this._parentComponentId = parentComponentId;
            this._systemAreaId = systemAreaId;
            this._list = new List<LinkedDefectFindingsResponseViewModel>();
        }
        #endregion Protected Constructors

        #region Protected Methods

        /// <summary>
        /// The refresh.
        /// </summary>
        /// <returns>
        /// The refresh.
        /// </returns>
        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            var response = default(List<LinkedDefectFindingsResponse>);
            this.AddIsBusy();
            try
            {
                // Without both the defect work order id and the vessel id, no request is sent and
                // response stays null. The link button is then shown and the count becomes 0.
                if (!string.IsNullOrWhiteSpace(this._defectWorkOrderId) && !string.IsNullOrWhiteSpace(this._vesselId))
                {
                    var request = new LinkedDefectFindingsRequest
                    {
                        VesselId = this._vesselId,
                        RelatedToId = this._defectWorkOrderId,
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.INSPFND),
                        VlkAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.DWOASSINSPF)
                    };
                  
                    response = await this.VMService.DataService.SSDefectManagerAPI.GetLinkedInspectionDefectDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Each row gets OnDeletedFinding as its delete handler, so a deletion updates the
                // count, the dirty state and the link button.
                this.AddRange(response.Select(x => new LinkedDefectFindingsResponseViewModel(x, this.NavigationContext, this._vesselId, this._vesselName) { OnDeleted = this.OnDeletedFinding }));
            }
            else
            {
                // The button is only forced visible when nothing came back. A non-empty load
                // leaves its current value.
                this.IsLinkButtonVisible = true;
            }
            this.SetLinkedFindingsCount();
            if (this.OnRefreshComplete != null)
            {
                this.OnRefreshComplete.Invoke();
            }
        }

        /// <summary>
        /// The on collection range changed.
        /// </summary>
        /// <param name="action">
        /// The action.
        /// </param>
        /// <param name="items">
        /// The items.
        /// </param>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<LinkedDefectFindingsResponseViewModel> items)
        {
            // The count is recomputed before the base notification runs, so handlers already see
            // the new LinkedFindingsCount.
            this.SetLinkedFindingsCount();
            base.OnCollectionRangeChanged(action, items);
        }

        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Unregisters with the same message type, token and handler used in the constructor,
            // so no further wizard results reach this instance.
            Messenger.Default.Unregister<List<InspectionFindingDetailSearchResponse>>(this, this.ID, this.AddFindings);

            if (this.OnRefreshComplete != null)
            {
                this.OnRefreshComplete = null;
            }

            if (this.OnChanged != null)
            {
                this.OnChanged = null;
            }

            this._linkFindingsCommand = null;
            base.Cleanup();
        }
        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// The can link findings.
        /// </summary>
        /// <returns>
        /// Returns true if link findings button should be enabled else false.
        /// </returns>
        private bool CanLinkFindings()
        {
            return true;
        }

        private void LinkFindings()
        {
            var commonViewNavigationParameter = new CommonViewNavigationParameter
            {
                VesselId = this._vesselId,
                ParentId = this.ID,
                ParentSourceId = this._defectWorkOrderId,
                IsSingleSelect = true,
                ComponentId = !string.IsNullOrWhiteSpace(this._componentId) ? this._componentId : this._parentComponentId,
                SystemAreaId = this._systemAreaId,
                PopupOrigin = this._isCocRequired ? "Defect Details" : null
            };
            this.VMService.ModuleNavigationService.Common.NavigateCommonLinkFindingWizardView(this.NavigationContext, commonViewNavigationParameter);
        }

        /// <summary>
        /// The set linked findings count.
        /// </summary>
        public void SetLinkedFindingsCount()
        {
            // Counts rows not flagged deleted. Three rows with one deleted give 2, and no rows or
            // all rows deleted give 0.
            if (this.Items != null && this.Items.Any(x => !x.IsDeleted))
            {
                this.LinkedFindingsCount = this.Items == null || !this.Items.Any() ? 0 : this.Items.Count(x => !x.IsDeleted);
            }
            else
            {
                this.LinkedFindingsCount = 0;
            }
        }

        private void OnDeletedFinding(LinkedDefectFindingsResponseViewModel finding)
        {
            // Rows marked as add buttons are removed from the collection. Any other row stays in
            // Items and is only flagged deleted, so it drops out of the count but is still
            // present.
            if (finding != null && finding.IsAddButton)
            {
                this.Remove(finding);
            }
            else
            {
                finding.IsDeleted = true;
            }

            // AddIsDirty is called only while the collection is not yet dirty.
            if (!this.IsDirty)
            {
                this.AddIsDirty();
            }

            this.SetLinkedFindingsCount();

            // The link button reappears once the collection is empty or any row is flagged
            // deleted.
            if (this.Items != null && (this.Items.Count < 1 || this.Items.Any(x => x.IsDeleted)))
            {
                this.IsLinkButtonVisible = true;
            }

            if (this.OnChanged != null)
            {
                this.OnChanged.Invoke();
            }
        }

        /// <summary>
        /// Will add the selected findings and grid will be refresh with the details.
        /// </summary>
        /// <param name="findings">
        /// List of findings having details selected.
        /// </param>
        private void AddFindings(List<InspectionFindingDetailSearchResponse> findings)
        {
            if (findings != null && this.Items != null)
            {
                this._list.Clear();
                foreach (var x in findings)
                {
                    // Findings whose FindingId is already in Items are skipped, so selecting an
                    // already linked finding again adds no duplicate row.
                    if (this.Items.Any(y => y.FindingId == x.FindingId))
                    {
                        continue;
                    }

                    // Search fields are copied onto linked-finding fields as follows: ChapterRefNo
                    // becomes the inspection reference, VesRefNo the vessel reference, Type the
                    // category name and RiskAssessmentCategoryName the assigned-to name.
                    // ActionCount is converted to int for the action count.
                    var responseviewmodel = new LinkedDefectFindingsResponseViewModel(new LinkedDefectFindingsResponse
                    {
                        InspectionId = x.InspectionId,
                        FindingId = x.FindingId,
                        InspectionReferenceNo = x.ChapterRefNo,
                        VesselReferenceNo = x.VesRefNo,
                        CategoryName = x.Type,
                        Description = x.Description,
                        AssignedToName = x.RiskAssessmentCategoryName,
                        DueDate = x.DateDue,
                        InspectionTypeName = x.InspectionType,
                        ManageActionCount = Convert.ToInt32(x.ActionCount)
                    },
                    this.NavigationContext,
                    false)
                    {
                        OnDeleted = this.OnDeletedFinding,
                        IsAddButton = false
                    };

                    if (this._list.Count > 0)
                    {
                        this._list.Clear();
                    }

                    this._list.Add(responseviewmodel);
                }

                this.AddRange(this._list);

                // Adding at least one row hides the link button again.
                if (this.Items != null && this.Items.Count >= 1)
                {
                    this.IsLinkButtonVisible = false;
                }
            }

            // Dirty state and OnChanged are applied even when findings is null, so every message
            // received here marks the collection as changed.
            if (!this.IsDirty)
            {
                this.AddIsDirty();
            }

            if (this.OnChanged != null)
            {
                this.OnChanged.Invoke();
            }
        }

        #endregion Private Methods
    }
}
