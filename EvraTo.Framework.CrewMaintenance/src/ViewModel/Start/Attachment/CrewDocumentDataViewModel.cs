/*
 * Turns a list of picked file paths into new attachment rows, building each through the
 * AttachmentWrapper constructor that takes a local save callback. The attachment parameter and the
 * optional callback come from the dictionary passed to Initialise.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Attachment
{
    public class CrewDocumentDataViewModel : BaseAttachmentViewModel
    {
        private Action<object> _localSave;

        private CrewMaintenanceAttachmentParameter _attachParam;

        public CrewDocumentDataViewModel(INavigationContext navigationContext, List<string> files, object parameter, Action closeAction, Action saveAction) : base(navigationContext, closeAction, saveAction, files, parameter)
        {

        }

        /// <summary>
        /// The parameter must be a Dictionary&lt;string,object&gt; holding "AttachmentParameter";
        /// "LocalSaveAction" is optional and becomes null when absent or of another type. Both
        /// fields are filled before base.Initialise runs.
        /// </summary>
        public override void Initialise(object parameter)
        {
            var param=parameter as Dictionary<string,object>;
            _attachParam = (CrewMaintenanceAttachmentParameter)param["AttachmentParameter"];
            _localSave = param.ContainsKey("LocalSaveAction") ? param["LocalSaveAction"] as Action<object> : null;
            base.Initialise(parameter);
        }

        /// <summary>
        /// Each path yields a Create-mode wrapper sharing the same parameter and callback, and
        /// SetStartMarkDirty is called on each one before the collection is returned.
        /// </summary>
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            var attachments = new SpecialisedObservableCollection<AttachmentWrapper>(NavigationContext,
                files.Select(x => new AttachmentWrapper(NavigationContext, x , _attachParam,_localSave)));
            attachments.ToList().ForEach(x => x.SetStartMarkDirty());
            return attachments;
        }

        /// <summary>
        /// Drops the shared parameter and callback references before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _attachParam = null;
            _localSave = null;
            base.Cleanup();
        }

    }
}
