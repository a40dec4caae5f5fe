/*
 * Lists the defect work orders linked to one source record and lets the user add, link and unlink
 * them. GetLinkedDefects loads the saved links from the vessel service, replaces the list, then
 * re-appends defects picked in the link dialog but not yet saved, which are kept in _addedItems.
 * The link command opens that dialog with callbacks that either reload after a save or hand back
 * the selected defects. The add action opens a component tree, and a messenger message keyed by
 * this.ID brings the chosen component back to open the add-defect form. OnRefreshComplete tells
 * the owner whenever the shown set changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Defect
{
    public class LinkedDefectCollectionViewModel : BaseEntityCollection<LinkedDefectWorkOrderDetailViewModel>
    {
        public Action OnRefreshComplete;
        private LinkDefectWorkOrderParameter _request;
        private string _vesselId;
        private LinkedModuleDetailRequest _linkedModuleRequest;
        /// <summary>
        /// Defects picked in the link dialog, kept across reloads so GetLinkedDefects can re-append
        /// them after clearing the list; created on the first pick and emptied only by Cleanup.
        /// </summary>
        private List<LinkedDefectWorkOrderDetailViewModel> _addedItems;

        #region Commands
        private bool _canLinkDefects;
        private RelayCommand _linkDefectCommand;

        /// <summary>
        /// Set once in the constructor from a security key permission and the only condition
        /// checked by LinkDefectCommand.
        /// </summary>
        public bool CanLinkDefects
        {
            get { return _canLinkDefects; }
            private set { _canLinkDefects = value; }
        }
        public RelayCommand LinkDefectCommand
        {
            get
            {
                // Created on first read; RaiseCommandChanges re-evaluates it only once it exists.
                return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(NavigateToLinkDefect, CanLinkDefect));
            }
        }
        #endregion

        public LinkedDefectCollectionViewModel(INavigationContext context, string vesselId,
            LinkDefectWorkOrderParameter request)
            : base(context)
        {
            // Both handlers use this.ID as the message token, so only messages sent with this
            // instance's ID reach them; Cleanup unregisters the same pairs.
            Messenger.Default.Register<Dictionary<string, object>>(this, this.ID, NavigateAddDefect);
            Messenger.Default.Register<bool>(this, this.ID, RefreshLinkedDefects);

            this._vesselId = vesselId;
            this._request = request;

            if (this._request != null)
            {
                this._linkedModuleRequest = this._request.LinkedModuleRequest;
            }

            // The permission is read once from the module service for a fixed security key and
            // stored; this instance does not read it again.
            this.CanLinkDefects = this.VMService.ModuleService.GetSecurityKey(null, "02D1AE79-46BC-4417-B4B9-BD2135B1AE45").Permission;
        }

        public LinkedDefectCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            await this.GetLinkedDefects();
        }

        protected override bool CanAdd()
        {
            return base.CanAdd();
        }

        /// <summary>
        /// Builds the component tree navigation parameters; ParentId carries this.ID, the same
        /// token under which the constructor registers NavigateAddDefect.
        /// </summary>
        protected override void ExecuteAdd()
        { 
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("VesselId", this._vesselId);
            param.Add("VesselName", this._request?.VesselName);
            param.Add("ChangeSystemArea", false);
            param.Add("ComponentSelectionMandatory", false);
            param.Add("SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Vessel));
            param.Add("ParentId", this.ID);

            // HazOccId, taken from the linked request's SourceId, is added only when the
            // association type is LookoutPosition.
            if (this._request.LinkedModuleRequest != null && this._request.LinkedModuleRequest.AssociationTypeId == EnumsHelper.GetKeyValue(VesselModuleAssociationType.LookoutPosition))
            {
                param.Add("HazOccId", this._request.LinkedModuleRequest.SourceId);
            }

            this.VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(this.NavigationContext, param);
        }

        protected override void RaiseCommandChanges()
        {
            if (this._linkDefectCommand != null)
            {
                this.LinkDefectCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public async Task GetLinkedDefects()
        {
            this.AddIsBusy();
            // A new token cancels a load still running, and Cleanup cancels this one.
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            List<LinkedDefectWorkOrderDetail> defects = null;

            try
            {
                // Without a linked request or with a blank VesselId no call is made, so defects
                // stays null and the list ends up holding only pending picks.
                if (this._linkedModuleRequest != null && !string.IsNullOrWhiteSpace(this._linkedModuleRequest.VesselId))
                {
                    defects = await this.VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectWorkOrders(this._linkedModuleRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancellation during the await means a newer load or Cleanup took over, so this
            // result is dropped and the list is left untouched.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Loaded items replace what the collection holds.
            this.Clear();
            if (defects != null && defects.Any())
            {
                // Saved links are built with false as the third constructor argument and take
                // their display flags from the request; unmapping one triggers a reload through
                // RefreshLinkedDefects, and RemoveItemOnUnmap only re-raises OnRefreshComplete.
                this.AddRange(defects.Select(defect => new LinkedDefectWorkOrderDetailViewModel(defect, this.NavigationContext, false)
                {
                    VesselId = this._vesselId,
                    AssociationTypeId = this._linkedModuleRequest.AssociationTypeId,
                    CanUnlinkCocDefect = this._request.CanUnlinkCocDefect,
                    IsFinalDelete = this._request.IsFinalDelete,
                    ShowUnlinkButton = this._request.ShowUnlinkButton,
                    ShowLinkTypeTag = this._request.ShowLinkTypeTag,
                    TagText = this._request.TagText,
                    ActionTitle = this._request.ActionTitle,
                    ShowActionTitle = this._request.ShowActionTitle,
                    OnDefectUnmapped = RefreshLinkedDefects,
                    RemoveItemOnUnmap = RaiseOnRefreshComplete
                }));
            }

            // After Clear, the pending picks in _addedItems are added back, so a reload does not
            // hide unsaved selections.
            this.AddNewlyLinkedDefects();
            this.RaiseOnRefreshComplete();
        }

        private void RaiseOnRefreshComplete()
        {
            if (this.OnRefreshComplete != null)
            {
                this.OnRefreshComplete();
            }
        }

        /// <summary>
        /// Reached from a row unmap, a saved mapping in the dialog and the bool message; only true
        /// starts a reload, through the base class's parameterless Refresh.
        /// </summary>
        private void RefreshLinkedDefects(bool refresh)
        {
            if (refresh)
            {
                this.Refresh();
            }
        }

        private bool CanLinkDefect()
        {
            return this.CanLinkDefects;
        }

        private void NavigateToLinkDefect()
        {
            this._request.Association = new VesModuleAssociationDetail()
            {
                SourceId = this._linkedModuleRequest.SourceId,
                SourceName = this._linkedModuleRequest.SourceName,
                RelatedTo = this._linkedModuleRequest.RelatedToName,
                AssociationTypeId = this._linkedModuleRequest.AssociationTypeId,
                VesId = this._vesselId
            };

            // The ids of all rows now held, deleted ones included, go to the dialog, or null when
            // the list is empty.
            this._request.DefectIds = this.Items != null && this.Items.Any() ? this.Items.Select(x => x.DefectId).ToList() : null;
            // A saved mapping reloads from the service, while a selection that is not yet saved
            // goes to AddDefectsToLink.
            this._request.OnDefectMappingSaved = RefreshLinkedDefects;
            this._request.OnDefectSelected = this.AddDefectsToLink;
            this.VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(this.NavigationContext, this._request);
        }

        private void AddDefectsToLink(object selectedDefects)
        { 
            // Anything other than a List of DefectWorkBasketResponseViewModel becomes null and
            // adds nothing, yet the pending picks are still merged and OnRefreshComplete is still
            // raised.
            List<DefectWorkBasketResponseViewModel> defects = selectedDefects as List<DefectWorkBasketResponseViewModel>;

            if (this._addedItems == null)
	        {
                this._addedItems = new List<LinkedDefectWorkOrderDetailViewModel>();
	        }

            if (defects != null && defects.Any())
            {
                // Each pick becomes a detail copied from the basket entity, with
                // CanUnlinkCocDefect set true; its unmap hook removes such rows locally instead of
                // reloading.
                this._addedItems.AddRange(defects.Select(defect =>
                {
                    LinkedDefectWorkOrderDetail item = new LinkedDefectWorkOrderDetail();
                    item.CurrentDueDate = defect.Entity.OriginalDueDate;
                    item.DefectId = defect.Entity.DwoId;
                    item.DefectNo = defect.Entity.DefectNumber;
                    item.DefectStatus = defect.Status;
                    item.DefectTitle = defect.Entity.DefectName;
                    item.PlannedFor = defect.Entity.SiteTypeDescription;
                    item.DefectCategory = defect.Entity.Category;
                    item.DalIdCocStatus = defect.Entity.DalIdCocStatus;
                    item.LinkedRequisitionCount = defect.Entity.RequisitionCount;

                    return new LinkedDefectWorkOrderDetailViewModel(item, this.NavigationContext)
                    {
                        VesselId = this._vesselId,
                        CanUnlinkCocDefect = true,
                        AssociationTypeId = this._linkedModuleRequest.AssociationTypeId,
                        ShowUnlinkButton = this._request.ShowUnlinkButton,
                        ShowLinkTypeTag = this._request.ShowLinkTypeTag,
                        TagText = this._request.TagText,
                        ActionTitle = this._request.ActionTitle,
                        ShowActionTitle = this._request.ShowActionTitle,
                        RemoveItemOnUnmap = this.RemoveItemOnUnmap
                    };
                }));
            }

            this.AddNewlyLinkedDefects();
            this.RaiseOnRefreshComplete();
        }

        private void AddNewlyLinkedDefects()
        {
            // Example: shown rows D1 (active) and D2 (deleted), pending D1, D2 and D3 with no
            // VmaId and not deleted; D1 is skipped as already shown, D2 and D3 are added. Pending
            // items that are deleted or carry a VmaId are never added.
            if (this._addedItems != null && this._addedItems.Any())
            {
                // Exclude the item that already exist in the list.
                IEnumerable<string> alreadyAddedIds = this.Items.Where(y => !y.IsDeleted).Select(x => x.DefectId);
                this.AddRange(this._addedItems.Where(x => !alreadyAddedIds.Contains(x.DefectId) && string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted));
            }
        }

        private void RemoveItemOnUnmap()
        {
            // Removes the rows that have no VmaId and are marked deleted, then lets the owner
            // recount.
            this.RemoveRange(this.Items.Where(x => string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted));
            this.RaiseOnRefreshComplete();
        }

        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            Dictionary<string, object> dataContext = parameter;

            if (dataContext != null)
            {
                // The message dictionary must hold both keys: a missing key throws, and
                // ComponentSelectionMandatory must hold a bool. A tree response of another type
                // becomes null and nothing opens.
                ComponentCategoryTreeResponseViewModel treeResponse = dataContext["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                bool componentSelectionMandatory = (bool)dataContext["ComponentSelectionMandatory"];
                string defectFormName = null;

                // The global DefectFormName is used when it is set; otherwise Constant.Tec01 is
                // used.
                if (this.VMService != null && this.VMService.ModuleService != null && this.VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.GlobalSettings.DefectFormName))
                {
                    defectFormName = this.VMService.ModuleService.GlobalSettings.DefectFormName;
                }
                else
                {
                    defectFormName = Constant.Tec01;
                }

                // The add-defect form opens only with a vessel id and a tree response; the linked
                // request's SourceId is passed along with the picked category and component.
                if (!string.IsNullOrWhiteSpace(this._vesselId) && treeResponse != null)
                {
                    this.VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID,
                                treeResponse.CategoryId, treeResponse.ComponentId,
                                this._vesselId, this._request.VesselName, null, defectFormName,
                                treeResponse.ParentComponentId, componentSelectionMandatory, false, this._request.LinkedModuleRequest.SourceId, null, false, false, false);
                }
            }
        }

        /// <summary>
        /// Unregisters exactly the handlers added in the constructor, so messages for this.ID stop
        /// reaching this instance.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, this.ID, NavigateAddDefect);
            Messenger.Default.Unregister<bool>(this, this.ID, RefreshLinkedDefects);

            if (this.OnRefreshComplete != null)
            {
                this.OnRefreshComplete = null;
            }

            if (this._request != null)
            {
                this._request = null;
            }

            if (this._addedItems != null)
            {
                this._addedItems.Clear();
                this._addedItems = null;
            }

            // With the field cleared, a later read of LinkDefectCommand builds a new command.
            this._linkDefectCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// The setter raises change notification; loads, the add action and the link dialog all
        /// read the same field.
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
    }
}
