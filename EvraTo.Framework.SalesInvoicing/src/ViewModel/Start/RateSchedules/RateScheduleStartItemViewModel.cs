/*
 * Builds the detail pane of the rate schedule start page. It loads the table attribute definitions
 * named "INVSRDETAIL" and then builds a tab set of an invoice issuing tab (selected) and a
 * recharge and precoding tab. It also exposes a row of navigation buttons and an export menu.
 * Refresh records the accounting company from the side-list wrapper, and AllScheduleExport sends
 * that company to the export service and keeps the returned request id. ReportCreated, subscribed
 * in the constructor and removed in Cleanup, reacts only to the queue response carrying that id by
 * opening the produced file and alerting the user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Common.Module.Messages;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.Common.Model;
using System.Diagnostics;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    public class RateScheduleStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Built on the first read of ViewActions and reused after that; Cleanup nulls it, so a
        /// later read would build a new collection.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _viewActions;

        private MenuItem _exportActions;

        private RechargeAndPrecodingTabViewModel _rechargeAndProcedingTabViewModel;

        private InvoiceIssuingTabViewModel _invoiceIssuingTabViewModel;

        /// <summary>
        /// Shared by both tabs as the same list instance; it stays null if the first load is
        /// cancelled, and in that case the tabs are built with null.
        /// </summary>
        private List<TableAttribute> _attributeDefinitionsForInvSRDetails;

        /// <summary>
        /// Holds the id of the accounting company chosen in the side list; it is null until Refresh
        /// receives an AccountingCompanyPreviewWrapperViewModel, and AllScheduleExport sends
        /// whatever value it holds.
        /// </summary>
        private string _selectedAccountingCompany;
        /// <summary>
        /// Holds the id returned by the last export request; ReportCreated compares each incoming
        /// ResponseId with it, so responses to other requests on the shared notification service
        /// are ignored.
        /// </summary>
        private string _reportRequestId;

        private RelayCommand _invoiceOperationsCommand;

        private RelayCommand _manageScheduleCommand;

        private RelayCommand _administrativeTools;

        private RelayCommand _salesInvoiceTemplateCommand;

        private RelayCommand _exportCommand;

        private RelayCommand _manageDescriptionOrderCommand;

        public SpecialisedObservableCollection<MenuItem> ViewActions
        {
            get
            {
                if (_viewActions == null)
                {
                    _viewActions = new SpecialisedObservableCollection<MenuItem>(GetAllActions());
                }
                return _viewActions;
            }
        }

        public MenuItem ExportActions
        {
            get
            {
                if (_exportActions == null)
                {
                    _exportActions = GetExportActions();
                }
                return _exportActions;
            }
        }

        /// <summary>
        /// Each command property creates its RelayCommand on first access and returns the same
        /// instance afterwards, so the menu items from GetAllActions and any view bindings share
        /// one command.
        /// </summary>
        public RelayCommand InvoiceOperationsCommand
        {
            get
            {
                if (_invoiceOperationsCommand == null)
                {
                    _invoiceOperationsCommand = new RelayCommand(NavInvoiceOperations);
                }
                return _invoiceOperationsCommand;
            }
        }

        public RelayCommand ManageScheduleCommand
        {
            get
            {
                if (_manageScheduleCommand == null)
                {
                    _manageScheduleCommand = new RelayCommand(NavManageSchedule);
                }
                return _manageScheduleCommand;
            }
        }
        public RelayCommand AdministrativeTools
        {
            get
            {
                if (_administrativeTools == null)
                {
                    _administrativeTools = new RelayCommand(NavAdministrativeTools);
                }
                return _administrativeTools;
            }
        }

        public RelayCommand SalesInvoiceTemplateCommand
        {
            get
            {
                if (_salesInvoiceTemplateCommand == null)
                {
                    _salesInvoiceTemplateCommand = new RelayCommand(NavSalesInvoiceTemplate);
                }
                return _salesInvoiceTemplateCommand;
            }
        }

        public RelayCommand ExportCommand
        {
            get
            {
                if (_exportCommand == null)
                {
                    _exportCommand = new RelayCommand(AllScheduleExport);
                }
                return _exportCommand;
            }
        }

        public RelayCommand ManageDescriptionOrderCommand
        {
            get
            {
                if (_manageDescriptionOrderCommand == null)
                {
                    _manageDescriptionOrderCommand = new RelayCommand(ManageDescriptionOrder);
                }
                return _manageDescriptionOrderCommand;
            }
        }


        /// <summary>
        /// Subscribing here means this instance receives every queue response from the notification
        /// service until Cleanup removes the handler; if the handler is not removed, the service
        /// keeps referencing this object.
        /// </summary>
        public RateScheduleStartItemViewModel(INavigationContext context)
            : base(context)
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and builds items only in
        /// design mode, so there is no event subscription to undo.
        /// </summary>
        public RateScheduleStartItemViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (base.IsInDesignMode)
            {
                InitialiseItems();
            }
        }

        /// <summary>
        /// Only a wrapper parameter changes the company; null or any other type leaves the previous
        /// company in place, and the parameter is always passed on to the base.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if(parameter != null && parameter is AccountingCompanyPreviewWrapperViewModel)
            {
                _selectedAccountingCompany = ((AccountingCompanyPreviewWrapperViewModel)parameter).AccountingCompanyId;
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Awaiting the attribute load first puts the list in place before base initialisation
        /// runs; being async void, the caller resumes at the first await, and only cancellation is
        /// caught inside GetAttributeValue.
        /// </summary>
        public async override void Initialise()
        {
            await GetAttributeValue();
            base.Initialise();
        }

        private async Task GetAttributeValue()
        {
            // The current token is released before a fresh one is obtained, so this load gets its
            // own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                // On cancellation the catch leaves the field as it was, which is null on the first
                // load.
                _attributeDefinitionsForInvSRDetails = await base.VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVSRDETAIL", token);
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// In design mode parameterless tabs are used; otherwise both tabs receive this view's
        /// navigation context and the loaded attribute list, with invoice issuing listed first and
        /// selected.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (base.IsInDesignMode)
            {
                return new TabCollectionViewModel(base.NavigationContext, new InvoiceIssuingTabViewModel()
                {
                    IsSelected = true,
                }, new RechargeAndPrecodingTabViewModel());
            }
            return new TabCollectionViewModel(base.NavigationContext, new InvoiceIssuingTabViewModel(base.NavigationContext, _attributeDefinitionsForInvSRDetails)
            {
                IsSelected = true,
            }, new RechargeAndPrecodingTabViewModel(base.NavigationContext, _attributeDefinitionsForInvSRDetails));
        }
        /// <summary>
        /// Builds five large buttons whose label and tooltip are the same text; Icon holds a
        /// resource key string, and two buttons share "InvoiceManagementGeometry".
        /// </summary>
        private List<MenuItem> GetAllActions()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Command = InvoiceOperationsCommand,
                    Label = "Invoice Operations",
                    ToolTip = "Invoice Operations",
                    DisplaySize = DisplaySize.Big,
                    Icon = "InvoiceManagementGeometry"
                },
                new MenuItem
                {
                    Command = ManageScheduleCommand,
                    Label = "Manage Schedule",
                    ToolTip = "Manage Schedule",
                    DisplaySize = DisplaySize.Big,
                    Icon = "ScheduleGeometry"
                },
                new MenuItem
                {
                    Command = AdministrativeTools,
                    Label = "Administrative Tools",
                    ToolTip = "Administrative Tools",
                    DisplaySize = DisplaySize.Big,
                    Icon = "WorkAndRestAdminGeometry"
                },
                new MenuItem
                {
                    Command = SalesInvoiceTemplateCommand,
                    Label = "Sales Invoice Template",
                    ToolTip = "Sales Invoice Template",
                    DisplaySize = DisplaySize.Big,
                    Icon = "InvoiceManagementGeometry"
                },
                new MenuItem
                {
                    Command = ManageDescriptionOrderCommand,
                    Label = "Manage Description Order",
                    ToolTip = "Manage Description Order",
                    DisplaySize = DisplaySize.Big,
                    Icon = "IssueGeometry"
                }
            };
        }
        /// <summary>
        /// Invoice operations, administrative tools and template navigation pass no context, while
        /// the schedule dialog and description order view receive this view's NavigationContext.
        /// </summary>
        private void NavInvoiceOperations()
        {
            base.VMService.ModuleNavigationService.SalesInvoicing.NavigateToInvoiceOperationsView(null);
        }

        private void NavManageSchedule()
        {
            base.VMService.ModuleNavigationService.SalesInvoicing.ManageScheduleDialog(base.NavigationContext);
        }
        private void NavAdministrativeTools()
        {
            base.VMService.ModuleNavigationService.SalesInvoicing.NavigateToAdministrativeToolView(null);
        }

        private void NavSalesInvoiceTemplate()
        {
            base.VMService.ModuleNavigationService.SalesInvoicing.NavigateToSalesInvoiceTemplateView(null);
        }

        /// <summary>
        /// The export menu is an unlabelled parent item whose only child is the "All Schedule
        /// Export" entry bound to ExportCommand.
        /// </summary>
        private MenuItem GetExportActions()
        {
            MenuItem menuItem = new MenuItem();
            menuItem.Items.Add(new MenuItem
            {
                Command = ExportCommand,
                Label = "All Schedule Export",
                ToolTip = "All Schedule Export",
                DisplaySize = DisplaySize.Big,
                Icon = "ExcelExportGeometry"
            });
            return menuItem;
        }

        /// <summary>
        /// Marks the view busy, replaces the cancellation token, and asks the accounts service to
        /// queue an Excel export for the selected company; RemoveIsBusy sits in finally, so the
        /// busy mark is cleared even when the request is cancelled or throws.
        /// </summary>
        private async void AllScheduleExport()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            try
            {
                _reportRequestId = await this.VMService.DataService.AccountsServiceCoreAPI.ProcessRateScheduleExcelExport(_selectedAccountingCompany, token);
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            
            // Three outcomes: a null id shows "No details found", an empty or whitespace id such
            // as "" shows the retry message, and any other id shows the queued message and leaves
            // the id in place for ReportCreated.
            if (_reportRequestId != null)
            {
                if (!string.IsNullOrWhiteSpace(this._reportRequestId))
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Report print request has been queued for processing.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Critical, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Critical, "No details found");
            }
        }

        /// <summary>
        /// Runs for every queue response on the notification service, and only a non-null message
        /// whose ResponseId equals the stored request id is handled.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            if (reportGenerationMessage != null && reportGenerationMessage.ResponseId == _reportRequestId)
            {
                // Success needs both the IsSuccess flag and an existing file at FilePath; a
                // successful response whose file is missing is reported as a failed export.
                if (reportGenerationMessage.IsSuccess && File.Exists(reportGenerationMessage.FilePath))
                {
                    Process.Start(reportGenerationMessage.FilePath);
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Information, "Report exported successfully.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Critical, "Report export failed.");
                }
            }
        }

        private void ManageDescriptionOrder()
        {
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToManageDescriptionOrderView(this.NavigationContext);
        }
        /// <summary>
        /// Cleans up and nulls each owned object that was created, then removes the event handler
        /// and finally runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_rechargeAndProcedingTabViewModel != null)
            {
                _rechargeAndProcedingTabViewModel.Cleanup();
                _rechargeAndProcedingTabViewModel = null;
            }

            if (_invoiceIssuingTabViewModel != null)
            {
                _invoiceIssuingTabViewModel.Cleanup();
                _invoiceIssuingTabViewModel = null;
            }

            if (_attributeDefinitionsForInvSRDetails != null)
            {
                _attributeDefinitionsForInvSRDetails.Clear();
                _attributeDefinitionsForInvSRDetails = null;
            }

            if (_viewActions != null)
            {
                _viewActions.Cleanup();
                _viewActions = null;
            }

            if (_exportActions != null)
            {
                _exportActions.Cleanup();
                _exportActions = null;
            }
            // This removal pairs with the subscription in the context constructor and stops
            // further export alerts from reaching this instance.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            base.Cleanup();
        }
    }
}
