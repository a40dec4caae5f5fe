/*
 * Runs a print-quote dialog that asks whether to include order notes. Refresh takes optional notes
 * text and an Action<bool> callback from a dictionary and sets IncludeOrderNotes to true each
 * time. PrintCommand passes the checkbox value to the callback and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Purchasing;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Summary
{
    public class EntityPrintQuoteDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Supplied under the "Action" key and receives IncludeOrderNotes when Print runs.
        /// </summary>
        private Action<bool> printQuote;
        private bool _includeOrderNotes;
        private string _orderNotes;
        private RelayCommand _printCommand;
        #endregion

        #region Constructor
        public EntityPrintQuoteDialogViewModel()
            : base("Print Quote", "Print Quote", new ResourceIcon("PrintGeometry"))
        {

        }
        #endregion

        #region Properties

        public bool IncludeOrderNotes
        {
            get { return _includeOrderNotes; }
            set { Set(() => IncludeOrderNotes, ref _includeOrderNotes, value); }
        }

        public string OrderNotes
        {
            get { return _orderNotes; }
            set { Set(() => OrderNotes, ref _orderNotes, value); }
        }

        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }
        #endregion

        #region Methods

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> keyValuePairs = parameter as Dictionary<string, object>;
                if (keyValuePairs != null)
                {
                    if (keyValuePairs.ContainsKey("OrderNotes"))
                    {
                        // A value that is not a string throws InvalidCastException; a missing key
                        // keeps the earlier notes.
                        OrderNotes = (string)keyValuePairs["OrderNotes"];
                    }
                    if (keyValuePairs.ContainsKey("Action"))
                    {
                        printQuote = (Action<bool>)keyValuePairs["Action"];
                    }
                }
            }

            // Reset on every refresh, even without parameters, so an earlier choice is not carried
            // into the next opening.
            IncludeOrderNotes = true;

            base.Refresh(parameter);
        }

        private void Print()
        {
            // With no callback supplied, the dialog just closes.
            printQuote?.Invoke(IncludeOrderNotes);
            Close();
        }

        public override void Cleanup()
        {
            // Dropped so that the next access to PrintCommand creates a fresh command.
            _printCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
