/*
 * Adds a nullable work-done date to the base document detail view model and routes its changes
 * through Set; both constructors only hand off to base-class construction.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data.Documents
{
    using System;
    using System.Windows;

    using EvraTo.Contracts.Custom.Document;
    using EvraTo.DataServices.Shared.Enumerations;

    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ModuleNavigation.Common;

    /// <summary>
    /// Document Detail View Model
    /// </summary>
    public class HotelReportWorkOrderDocumentDetailViewModel : DocumentDetailViewModel
    {
        DateTime? _workDoneDate;
        /// <summary>
        /// Writes go through Set with a property expression, so any bound view is told WorkDoneDate
        /// changed; null means no date is set.
        /// </summary>
        public DateTime? WorkDoneDate { get { return _workDoneDate; } set { this.Set(() => WorkDoneDate, ref _workDoneDate, value); } }

        /// <summary>
        /// Passes every argument to the base unchanged; isStartMarkDirty is true when callers leave
        /// it out.
        /// </summary>
        public HotelReportWorkOrderDocumentDetailViewModel (DocumentDetail entity,INavigationContext context,AttachmentParameters parameters,string parentId,bool isStartMarkDirty = true) : base (entity,context,parameters,parentId,isStartMarkDirty) {

        }

        /// <summary>
        /// WorkDoneDate starts as null here.
        /// </summary>
        public HotelReportWorkOrderDocumentDetailViewModel()
        {
        }
}
}
