/*
 * Extends the document detail view model with an action's title, created date and due date, so
 * that attachments linked to an action can show these next to the document's own fields.
 */
using System;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Attachments
{
    public class ActionDocument : DocumentDetailViewModel
    {
        public string ActionTitle { get; set; }

        public DateTime? ActionCreatedDate { get; set; }

        public DateTime? ActionDueDate { get; set; }

        /// <summary>
        /// Passes every argument straight to the base; the three action properties start null and
        /// are only set from outside.
        /// </summary>
        public ActionDocument(DocumentDetail entity, INavigationContext navigationContext, AttachmentParameters parameters, string parentId, bool isStartMarkingDirty)
            : base(entity, navigationContext, parameters, parentId, isStartMarkingDirty)
        {
        }
    }
}
