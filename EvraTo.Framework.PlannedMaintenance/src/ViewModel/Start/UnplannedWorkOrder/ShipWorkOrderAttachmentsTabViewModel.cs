/*
 * Builds the attachment list of an unplanned work order the first time its tab is selected. It
 * points the list at the order's vessel and work order identifiers, then refreshes it. A callback
 * supplied by the caller is hooked to document collection changes so commands can re-evaluate, and
 * is dropped on cleanup.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder
{
    public class ShipWorkOrderAttachmentsTabViewModel : TabItemViewModel<UnplannedWorkOrderDetailViewModel>
 
    {
        /// <summary>
        /// Subscribed by value when the collection is created, so it must be assigned before the
        /// tab is first selected; assigning it later does not reach the existing subscription.
        /// </summary>
        public Action RaiseCommandAction;

        public ShipWorkOrderAttachmentsTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Attachments", true, false)
        {
        }

        protected override void OnSelected()
        {                          
            GetAttachments();
            base.OnSelected();
        }

        private void GetAttachments()
        {
            // Runs once per detail parameter: after the first selection the collection exists, so
            // later selections neither rebuild nor refresh it.
            if (Parameter != null && Parameter.Attachments == null)
            {
                if (Parameter.Attachments == null)
                {
                    Parameter.Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
                    Parameter.Attachments.OnDocumentCollectionChanged += RaiseCommandAction;
                }
                if (Parameter.Attachments != null && Parameter.Attachments.Parameters != null)
                {
                    Parameter.Attachments.Parameters.VesselId = Parameter.VesselId;
                    Parameter.Attachments.Parameters.SourceId = Parameter.WorkOrderId;
                    Parameter.Attachments.Parameters.DocumentSubModule = SubModule.WorkOrder;
                    Parameter.Attachments.Parameters.Category = DocumentCategory.WorkOrder;
                    Parameter.Attachments.Parameters.EtxId = "GLAS00000227";
                }
                Parameter.Attachments.Refresh();
            }
        }

        public override void Cleanup()
        {
            // Releases the callback reference; the subscription already made on the collection is
            // not removed here.
            RaiseCommandAction = null;
            base.Cleanup();
        }
    }
}
