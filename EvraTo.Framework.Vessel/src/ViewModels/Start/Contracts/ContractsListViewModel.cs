using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Crew.Enumeration;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EnumMetadataCache = EvraTo.Framework.Common.Module.Helper.Crew.EnumMetadataCache;
using CrewServiceDetailResponse = EvraTo.Framework.Common.Model.Crew.CrewServiceDetailResponse;
using VM = EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Contracts
{
    /// <summary>
    /// ViewModel for displaying a list of contracts.
    /// </summary>
    public class ContractsListViewModel : BaseEntityCollection<ContractSupplierTypeResponseViewModel>
    {
        private VM.VesselDashboard.VesselPreviewViewModel _parameter;
        private ContractSupplierTypeResponseViewModel _selectedItem;
        private Boolean _isAuthorizeVisible;


        private RelayCommand _authorizeCommand;
        public RelayCommand AuthorizeCommand
        {
            get
            {
                return _authorizeCommand ?? (_authorizeCommand = new RelayCommand(Authorize, canAuthorize));
            }
        }

        private RelayCommand<ContractSupplierTypeResponseViewModel> _navigateOrderCommand;
        public RelayCommand<ContractSupplierTypeResponseViewModel> NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<ContractSupplierTypeResponseViewModel>(ViewOrder));
            }
        }


        /// <summary>
        /// Initialises a new instance of the <see cref="ContractsListViewModel"/> class with the specified navigation context and vm preview model.
        /// </summary>
        /// <param name="navigationContext">The navigation context for the view model.</param>
        /// <param name="parameter">The vm preview model to be displayed.</param>
        public ContractsListViewModel(INavigationContext navigationContext, VM.VesselDashboard.VesselPreviewViewModel parameter)
            : base(navigationContext)
        {
            _parameter = parameter;
            // Messages sent with this instance's ID as token trigger a refresh; Cleanup
            // unregisters the handler.
            Messenger.Default.Register<string>(this, ID, RefreshList);
            Refresh();
        }

        /// <summary>
        /// This Constructor is used in Design Mode Only
        /// </summary>
        public ContractsListViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                // The last non-null selection is kept, so a refresh that briefly clears
                // SelectedItem can restore it afterwards.
                _selectedItem = SelectedItem;
            }

            RaiseCommandChanges();

            base.OnSelectedItemChanged();
        }

        protected override Boolean CanEdit()
        {
            // Check if the current user has the required permission and if the selected item is not null
            return (VMService.ModuleService.GetSecurityKey("Vessel",
                       "5DC983EC-254C-41E8-8CF2-818F1B21A42D").Permission &&
                    SelectedItem != null &&
                    SelectedItem.Entity != null);
        }

        protected override Boolean CanDelete()
        {
            // Check if the current user has the required permission
            return (VMService.ModuleService.GetSecurityKey("Vessel",
                       "5DC983EC-254C-41E8-8CF2-818F1B21A42D").Permission && IsSupplierAttached());
        }

        protected override async Task ExecuteDelete(ContractSupplierTypeResponseViewModel item)
        {
            // Ask the user to confirm detaching the selected supplier
            VMService.DialogService.Confirm("Are you sure to detach selected supplier?", CanDetachSupplier);
        }

        protected override void ExecuteEdit(ContractSupplierTypeResponseViewModel item)
        {
            if (item != null && item.Entity != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationEditContractSupplier(NavigationContext, _parameter?.Id, item.Entity.CstId, item.Entity.VcsId, ID);
            }
        }


        /// <summary>
        /// Refreshes the view model.
        /// </summary>
        /// <param name="token">CancellationToken</param>
        /// <returns>Task</returns>
        protected override async Task Refresh(CancellationToken token)
        {
            if (_parameter != null && _parameter.Entity != null)
            {
                // Make a ContractSupplierTypeRequest to retrieve contract supplier details based on the Vessel Id.
                ContractSupplierTypeRequest request = new ContractSupplierTypeRequest()
                {
                    VesselId = _parameter.Entity.Id
                };

                //Call the data service to fetch the contract supplier detail.
                var items = await VMService.DataService.VesselServiceCoreAPI.GetVesselContractSupplierDetail(request, token);

                // Check if the response is not null and contains some data.
                if (items != null && items.Any())
                {
                    // Add the fetched items to the collection after converting into ContractSupplierTypeResponseViewModel.
                    this.AddRange(items.Select(x => new ContractSupplierTypeResponseViewModel(x, NavigationContext)).ToList());
                }

                // If there is a selected item, find and set it again after refreshing the list.
                if (_selectedItem != null)
                {
                    // Matching is by CstId, not by object reference, because a refresh builds new
                    // item view models; if no item matches, the selection becomes null.
                    SelectedItem = this.Items.Where(x => x.Entity != null && _selectedItem.Entity != null && x.Entity.CstId == _selectedItem.Entity.CstId).FirstOrDefault();
                }
                else
                {
                    // Check if the parameter (VcsId) is provided, find and set the item to the selected item.
                    if (!string.IsNullOrEmpty(_parameter.VcsId))
                    {
                        // VcsId from the dashboard parameter preselects a supplier only when
                        // nothing has been selected before in this instance.
                        SelectedItem = Items.Where(x => x.Entity != null && !string.IsNullOrEmpty(x.Entity.VcsId) &&
                                x.Entity.VcsId == _parameter.VcsId)
                            .FirstOrDefault();
                    }
                    //Otherwise, set first item as selected item.
                    else
                    {
                        SelectedItem = Items.FirstOrDefault();
                    }
                }
            }
        }

        /// <summary>
        /// Initialise context menu
        /// </summary>
        /// <returns>Menu Items to be displayed on right click</returns>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menuItems = new List<MenuItem>();

            // Add the menu item for editing.
            menuItems.Add(new MenuItem()
            {
                Label = "Edit",
                Command = EditCommand,
                Icon = new ResourceIcon("EditGeometry"),
                EllipseSize = 15,
            });

            menuItems.Add(new MenuItem()
            {
                Label = "Detach Supplier",
                Command = DeleteCommand,
                Icon = new ResourceIcon("DeleteGeometry"),
                EllipseSize = 16,
            });

            // The Authorise entry is added only for users holding this permission key; the command
            // also checks the key again.
            if (VMService.ModuleService.GetSecurityKey("Vessel",
                       "F4F2312D-77DA-4056-8E8B-E9FAEBAB471C").Permission)
            {
                menuItems.Add(new MenuItem()
                {
                    Label = ("Authorise"),
                    Command = AuthorizeCommand,
                    Icon = new ResourceIcon("AuthorisedGeometry"),
                    EllipseSize = 16,
                });
            }

            return menuItems;
        }

        protected override void RaiseCommandChanges()
        {
            if (_authorizeCommand != null)
            {
                _authorizeCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void ViewOrder(ContractSupplierTypeResponseViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.CoyId) && !string.IsNullOrWhiteSpace(selectedItem.OrderNo))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedItem.OrderNo, selectedItem.CoyId);


            }
        }

        /// <summary>
        /// Check if the Supplier Approval Process is to be triggerd or not
        /// </summary>
        /// <returns></returns>
        public bool canAuthorize()
        {
            // Authorise applies only to unauthorised Purchasing suppliers that require a rolling
            // PO and have company, account and currency set; any of these missing disables the
            // command.
            return ((SelectedItem != null && SelectedItem.Area == "Purchasing") && VMService.ModuleService.GetSecurityKey("Vessel",
                       "F4F2312D-77DA-4056-8E8B-E9FAEBAB471C").Permission && !String.IsNullOrWhiteSpace(this.SelectedItem.CompanyName) && !String.IsNullOrWhiteSpace(this.SelectedItem.AccId) && !String.IsNullOrWhiteSpace(this.SelectedItem.CurrenyId) &&
                    this.SelectedItem.IsRollingPoRequired.HasValue && this.SelectedItem.IsRollingPoRequired.Value == true &&
                   this.SelectedItem.Authorised == false);
        }

        /// <summary>
        /// Trigger Supplier authorise view
        /// </summary>
        public void Authorize()
        {
            // _selectedItem is used rather than SelectedItem, so the last chosen supplier is
            // authorised even if the current selection was cleared.
            if (_selectedItem != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("VesselId", _parameter?.Id);
                parameters.Add("ContractSupplierTypeId", _selectedItem.CstId);
                parameters.Add("VesselContractSupplierId", _selectedItem.VcsId);
                // ParentId is this list's ID, the same token the messenger registration uses, so
                // the authorise screen can message back to refresh this list.
                parameters.Add("ParentId", ID);
                parameters.Add("IsViewOnly", false);


                VMService.ModuleNavigationService.Common.VesselNavigationAuthorizeContractSupplier(NavigationContext, parameters);
            }
        }


        private void RefreshList(string message)
        {
            this.Refresh();
        }

        // Determines whether the supplier is attached based on the selected supplier details
        private bool IsSupplierAttached()
        {
            bool response = false;

            // Checks if a supplier is selected and if it has valid entity 
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                // A supplier counts as attached only when its entity has a non-empty CmpId; detach
                // stays disabled otherwise.
                response = (!string.IsNullOrEmpty(SelectedItem.Entity.CmpId));
            }

            return response;
        }

        // Decides whether the user can detach the supplier
        private void CanDetachSupplier(bool? result)
        {
            if (result == true)
            {
                // The detach is started without awaiting, because the confirm callback returns
                // void; errors inside DetachSupplier do not reach this caller.
                _ = DetachSupplier();
            }
        }

        // This function handles the detachment of the supplier
        private async Task DetachSupplier()
        {
            this.AddIsBusy();

            // Any earlier token is released before a new one is made, so a detach started while
            // another request is running works against its own token.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            try
            {
                // Get the selected contract supplier
                ContractSupplierTypeResponse selected = (SelectedItem != null && SelectedItem.Entity != null) ? SelectedItem.Entity : null;

                // Checks if the selected contract supplier exists and has valid VcsId
                if (selected != null && !string.IsNullOrWhiteSpace(selected.VcsId))
                {
                    // A principal whose company name contains "shipmoney" (case-insensitive) is
                    // recorded before the delete, since the selected entity may be refreshed away
                    // once the record is gone.
                    bool isPreviousVesselIsInShipmoney = selected.CstId == EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(ContractSuppliersTypes.Principal) && !string.IsNullOrWhiteSpace(selected.CompanyName) && selected.CompanyName.ToLower().Contains("shipmoney");

                    //Delete the contract supplier
                    UpdateResponse<bool> response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesselContractSupplier(selected.VcsId, token);

                    //Check if supplier deleted successful
                    if (response != null && response.RecordsAffected > 0)
                    {
                        if (isPreviousVesselIsInShipmoney)
                        {
                            //Prepares a CrewServiceDetailRequest object to retrieve the crew Ids on that vessel.
                            List<string> crewIds = await GetCrewServiceDetailsAsync(new CrewServiceDetailRequest()
                            {
                                VesselIds = new List<string>() { selected.VesselId },
                                StsIds = new List<string>() { EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(CurrentServiceStatus.On), EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(CurrentServiceStatus.Sign_Off) },
                                SasIds = new List<int>() { EnumMetadataCache.EnumMetadataExtensions.GetCachedKeyInt(CrewServiceActiveStatus.RA) },
                                ExcludeTBARecords = true,
                                IncludeInactiveCrews = true
                            }, token);

                            // Checks if there are get crew Ids, then updates the checklist confirmation details.
                            if (crewIds != null && crewIds.Any())
                            {
                                // The flag is passed as false because after the detach the vessel
                                // no longer has this principal, so crew checklist confirmations
                                // are updated to match.
                                await UpdateChecklistConfirmationDetailsAsync(crewIds, false, token);
                            }
                        }

                        // Displays a confirmation message & refresh the list
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Supplier detached successfully.");

                        Refresh();
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }
            finally
            {
                // Busy is removed in a finally block, so any exception still clears the busy count.
                this.RemoveIsBusy();
            }
        }

        // Retrieves crew service details based on the provided request and cancellation token
        private async Task<List<string>> GetCrewServiceDetailsAsync(CrewServiceDetailRequest request, CancellationToken token)
        {
            this.AddIsBusy();

            List<CrewServiceDetailResponse> crewServiceDetail = null;

            try
            {
                // Calls the data service to obtain crew service detail asynchronously.
                crewServiceDetail = await VMService.DataService.CrewPlanningAPI.GetCrewServiceDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            List<string> crewIds = null;

            if (crewServiceDetail != null && crewServiceDetail.Any())
                crewIds = crewServiceDetail.Select(x => x.CrewId).ToList();

            return crewIds;
        }

        // Updates checklist confirmation details based on the provided crew IDs, vessel status,  and cancellation token.
        private async Task UpdateChecklistConfirmationDetailsAsync(List<string> crewIds, bool IsVesselInShipmoney, CancellationToken token)
        {
            //Prepares an UpdateChecklistItemDetail object to update checklist confirmation details.
            UpdateChecklistItemDetail request = new UpdateChecklistItemDetail()
            {
                SubTypeId = EnumMetadataCache.EnumMetadataExtensions.GetCachedKey(SubTypeCode.MICQ),
                IsVesselInShipMoney = IsVesselInShipmoney,
                CrewIds = crewIds
            };

            // Starting at true means a cancelled update shows no error alert; only an explicit
            // false reply does.
            bool response = true;

            this.AddIsBusy();

            try
            {
                // Calls the data service to update the checklist confirmation details. 
                response = await VMService.DataService.CrewingDataserviceAPI.UpdateChecklistConfirmationDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (!response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Update checklist confirmation failed.");
            }
        }

        public override void Cleanup()
        {
            if (_selectedItem != null)
            {
                _selectedItem.Cleanup();
                _selectedItem = null;
            }

            // The command reference is dropped so a later access builds a new command.
            if (_authorizeCommand != null) { _authorizeCommand = null; }

            _navigateOrderCommand = null;

            Messenger.Default.Unregister<String>(this, RefreshList);

            base.Cleanup();
        }
    }
}
