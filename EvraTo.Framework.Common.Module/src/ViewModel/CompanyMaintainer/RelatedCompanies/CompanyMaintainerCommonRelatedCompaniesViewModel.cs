/*
 * Runs the Related Companies tab of the company maintainer, which shows the current company's
 * relation tree and lets the user add a parent, open child mapping or delete a selected relation.
 * Refresh stores the incoming parameter, sets the company id and read-only flag, reloads the tree
 * and re-evaluates the commands. Link and delete actions read the selected node from that tree,
 * call the purchasing data service, and then refresh again so the tree shows the change. The
 * stored parameter is shared by OnSelected, RelationChanged and LinkCompany, so Refresh must have
 * run with a non-null entity before those can reload anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.RelatedCompanies
{
    public partial class CompanyMaintainerCommonRelatedCompaniesViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        #region Properties
        /// <summary>
        /// Set from the parameter's IsFromCompanyMaintainer in Refresh; when true, every command's
        /// CanExecute returns false.
        /// </summary>
        private bool _isReadOnly;

        /// <summary>
        /// Last parameter accepted by Refresh, reused to reload the tab after a link or relation
        /// change and to set the URL when the tab is selected again.
        /// </summary>
        private CompanyMaintainerParameterWrapper _currentParameter;

        /// <summary>
        /// Holds every CompanyTypeEnum value, passed to both lookups so no company type is filtered
        /// out.
        /// </summary>
        private List<CompanyTypeEnum> _companiesTypes;

        private CommonRelatedCompanyFilterItem _relatedCompanies;

        /// <summary>
        /// Tree node the delete command acts on; its Entity.Identifier is the relation id sent to
        /// the service.
        /// </summary>
        private FilterItemTree<UserMenuItem> _selectedItem;
        #endregion

        #region Commands
        private RelayCommand _linkParentCommand;
        public RelayCommand LinkParentCommand
        {
            get
            {
                return _linkParentCommand ?? (_linkParentCommand = new RelayCommand(LinkParent, CanLinkParent));
            }
        }


        private RelayCommand _linkChildCommand;
        public RelayCommand LinkChildCommand
        {
            get
            {
                return _linkChildCommand ?? (_linkChildCommand = new RelayCommand(LinkChild, CanLinkChild));
            }
        }


        private RelayCommand _deleteRelationCommand;
        public RelayCommand DeleteRelationCommand
        {
            get
            {
                return _deleteRelationCommand ?? (_deleteRelationCommand = new RelayCommand(DeleteRelation, CanDeleteRelation));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CompanyMaintainerCommonRelatedCompaniesViewModel class.
        /// </summary>
        public CompanyMaintainerCommonRelatedCompaniesViewModel(INavigationContext navigationContext)
          : base(navigationContext, "RELATED COMPANIES")
        {
            // The tree is created here but loads nothing until Refresh gives it a CompanyId.
            RelatedCompanies = new CommonRelatedCompanyFilterItem(NavigationContext);
            _companiesTypes = new List<CompanyTypeEnum>();
            _companiesTypes.AddRange(Enum.GetValues(typeof(CompanyTypeEnum)) as CompanyTypeEnum[]);
        }

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the CompanyMaintainerCommonRelatedCompaniesViewModel class.
        /// </summary>
        public CompanyMaintainerCommonRelatedCompaniesViewModel()
            : base(Services.Default.NavigationContext.DesignContext(), "RELATED COMPANIES")
        {
            // The design-time constructor builds the tree only for the designer and leaves the
            // company-type list null.
            if (IsInDesignMode)
            {
                RelatedCompanies = new CommonRelatedCompanyFilterItem(NavigationContext);
            }
        }
        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// Re-evaluates only the delete command, because only its CanExecute depends on the
        /// selected node.
        /// </summary>
        private void RaiseCommandChanges(FilterItemTree<UserMenuItem> selectedItem)
        {
            if (_deleteRelationCommand != null) { _deleteRelationCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Opens the company lookup; the picked company comes back through the
        /// LinkParent(CompanySearchResponse) overload registered as the selection handler.
        /// </summary>
        private void LinkParent()
        {
            var parameters = new CompanyLookupParameters();
            parameters.CompanyTypes = _companiesTypes;
            parameters.OnSelectedCompanyChange += LinkParent;
            VMService.ModuleNavigationService.Common.NavigateCompanyLookupView(NavigationContext, parameters);
        }

        /// <summary>
        /// Links the company picked in the lookup as the parent of this company.
        /// </summary>
        private void LinkParent(CompanySearchResponse company)
        {
            if (company != null)
            {
                LinkCompany(new List<CompanySearchResponse> { company }, true);
            }
        }

        /// <summary>
        /// Opens the child-mapping view for the node selected in the tree; the view reports changes
        /// back through RelationChanged.
        /// </summary>
        private void LinkChild()
        {
            var parameters = new CompanyLookupParameters();
            parameters.CompanyTypes = _companiesTypes;
            var id = "";
            // Walks the tree from its first root; if no node is selected, id stays empty. First
            // throws when RelatedCompanies has no items.
            GetSelectedCompanyFromTree(RelatedCompanies.First(), ref id);
            parameters.SelectedCompanyId = id;
            parameters.OnCompanyRelationChange = RelationChanged;
            VMService.ModuleNavigationService.Common.NavigateCompanyChildMappingView(NavigationContext, parameters);
        }

        private void DeleteRelation()
        {
            VMService.DialogService.Confirm("Are you sure you want to delete the relation?", DeleteParentRelationConfirmation);
        }

        /// <summary>
        /// A null or false answer from the confirm dialog leaves the relation untouched.
        /// </summary>
        private void DeleteParentRelationConfirmation(bool? isConfirm)
        {
            if (isConfirm.HasValue && isConfirm.Value == true)
            {
                DeleteCompanyRelation();
            }
        }

        /// <summary>
        /// Deletes the relation of the selected node and reloads the tree on success.
        /// </summary>
        private async Task DeleteCompanyRelation()
        {
            // Checked again because the selection or read-only flag may have changed while the
            // confirmation dialog was open.
            if (CanDeleteRelation())
            {
                // Releasing before creating ties this delete to a new token and releases the
                // previous one.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.PurchasingDataserviceAPI.DeleteCompanyRelation(SelectedItem.Entity.Identifier,token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves response null, so cancellation also ends in the error
                // alert.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Relation deleted successfully.");
                    if (RelatedCompanies != null)
                    {
                        RelatedCompanies.Refresh();
                    }
                }else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Relation could not be deleted.");
                }
            }
        }

        /// <summary>
        /// Delete needs a selected node with a non-blank identifier and a tab that is not
        /// read-only.
        /// </summary>
        private bool CanDeleteRelation()
        {
            return SelectedItem != null && SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(SelectedItem.Entity.Identifier) && !_isReadOnly;
        }

        private bool CanLinkParent()
        {
            return !_isReadOnly;
        }

        private bool CanLinkChild()
        {
            return !_isReadOnly;
        }

        /// <summary>
        /// Saves a new relation between the company selected in the tree and the first company in
        /// the list. An empty saveOutcome means success; any other text is shown as the failure
        /// reason.
        /// </summary>
        private async void LinkCompany(List<CompanySearchResponse> selectedCompany, bool isParent)
        {
            var saveOutcome = "";
            var companyToLinkId = new List<string>();
            foreach (var company in selectedCompany)
            {
                companyToLinkId.Add(company.CompanyId);
            }
            try
            {
                AddIsBusy();
                var selectedCompanyIdFromTree = "";
                // The company selected in the tree becomes CompanyId of the request, and the
                // looked-up company becomes its parent.
                GetSelectedCompanyFromTree(RelatedCompanies.First(), ref selectedCompanyIdFromTree);
                var token = new CancellationToken();
                if (isParent)
                {
                    var request = new InsertParentCompanyRequest
                    {
                        CompanyId = selectedCompanyIdFromTree ,
                        ParentCompanyId = companyToLinkId[0],
                        RelationType = EvraTo.DataServices.Shared.Enumerations.Purchasing.CompanyRelationType.Asset
                    };
                    // The service returns a message string; an empty result is treated as a
                    // successful save.
                    saveOutcome = await VMService.DataService.PurchasingDataserviceAPI.InsertParentCompany(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Gives cancellation a non-empty outcome so it is reported as a failed save, not a
                // success.
                saveOutcome = "Operation Cancelled";
            }

            RemoveIsBusy();

            // On success the whole tab is reloaded from the stored parameter, which also re-reads
            // the read-only flag.
            if (string.IsNullOrWhiteSpace(saveOutcome))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("{0} saved successfully", "Link Company"));
                Refresh(_currentParameter);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Link Company") + " - " + saveOutcome);
            }
        }

        /// <summary>
        /// Depth-first search for the selected node: each node is checked first, and its children
        /// are visited only while identifier is still empty. For example, root and child A
        /// unselected with grandchild B selected gives B's Identifier.
        /// </summary>
        private void GetSelectedCompanyFromTree(FilterItemTree<UserMenuItem> treeItem, ref string identifier)
        {
            if (treeItem.IsSelected)
                identifier = treeItem.Entity.Identifier;

            if (string.IsNullOrEmpty(identifier))
            {
                foreach (var subItem in treeItem.Items)
                {
                    GetSelectedCompanyFromTree(subItem, ref identifier);
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Re-evaluates all three commands after Refresh changes the read-only flag.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_linkChildCommand != null) { _linkChildCommand.RaiseCanExecuteChanged(); }
            if (_linkParentCommand != null) { _linkParentCommand.RaiseCanExecuteChanged(); }
            if (_deleteRelationCommand != null) { _deleteRelationCommand.RaiseCanExecuteChanged(); }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// A null parameter or entity is ignored, so the tab keeps showing the previous company.
        /// </summary>
        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            if (parameter != null && parameter.Entity != null)
            {
                _currentParameter = parameter;
                CallSetURL(parameter);
                CompanyId = parameter.Entity.CmpId;
                RelatedCompanies.CompanyId = CompanyId;
                _isReadOnly = parameter.IsFromCompanyMaintainer;
                // Reloads the tree after its CompanyId is set, so it reads the new company's
                // relations.
                RelatedCompanies.Refresh();
                RaiseCommandChanges();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Sets the URL again for the stored company each time the tab is reselected.
        /// </summary>
        protected override void OnSelected()
        {
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                CallSetURL(_currentParameter);
            }
            base.OnSelected();
        }

        /// <summary>
        /// Allows to memory for garbage collection.
        /// </summary>
        public override void Cleanup()
        {
            // Clears and cleans the tree before dropping it, so its items release their own
            // resources.
            if (RelatedCompanies != null)
            {
                RelatedCompanies.Clear();
                RelatedCompanies.Cleanup();
                RelatedCompanies = null;
            }

            if (_companiesTypes != null)
            {
                _companiesTypes.Clear();
                _companiesTypes = null;
            }

            // Commands are nulled so the lazy getters would build new ones if used after cleanup.
            _linkParentCommand = null;
            _linkChildCommand = null;
            _deleteRelationCommand = null;

            _currentParameter = null;

            base.Cleanup();
        }
        #endregion

        private string _companyId;

        /// <summary>
        /// Gets or sets the company whose related companies are shown.
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public CommonRelatedCompanyFilterItem RelatedCompanies
        {
            get { return _relatedCompanies; }
            set
            {
                _relatedCompanies = value;
                RaisePropertyChanged(() => RelatedCompanies);
            }
        }

        public FilterItemTree<UserMenuItem> SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(() => SelectedItem);
            }
        }

        /// <summary>
        /// A changed company relation reloads the tab for the current company.
        /// </summary>
        private void RelationChanged()
        {
            Refresh(_currentParameter);
        }
    }
}
