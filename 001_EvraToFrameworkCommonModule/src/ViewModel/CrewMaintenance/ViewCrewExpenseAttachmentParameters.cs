using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.Common;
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
        #endregion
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
