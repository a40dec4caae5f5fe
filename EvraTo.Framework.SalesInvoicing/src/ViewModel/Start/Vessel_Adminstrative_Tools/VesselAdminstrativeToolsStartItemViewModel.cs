/*
 * Hosts the vessel administrative tools page for one accounting company, shown as a single
 * selected tab of basic line items. Refresh takes the selected company wrapper and loads that
 * company's full record into BaseParamater. It then passes the wrapper on to the base detail
 * refresh. InitialiseItems builds the tab collection, using the parameterless tab in design mode.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.Vessel_Adminstrative_Tools.BasicLineItems;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.Vessel_Adminstrative_Tools
{
    public class VesselAdminstrativeToolsStartItemViewModel : DetailViewModel
    {
        #region Properties

        private AccountingCompanyPreview _baseParamater;
        private AccountingCompanyPreviewWrapperViewModel _viewModel;

        public AccountingCompanyPreview BaseParamater
        {
            get { return _baseParamater; }
            set { Set(() => BaseParamater, ref _baseParamater, value); }
        }

        public AccountingCompanyPreviewWrapperViewModel ViewModel
        {
            get { return _viewModel; }
            set { Set(() => ViewModel, ref _viewModel, value); }
        }

        #endregion


        #region Constructor

        public VesselAdminstrativeToolsStartItemViewModel(INavigationContext context)
            : base(context)
        {

        }

        /// <summary>
        /// The designer path uses a design navigation context and calls Initialise only when
        /// IsInDesignMode is true.
        /// </summary>
        public VesselAdminstrativeToolsStartItemViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Initialise();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both branches return one tab marked selected; only the run-time branch passes the
        /// navigation context to it.
        /// </summary>
        protected override Common.Module.Patterns.INavigationChildCollection InitialiseItems()
        {
            if (IsInDesignMode)
            {
                return new Common.Module.Patterns.Tabs.TabCollectionViewModel(NavigationContext,
                            new Common.Module.Patterns.Tabs.TabItemViewModel[]   { new VesselBasicLineItemsTabViewModel()
                                                                                   { IsSelected = true } });
            }
            else
                return new Common.Module.Patterns.Tabs.TabCollectionViewModel(NavigationContext,
                                        new Common.Module.Patterns.Tabs.TabItemViewModel[]   { new VesselBasicLineItemsTabViewModel(NavigationContext)
                                                                                               { IsSelected = true } });
        }

        /// <summary>
        /// A parameter that is not a wrapper makes ViewModel null, which skips the company load,
        /// but base.Refresh is still called with null.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            ViewModel = (parameter as AccountingCompanyPreviewWrapperViewModel);

            if (ViewModel != null && ViewModel.Entity != null)
            {
                // Clearing the record first means the page never shows the previous company's data
                // while the new one loads. A cancelled call leaves it null.
                this.BaseParamater = null;

                // Releasing the old token before creating a new one separates this load from any
                // earlier load still running.
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
                try
                {
                    AddIsBusy();
                    BaseParamater = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(new GetAccountingCompanyByCoyIdRequest
                    {
                        AccountingCompanyId = ViewModel.Entity.AccountingCompanyId,
                        IsCalledFromAP = false
                    }, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            // Runs after the awaited load, so the base refresh receives the wrapper only once the
            // company record has arrived or the load was skipped.
            base.Refresh(ViewModel);
        }

        /// <summary>
        /// Drops both references before base cleanup; neither object is cleaned up here, only
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            if (BaseParamater != null)
            {
                BaseParamater = null;
            }
            if (ViewModel != null)
            {
                ViewModel = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
