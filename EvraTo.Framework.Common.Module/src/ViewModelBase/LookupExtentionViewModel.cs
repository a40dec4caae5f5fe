/*
 * Wraps a Lookup entity and holds a callback for selection changes; Cleanup clears that callback
 * before running the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class LookupExtentionViewModel : BaseEntityWrapper<Lookup>
    {
        public Action<LookupExtentionViewModel> ApplySelectionChanged;

        private bool _isSelected;
        private bool _isExisting;
        private bool _isCheckBoxEnable;

        private string _postingParentHierarchy;

        /// <summary>
        /// Dropping the delegate stops this view model holding a reference to the subscriber it
        /// points at.
        /// </summary>
        public override void Cleanup()
        {
            if (ApplySelectionChanged != null)
            {
                ApplySelectionChanged = null;
            }
            base.Cleanup();
        }
    }
}
