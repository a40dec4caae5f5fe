/*
 * Wraps a basic service item so it can be edited on an invoice. It keeps the item's
 * unit-of-measure text in step with the selected unit and saves through the accounts service API.
 * A save runs only after validation passes and shows the view model as busy while the call is
 * running. The returned error list then becomes either an alert or a success response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    [Obsolete]
    public class InvoiceBasicServiceItemWrapper : InvoiceBasicServiceItemMainViewModel
    {
        #region Properties

        private UnitOfMeasureMain _selectedUnitOfMeasure;
        public UnitOfMeasureMain SelectedUnitOfMeasure
        {
            get { return _selectedUnitOfMeasure; }
            set
            {
                // Set runs first, so the backing field and its change notification are updated
                // before LineItemUom is taken from the new selection. Clearing the selection also
                // clears LineItemUom.
                Set(() => SelectedUnitOfMeasure, ref _selectedUnitOfMeasure, value);
                if (value != null)
                {
                    LineItemUom = SelectedUnitOfMeasure.UnitOfMeasureDesciption;
                }
                else
                {
                    LineItemUom = null;
                }
            }
        }

        #endregion Properties

        #region Constructors
        public InvoiceBasicServiceItemWrapper(INavigationContext navigationContext, InvoiceBasicServiceItemMain entity)
            : base(entity, navigationContext)
        {

        }

        public InvoiceBasicServiceItemWrapper(InvoiceBasicServiceItemMain entity, INavigationContext navigationContext, bool isStartMarkDirty) : base(entity, navigationContext, isStartMarkDirty)
        {

        }

        public InvoiceBasicServiceItemWrapper(INavigationContext navigationContext, string accountingCompanyId) : base(navigationContext)
        {
            // This uses the Entity that the base constructor has already set up.
            Entity.AccountingCompanyId = accountingCompanyId;
        }

        public InvoiceBasicServiceItemWrapper() : base()
        {
        }

        #endregion Constructors

        #region Helper Methods
        /// <summary>
        /// Raises a change notification for Total so that bound views read it again when a caller
        /// asks for it.
        /// </summary>
        public void RaiseTotalChanged()
        {
            this.RaisePropertyChanged(() => this.Total);
        }

        /// <summary>
        /// On top of the base conditions, a save also needs unsaved changes.
        /// </summary>
        public override bool CanSave()
        {
            return base.CanSave() && IsDirty;
        }
        /// <summary>
        /// Execute the Save method to either the Add service or the update the service
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="token"></param>
        /// <returns>UpdateResponse of InvoiceBasicServiceItemMain</returns>
        protected override async Task<UpdateResponse<InvoiceBasicServiceItemMain>> ExecuteSave(InvoiceBasicServiceItemMain entity, CancellationToken token)
        {
            if (Validate())
            {
                List<string> errors = null;
                // The busy counter goes up here and comes down in finally, so the indicator clears
                // even when the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    // If the call is cancelled, the exception is swallowed and errors stays null.
                    // Like a failed validation, this ends in the final return of null.
                    errors = await VMService.DataService.AccountsServiceCoreAPI.SaveBasicServiceItem(Entity, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Only the first error is shown to the user. An empty, non-null list counts as
                // success.
                if (errors != null && errors.Any())
                {
                    //Firstly, show a message to the user
                    VMService.DialogService.Alert(errors.FirstOrDefault());
                    return null;
                }
                else if (errors != null)
                {
                    // The success response sets only OperationSuccess and carries no entity.
                    return new UpdateResponse<InvoiceBasicServiceItemMain>()
                    {
                        OperationSuccess = true
                    };
                }
            }
            return null;
        }

        #endregion Helper Methods
    }
}
