/*
 * Hosts the detail pane that copies or edits a sales invoice and titles it for copy, credit note
 * or edit mode. Refresh reads "IsCopyInvoice" and "IsReversed" from a dictionary parameter before
 * the base refresh runs. The detail receives Close and SetTitle as callbacks, so it can close this
 * host or retitle it as a credit invoice. Close asks for confirmation when the detail's context
 * holds unsaved changes.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.NavigationDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CopyEditSalesInvoiceViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class CopyEditInvoiceNavigationViewModel : NavigationDetailViewModel
    {
        #region Constructor
        public CopyEditInvoiceNavigationViewModel()
            : base(string.Empty, string.Empty, new ResourceIcon("EditGeometry"))
        {

            if (IsInDesignMode)
            {
                NavigateTo(new NavigationInfo(NavigationContext.DesignContext()));
            }
        }
        #endregion

        #region Methods
        protected override INavigationChild CreateDetail()
        {
            // Passing Close and SetTitle lets the detail close this pane and update its title once
            // its invoice is known.
            return new CopyEditInvoiceDetailViewModel(NavigationContext, Close, SetTitle);
        }

        protected override void Refresh(object parameter)
        {
            var inputParameter = parameter as Dictionary<string, object>;
            if (inputParameter != null)
            {
                // The key must exist and hold a bool: a missing key throws KeyNotFoundException
                // and a null value fails the cast.
                var isCopy = (bool)inputParameter["IsCopyInvoice"];

                if (isCopy)
                {
                    // Only the presence of the key matters, not its value; for example,
                    // {"IsCopyInvoice": true, "IsReversed": false} still yields "Create Credit
                    // Note".
                    if (inputParameter.ContainsKey("IsReversed"))
                    {
                        Title = "Create Credit Note";
                        Description = "Create Credit Note";
                    }
                    else
                    {
                        Title = "Copy Sales Invoice";
                        Description = "Copy Sales Invoice";
                    }
                    // The icon changes only in copy modes; edit mode keeps the EditGeometry icon
                    // set in the constructor.
                    Icon = new ResourceIcon("CopyGeometry");
                }
                else
                {
                    Title = "Edit Sales Invoice";
                    Description = "Edit Sales Invoice";
                }
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// For set title
        /// </summary>
        private void SetTitle()
        {
            // Only a credit invoice that is not a reversal is retitled; otherwise the title set by
            // Refresh stays.
            if (Detail != null && Detail is CopyEditInvoiceDetailViewModel && (Detail as CopyEditInvoiceDetailViewModel).Invoice != null && (Detail as CopyEditInvoiceDetailViewModel).Invoice.IsCreditInvoice && !(Detail as CopyEditInvoiceDetailViewModel).Invoice.IsReverse)
            {
                if ((Detail as CopyEditInvoiceDetailViewModel).Invoice.IsCopy)
                {
                    Title = "Copy Credit Invoice";
                    Description = "Copy Credit Invoice";
                }
                else
                {
                    Title = "Edit Credit Invoice";
                    Description = "Edit Credit Invoice";
                }
            }
        }

        /// <summary>
        /// For close detail pane
        /// </summary>
        public override void Close()
        {
            // Dirtiness is read from the detail's own NavigationContext, not from this host's.
            if (Detail is EvraTo.Framework.Common.ViewModel.BaseViewModel detail && detail.NavigationContext != null && detail.NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", (obj) =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        // On confirmation, the host's dirty flag is cleared and the pane closes;
                        // if the host has no context, nothing happens. A "no" or dismissed answer
                        // also leaves the pane open.
                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();
                            base.Close();
                        }
                    }
                });
            }
            else
            {
                base.Close();
            }

        }
        #endregion

    }
}
