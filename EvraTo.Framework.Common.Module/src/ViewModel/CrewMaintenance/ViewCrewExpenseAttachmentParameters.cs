/*
 * Holds the settings a crew expense attachment view is opened with: whether attachments are
 * preloaded, the attachment parameters, the attachments themselves and a parent id, each raising
 * change notification through the view model's Set. Cleanup cleans up the held parameters, then
 * drops both references before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CrewMaintenance
{
	public class ViewCrewExpenseAttachmentParameters : BaseViewModel
	{
		#region Fields & Properties
        private bool _hasDeleteButton;
        private bool _hasPreloadedAttachments;
        private AttachmentParameters _attachmentsParameters;
        private object _attachments;
        private BaseViewModel _templateViewModel;
        private int _parentId;
        private string _sourceId;

        public bool HasPreloadedAttachments
        {
            get { return _hasPreloadedAttachments; }
            // Set stores the value and raises PropertyChanged only when it differs from the
            // current one.
            set { Set(() => HasPreloadedAttachments, ref _hasPreloadedAttachments, value); }
        }

        public AttachmentParameters AttachmentsParameters
        {
            get { return _attachmentsParameters; }
            // Replacing this through the setter does not clean up the previous instance; only the
            // instance held when Cleanup runs is cleaned up.
            set { Set(() => AttachmentsParameters, ref _attachmentsParameters, value); }
        }

        /// <summary>
        /// Attachments already loaded by the caller, handed on so the dialog need not load them
        /// again.
        /// </summary>
        public object Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        public int ParentId
        {
            get { return _parentId; }
            // Stays 0 until a caller assigns it.
            set { Set(() => ParentId, ref _parentId, value); }
        }
        #endregion

        public ViewCrewExpenseAttachmentParameters(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public override void Cleanup()
		{
			// Cleans up the attachment parameters it holds, then drops them and the attachments
			// before the base cleanup runs.
			if (_attachmentsParameters != null)
			{
				_attachmentsParameters.Cleanup();
				_attachmentsParameters = null;
			}
			if (_attachments != null)
			{
				_attachments = null;
			}
			base.Cleanup();
		}
	}
}
