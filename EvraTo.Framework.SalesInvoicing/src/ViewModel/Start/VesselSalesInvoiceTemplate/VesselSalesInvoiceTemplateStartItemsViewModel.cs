/*
 * Backs a side list of sales invoice templates. GetItems reads the status checkboxes of the
 * side-list filter, asks the accounts service for matching templates, wraps each one in a data
 * view model and selects the first. Refresh creates the filter once, giving it a callback that
 * reloads only the middle list, then refreshes the filter and the list. The Add, Edit and Copy
 * commands open dialogs and pass a context dictionary that holds the selected item and a
 * ParentRefresh action, which runs Refresh(null). The commands are created lazily and reused by
 * the menu items in AllActions, and Cleanup releases them along with the filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoiceTemplate
{
    public class VesselSalesInvoiceTemplateStartItemsViewModel : SideListViewModel<SalesInvoiceTemplateDataViewModel>
    {
        #region Fields

        private VesselAccountingCompanyStartItemsFilterViewModel _sideListFilter;
        private SpecialisedObservableCollection<MenuItem> _allActions;
        /// <summary>
        /// True means active templates only, false means inactive only, and null means all.
        /// GetItems passes this value unchanged to the service and mirrors it into Status.
        /// </summary>
        private bool? _isActiveStatus;
        private VesselSalesTemplateStatus _status;
        private GalaSoft.MvvmLight.Command.RelayCommand _addCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _copyCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _editCommand;

        #endregion

        #region Side List Filter

        /// <summary>
        /// Gets the side list filter.
        /// </summary>
        public VesselAccountingCompanyStartItemsFilterViewModel SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }
        public SpecialisedObservableCollection<MenuItem> AllActions
        {
            // Built on the first read from GetAllActions, so these menu items hold the command
            // instances that exist at that moment.
            get { return _allActions ?? (_allActions = new SpecialisedObservableCollection<MenuItem>(GetAllActions())); }
        }
        public VesselSalesTemplateStatus Status
        {
            get => _status;
            set => Set(() => Status, ref _status, value);
        }

        public GalaSoft.MvvmLight.Command.RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new GalaSoft.MvvmLight.Command.RelayCommand(AddSalesTemplate)); }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand CopyCommand
        {
            // The can-execute delegate returns true, so Copy is always enabled, even when nothing
            // is selected.
            get { return _copyCommand ?? (_copyCommand = new GalaSoft.MvvmLight.Command.RelayCommand(CopySalesTemplate, canCopySalesTemplate)); }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new GalaSoft.MvvmLight.Command.RelayCommand(EditSalesTemplate, canEditSalesTemplate)); }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Design-time constructor: in design mode it runs Refresh with a default parameter, which
        /// creates the filter and loads the list.
        /// </summary>
        public VesselSalesInvoiceTemplateStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Vessel Sales Invoicing")
        {
            if (IsInDesignMode)
            {
                Refresh(new EntityAccountingCompanyStartParameter());
            }
        }

        public VesselSalesInvoiceTemplateStartItemsViewModel(INavigationContext context)
            : base(context, "")
        {

        }

        #endregion
        #region Methods

        protected override async Task<ScrollResult<List<SalesInvoiceTemplateDataViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // The selection is cleared first so that, after a successful load, the check further
            // down picks the first item of the new list.
            SelectedItem = null;

            // All three levels must be non-null. Otherwise the service is never called and an
            // empty result is returned.
            if (SideListFilter != null && SideListFilter.Filter != null && SideListFilter.Filter.Filter != null)
            {
                var pagedAccounts = new List<Common.Model.Finance.SalesInvoiceTemplateData>();
                // True if any status group's first item is labelled "Active" and is checked,
                // otherwise false. Each group must have at least one entry in Items.
                this._isActiveStatus = SideListFilter.Status.Any(x => x.Items[0].Label == "Active" && x.Items[0].IsChecked);
                // A checked "All" entry overrides the Active check. For example, with both Active
                // and All checked, the value becomes null and Status becomes None.
                if (SideListFilter.Status.Any(x => x.MultiSelectItems[0].Label == "All" && x.MultiSelectItems[0].IsChecked))
                {
                    this._isActiveStatus = null;
                }

                if (_isActiveStatus.HasValue && _isActiveStatus == true)
                {
                    Status = VesselSalesTemplateStatus.Active;
                }
                else if (_isActiveStatus.HasValue && _isActiveStatus == false)
                {
                    Status = VesselSalesTemplateStatus.InActive;
                }
                else
                {
                    Status = VesselSalesTemplateStatus.None;
                }

                try
                {
                    // A cancelled request is swallowed. pagedAccounts then stays an empty list, so
                    // the else branch below clears the selection.
                    pagedAccounts = await this.VMService.DataService.AccountsServiceCoreAPI.GetSalesTemplateSideList(this._isActiveStatus, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (pagedAccounts != null && pagedAccounts.Any())
                {
                    var items = pagedAccounts.Select(x => new SalesInvoiceTemplateDataViewModel(x, this.NavigationContext)).ToList();

                    if (SelectedItem == null && items != null)
                    {
                        SelectedItem = items.FirstOrDefault();
                    }

                    // Every template returned by the service goes into one ScrollResult. The
                    // request's paging values are not consulted.
                    return new ScrollResult<List<SalesInvoiceTemplateDataViewModel>>(items, 1, items.Count(), 1, 1);
                }
                else
                {
                    // Reached when the service returns nothing or the call was cancelled. The
                    // selection change is raised explicitly so dependants see the cleared item.
                    this.SelectedItem = null;
                    this.OnSelectedItemChanged();
                }
                
            }
            return ScrollResult<List<SalesInvoiceTemplateDataViewModel>>.EmptyResult();
        }

        public override void Refresh(object parameter)
        {
            // A null or wrongly typed parameter is replaced by a default one, which lets
            // RefreshSideData pass null.
            var vesselParameter = (parameter as EntityAccountingCompanyStartParameter) ?? new EntityAccountingCompanyStartParameter();

            if (SideListFilter == null)
            {
                // The filter is created only once. Its callback goes to RefreshMiddleList, so
                // later filter changes reload the list without passing through this override
                // again.
                SideListFilter = new VesselAccountingCompanyStartItemsFilterViewModel(this.NavigationContext, vesselParameter, param => RefreshMiddleList(param));
            }

            // The filter is refreshed with the same parameter before the list itself is reloaded.
            SideListFilter.Refresh(vesselParameter);

            base.Refresh(vesselParameter);
        }

        private void RefreshMiddleList(EntityAccountingCompanyStartParameter parameter)
        {
            // Calls the base Refresh directly, skipping this class's override, so the filter is
            // not refreshed or recreated.
            base.Refresh(parameter);
        }

        private void RefreshSideData()
        {
            // Handed to the dialogs as ParentRefresh. The null argument is turned into a default
            // parameter by Refresh.
            Refresh(null);
        }
        private void AddSalesTemplate()
        {
            var context = new Dictionary<string, object>()
            {
                { "ParentRefresh", new Action(RefreshSideData) }
            };

            // Adding opens the same dialog as editing, but the context has no "Selected" entry.
            this.VMService.ModuleNavigationService.SalesInvoicing.AddEditVesselSaleTemplateDialogView(this.NavigationContext, context);
        }

        private bool canCopySalesTemplate()
        {
            return true;
        }

        private void CopySalesTemplate()
        {

            if (canCopySalesTemplate())
            {
                // SelectedItem can be null here when the last load returned no templates.
                var context = new Dictionary<string, object>()
                {
                    { "Selected", this.SelectedItem },
                    { "ParentRefresh", new Action(RefreshSideData) }
                };

                this.VMService.ModuleNavigationService.SalesInvoicing.CopyVesselSaleTemplateDialogView(this.NavigationContext, context);

            }
        }
        private bool canEditSalesTemplate()
        {
            return true;
        }

        private void EditSalesTemplate()
        {
            var context = new Dictionary<string, object>()
            {
                { "Selected", this.SelectedItem },
                { "ParentRefresh", new Action(RefreshSideData) }
            };

            // Edit passes the current selection, which may be null, together with the refresh
            // callback.
            this.VMService.ModuleNavigationService.SalesInvoicing.AddEditVesselSaleTemplateDialogView(this.NavigationContext, context);
        }

        /// <summary>
        /// The order here sets the menu order: Add, then Edit, then Copy.
        /// </summary>
        private List<MenuItem> GetAllActions()
        {
            var menuActionCollection = new List<MenuItem>();
            menuActionCollection.AddRange(GetAddActions());
            menuActionCollection.AddRange(GetCopyDeleteActions());
            return menuActionCollection;
        }

        private IEnumerable<MenuItem> GetAddActions()
        {
            return new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "Add", ToolTip = "Add" , Icon = "PlusGeometry",
                    Command = this.AddCommand, DisplaySize = DisplaySize.MediumOrLarge
                },
            };
        }

        private IEnumerable<MenuItem> GetCopyDeleteActions()
        {
            return new List<MenuItem>()
            {
                 new MenuItem()
                {
                    Label = "Edit", ToolTip = "Edit" , Icon = "EditGeometry",
                    Command = this.EditCommand, DisplaySize = DisplaySize.MediumOrLarge
                },
                new MenuItem()
                {
                    Label = "Copy", ToolTip = "Copy" , Icon = "CopyGeometry",
                    Command = this.CopyCommand, DisplaySize = DisplaySize.MediumOrLarge
                }
                
            };
        }

        /// <summary>
        /// The filter is cleaned up before its reference is dropped. The commands are nulled, so a
        /// later read of AddCommand, CopyCommand or EditCommand creates new instances.
        /// </summary>
        public override void Cleanup()
        {
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            _addCommand = null;
            _copyCommand = null;
            _editCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
