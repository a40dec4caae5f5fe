/*
 * Tracks whether any document detail in a supplied collection has the same DctId as this
 * sub-module category, exposing the answer as a bindable flag. The constructor computes the flag
 * once from the given items, and SetIsAttachmentSaved can be called again later to recompute it
 * against a newer collection.
 */
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class SubModuleCategoryDetail : SubModuleCategoryViewModel
    {
        private bool _isAttachmentSaved;
        public bool IsAttachmentSaved
        {
            get
            {
                return _isAttachmentSaved;
            }
            set
            {
                Set(() => IsAttachmentSaved, ref _isAttachmentSaved, value);
            }
        }
        public SubModuleCategoryDetail(DocumentDetailCollectionViewModel items, SubModuleCategory entity, INavigationContext context)
        : base(entity, context, false)
        {

            SetIsAttachmentSaved(items);
        }

        public void SetIsAttachmentSaved(DocumentDetailCollectionViewModel items)
        {
            // Any returns false for an empty collection, so no items means not saved, while a null
            // items argument throws instead of clearing the flag.
            IsAttachmentSaved = items.Any(x => x.DctId == DctId);
        }
    }
}
