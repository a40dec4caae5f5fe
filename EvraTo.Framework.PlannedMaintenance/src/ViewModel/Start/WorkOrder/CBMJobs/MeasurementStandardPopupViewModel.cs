/*
 * Backs a popup that shows measurement-standard attachments for one scheduled task on one vessel.
 * Refresh reads both ids from a navigation dictionary, creates the attachment collection if
 * needed, sets its filter parameters and reloads it. Cleanup disposes the collection, so a later
 * Refresh builds a new one.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    public class MeasurementStandardPopupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// These ids persist between calls, so a Refresh without a dictionary reuses the previous
        /// ids.
        /// </summary>
        private string _pstId;
        private string _vesId;
        private DocumentDetailCollectionViewModel _attachments = null;

       
        public DocumentDetailCollectionViewModel Attachments 
        {
            get { return _attachments; }
            set { Set<DocumentDetailCollectionViewModel>(() => Attachments, ref _attachments, value); }
        }

        public MeasurementStandardPopupViewModel() : base("Measurement Standards", "Measurement Standards", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // Only the designer gets an empty collection here; at runtime Refresh creates it.
            if (IsInDesignMode)
            {
                Attachments = new DocumentDetailCollectionViewModel();
            }
        }

        protected override void Refresh(object parameter)
        {          
            var param = parameter as Dictionary<string, object>;

            if (param != null)
            {               
                // The dictionary indexer throws if a key is missing; a value that is not a string
                // becomes null.
                _pstId = param["ScheduleTaskId"] as string;
                _vesId = param["VesselId"] as string;
            }

            // The collection is created once and reused until Cleanup sets it to null.
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
            }

            if (Attachments != null && Attachments.Parameters != null)
            {
                Attachments.Parameters.VesselId = _vesId;
                Attachments.Parameters.SourceId = _pstId;
                Attachments.Parameters.DocumentSubModule = SubModule.PlannedMaintServInspr;
                Attachments.Parameters.Category = DocumentCategory.MeasurementStandard;
                Attachments.Parameters.EtxId = "GLAS00000093";
            }

            // This runs after the parameters are set so the reload uses the current ids.
            Attachments.Refresh();            
        }
                
        public override void Cleanup()
        {
            if (Attachments != null)
            {
                Attachments.Cleanup();
                Attachments = null;
            }

            base.Cleanup();            
        }
    }
}
