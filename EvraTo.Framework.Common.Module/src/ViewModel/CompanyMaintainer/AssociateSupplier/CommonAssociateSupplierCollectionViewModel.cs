/*
 * Shows the companies associated with one company as a list of CompanyAssociateViewModel items,
 * loaded by Refresh from PurchasingDataserviceAPI.GetAssociatedCompanies for CompanyId. Adding an
 * association opens a separate associate view and passes it ChildCloseAction, so that view can
 * reload this list when it closes. Deleting first asks the user to confirm, and the delete service
 * is only called from the dialog's Closed callback, which then reports the result and reloads. The
 * two context menu entries use the base collection's AddCommand and DeleteCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.DtoClasses;
using Unity;
using Unity.Resolution;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.AssociateSupplier
{
    public partial class CommonAssociateSupplierCollectionViewModel : BaseEntityCollection<CompanyAssociateViewModel>
    {
        /// <summary>
        /// The list of suppliers associated with the given company.
        /// </summary>
        public CommonAssociateSupplierCollectionViewModel(INavigationContext navigationContext, string companyId)
            : base(navigationContext)
        {
            // Both Refresh and ExecuteAdd read CompanyId, so it decides which company the whole
            // list belongs to.
            CompanyId = companyId;
        }


        #region Public Fields

        public string CompanyId;

        #endregion Public Fields

        #region Private Fields

        private bool _isReadOnly;

        #endregion Private Fields

        #region Protected Methods

        protected override void ExecuteAdd()
        {
            // ChildCloseAction goes along with the parameters so the associate view can start a
            // reload of this list when it closes.
            var companyMaintainerCommonAssociatedSupplierParameters = new CompanyMaintainerCommonAssociatedSupplierParameters(ChildCloseAction, CompanyId);
            // Unity matches a parameter override by constructor parameter name, so this key must
            // equal the name of the parameter that the resolved view expects.
            var parameterOverrides = new ParameterOverrides
            {
                { "companyMaintainerCommonAssociatedSupplierParameters", companyMaintainerCommonAssociatedSupplierParameters }
            };
            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateAssociateSupplierView(NavigationContext, parameterOverrides);
        }

        protected override async Task ExecuteDelete(CompanyAssociateViewModel item)
        {
            var dialogParameters = new DialogParameters()
            {
                Content = ("Are you sure you want to delete the selected item?"),
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async value =>
                {
                    // Only a true result, the user choosing "Yes", goes on to delete.
                    if (!Equals(value, true)) return;
                    // The busy state is set inside the callback, so it covers only the service
                    // call and not the time the dialog is open.
                    this.AddIsBusy();
                    bool success = false;
                    // The current token is released and a new one is taken, so this delete runs on
                    // its own token.
                    ReleaseCurrentCancelationToken();
                    var token = GetCurrentCancellationToken();
                    try
                    {
                        // Cancellation and any other exception are caught and leave success false,
                        // so every failure ends in the error alert below.
                        success = await VMService.DataService.PurchasingDataserviceAPI.DeleteCompanyGroupAssociate(item.CgaId, token);
                    }
                    catch (OperationCanceledException ex)
                    {
                    }
                    catch (Exception)
                    {
                    }
                    RemoveIsBusy();
                    if (success)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, String.Format("{0} deleted successfully", "Company Contact"));
                        // Reload after a successful delete so the removed association disappears
                        // from the list.
                        Refresh();
                    }
                    else
                        VMService.DialogService.AlertOnUI(MessageType.Error, String.Format("{0} delete failed", "Company Contact"));
                }
            };
            // ExecuteDelete awaits nothing itself; the delete runs later, in the Closed callback,
            // after the user answers.
            VMService.DialogService.Confirm(dialogParameters);
        }

        protected override async Task Refresh(CancellationToken token)
        {
            // Only cancellation is swallowed here; any other exception from the service leaves
            // this method.
            try
            {
                var associtedCompany = await VMService.DataService.PurchasingDataserviceAPI.GetAssociatedCompanies(this.CompanyId, token);

                // A null or empty result adds nothing; only loaded items are wrapped and appended
                // through AddRange.
                if (associtedCompany != null && associtedCompany.Any())
                {
                    this.AddRange(associtedCompany.Select(company => new CompanyAssociateViewModel(company, NavigationContext)).ToList());
                }
            }
            catch (OperationCanceledException ex)
            {

            }
        }

        /// <summary>
        /// The Associate entry is bound to AddCommand and the Remove entry to DeleteCommand.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var menu = new List<MenuItem>
            {
                new MenuItem { Label = "Associate", Command = AddCommand, Icon = new ResourceIcon("PlusGeometry"), EllipseSize = 15},
                new MenuItem { Label = "Remove", Command = DeleteCommand, Icon = new ResourceIcon("DeleteGeometry"), EllipseSize = 16}
            };
            return menu;
        }

        #endregion Protected Methods

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                // The setter raises PropertyChanged every time, even when the value has not
                // changed.
                RaisePropertyChanged(() => IsReadOnly);
            }
        }

        /// <summary>
        /// The associate dialog closed after a save: the list is loaded again.
        /// </summary>
        private void ChildCloseAction(object result)
        {
            Refresh();
        }
    }
}
