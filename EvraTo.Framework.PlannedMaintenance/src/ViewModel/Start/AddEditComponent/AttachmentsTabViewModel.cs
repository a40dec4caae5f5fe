/*
 * A tab titled "ATTACHMENTS" that works with a ComponentMainViewModel and is drawn with an
 * underline only, except in its design-time form. Refresh ignores its parameter. The tab's only
 * state is SharedObject, which nothing in this class sets, and Cleanup tears that object down
 * before the base cleanup runs.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class AttachmentsTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        #region Private Members

        private ComponentMainViewModel _sharedObject;
        #endregion

        public ComponentMainViewModel SharedObject
        {
            get => _sharedObject;
            // Set stores the value and raises the change notification that the view binds to.
            set => Set(() => SharedObject, ref _sharedObject, value);
        }

        #region Constructor
        /// <summary>
        /// Initialises a new instance of AttachmentsTabViewModel
        /// </summary>
        /// <param name="context"></param>
        public AttachmentsTabViewModel(INavigationContext context) : base(context, "ATTACHMENTS", showUnderlineOnly: true)
        {

        }

        /// <summary>
        /// Initialises a new instance of AttachmentsTabViewModel for Design Time
        /// </summary>
        public AttachmentsTabViewModel() : base(NavigationContext.DesignContext(), "ATTACHMENTS", false)
        {

        }
        #endregion

        /// <summary>
        /// Nothing is reloaded here, so refreshing the tab leaves SharedObject as it was.
        /// </summary>
        public override void Refresh(ComponentMainViewModel parameter)
        {
        }

        public override void Cleanup()
        {
            if (SharedObject != null)
            {
                // The held view model is cleaned up before the reference is dropped, and
                // base.Cleanup runs last, so a repeated Cleanup skips this block.
                SharedObject.Cleanup();
                SharedObject = null;
            }
            base.Cleanup();
        }
    }
}
