/*
 * Editable collection of schedule child invoice rows. It creates new rows with defaults, deletes
 * the selected rows and validates each row through the row's own Validate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class ScheduleInvoiceCollectionViewModel : BaseEditableCollection<CreateScheduleChildInvoiceDetailViewModel>
    {
        public ScheduleInvoiceCollectionViewModel(INavigationContext context)
            : base(context)
        {

        }

        public ScheduleInvoiceCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

        }

        public override Task RefreshItems(System.Threading.CancellationToken token)
        {
            return null;
        }

        public override object Create()
        {
            // New rows are dated today at midnight, with DateTime.Now's Local kind replaced by
            // Unspecified. Each copies the last row's note, so a last row noted Monthly fee gives
            // Monthly fee; with no rows the note is null.
            return new CreateScheduleChildInvoiceDetailViewModel(NavigationContext, new CreateScheduleChildInvoiceDetail { 
                PreviewInvoiceDate = DateTime.SpecifyKind(DateTime.Now.Date,DateTimeKind.Unspecified),
                NoteDescription = Items != null && Items.Any() ? Items.Last().NoteDescription : null 
            });
        }


        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item?";
        }

        protected override bool CanDelete()
        {
            // Delete is enabled only when the selection holds at least one row of this type; other
            // selected objects are ignored.
            return SelectedItems != null && SelectedItems.OfType<CreateScheduleChildInvoiceDetailViewModel>().Any();
        }

        protected override void ExecuteDelete()
        {
            RemoveRange(SelectedItems.OfType<CreateScheduleChildInvoiceDetailViewModel>());
        }

        protected override bool ValidateItem(CreateScheduleChildInvoiceDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Row validity depends only on the row itself; oldValues is not used.
            return item.Validate();
        }
    }
}
