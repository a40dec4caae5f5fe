/*
 * Drives an upload dialog that turns a list of file paths into EnvironmentDocumentAddEditViewModel
 * items. Initialise reads the vessel, parent, discharge, category and mode settings from a
 * dictionary, and OnItemCreation uses them to build one item per path. Save is enabled only when
 * the selected item can itself be saved.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Attachment
{
    public class EnvironmentDocumentDataViewModel : BaseAttachmentViewModel
    {
        #region Private Properties
        /// <summary>
        /// These fields are set only in Initialise and keep their defaults when a key is absent.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        private string _vesselDischargeId;
        private EnvironmentDocumentCategory _documentCategory;
        private bool _isAttachmentTabModeEnable;
        private string _buttonLabel;
        #endregion

        #region Accessors

        public bool IsAttachmentTabModeEnable => _isAttachmentTabModeEnable;

        public string ButtonLabel
        {
            get
            {
                return _buttonLabel;
            }
            set
            {
                Set(() => ButtonLabel, ref _buttonLabel, value);
            }
        }
        #endregion

        public EnvironmentDocumentDataViewModel(INavigationContext context, object parameter, List<string> files, System.Action closeAction)
            : base(context, closeAction, files, parameter)
        {

        }

        public EnvironmentDocumentDataViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                IsAddMode = true;
                Items = new List<IDocumentUpload>
                {
                     new EnvironmentDocumentAddEditViewModel(),
                };
            }
        }

        /// <summary>
        /// A parameter that is not a Dictionary&lt;string, object&gt; leaves every field at its
        /// default. A value of the wrong type makes its cast throw.
        /// </summary>
        public override void Initialise(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null && parameters.ContainsKey("VesselId"))
            {
                _vesselId = (string)parameters["VesselId"];
            }

            if (parameters != null && parameters.ContainsKey("ParentId"))
            {
                _parentId = (string)parameters["ParentId"];
            }

            if (parameters != null && parameters.ContainsKey("VesselDischargeId"))
            {
                _vesselDischargeId = (string)parameters["VesselDischargeId"];
            }

            if (parameters != null && parameters.ContainsKey("DocumentCategory"))
            {
                _documentCategory = (EnvironmentDocumentCategory)parameters["DocumentCategory"];
            }

            if (parameters != null && parameters.ContainsKey("IsAttachmentTabModeEnable"))
            {
                _isAttachmentTabModeEnable = (bool)parameters["IsAttachmentTabModeEnable"];
            }

            // "Save" in tab mode, where each item saves itself, and "Add" otherwise, where items
            // are broadcast to the parent.
            ButtonLabel = _isAttachmentTabModeEnable ? "Save" : "Add";
        }

        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            // Without both a vessel id and a parent id, no items are created and null is returned.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_parentId))
            {
                var viewModel = new SpecialisedObservableCollection<EnvironmentDocumentAddEditViewModel>(NavigationContext, files
                            .Select(x => new EnvironmentDocumentAddEditViewModel(NavigationContext, _vesselId, _vesselDischargeId, _parentId, x,
                                         _documentCategory, _isAttachmentTabModeEnable)));
                // Each item gets its mandatory-title rule and then a SetStartMarkDirty call.
                viewModel.ToList().ForEach(x => { x.AddValidationRules(); x.SetStartMarkDirty(); });
                return viewModel;
            }

            return null;
        }

        /// <summary>
        /// Save stays disabled unless the selected document is one of these items and passes its
        /// own CanSave, so an item that has already been broadcast blocks it.
        /// </summary>
        protected override bool CanSave()
        {
            var itemVM = SelectedDocument as EnvironmentDocumentAddEditViewModel;
            return base.CanSave() && itemVM != null && itemVM.CanSave();
        }
    }
}
