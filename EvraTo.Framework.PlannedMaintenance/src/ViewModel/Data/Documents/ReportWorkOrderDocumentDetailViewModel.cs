/*
 * Detail view model for a work-order report document. It adds a nullable work-done date to the
 * base document detail and raises change notification through Set whenever that date changes. One
 * constructor forwards the entity, context, attachment parameters, parent id and dirty-start flag
 * to the base; the other takes no arguments.
 */
using System;
using ModuleNavigation = EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Documents
{
    public class ReportWorkOrderDocumentDetailViewModel : DocumentDetailViewModel
    {
        private DateTime? _workDoneDate;

        public DateTime? WorkDoneDate
        {
            get => _workDoneDate;

            set => Set(() => WorkDoneDate, ref _workDoneDate, value);
        }

        public ReportWorkOrderDocumentDetailViewModel(DocumentDetail entity, INavigationContext context, ModuleNavigation.Common.AttachmentParameters parameters, string parentId, bool isStartMarkDirty = true)
            : base(entity, context, parameters, parentId, isStartMarkDirty)
        { }

        public ReportWorkOrderDocumentDetailViewModel()
        { }
    }
}
