/*
 * Backs the dialog that turns a list of chosen file paths into insurance document items.
 * Initialise reads the vessel, parent, claim, category and mode from a string-keyed dictionary,
 * and OnItemCreation uses those values to build one InsuranceDocumentAddEditViewModel per file, so
 * those values must be in place before items are created. Saving is allowed only when the selected
 * item is one of those view models and can still be saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Attachment
{

    public class InsuranceDocumentDataViewModel : BaseAttachmentViewModel
    {
        private string _parentId;
        private string _vesselId;
        private string _vesselDischargeId;
        private DocumentCategory _documentCategory;
        private bool _isAttachmentTabModeEnable;
        private string _buttonLabel;

        public bool IsAttachmentTabModeEnable
        {
            get { return _isAttachmentTabModeEnable; }
        }

        public string ButtonLabel
        {
            get { return _buttonLabel; }
            set { Set(() => ButtonLabel, ref _buttonLabel, value); }
        }

        public InsuranceDocumentDataViewModel(INavigationContext context, object parameter, List<string> files, Action closeAction)
            : base(context, closeAction, files, parameter, null)
        {
        }

        /// <summary>
        /// Design-time constructor; it fills a sample item only when IsInDesignMode.
        /// </summary>
        public InsuranceDocumentDataViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, null, null, null)
        {
            if (IsInDesignMode)
            {
                IsAddMode = true;
                Items = new List<InsuranceDocumentAddEditViewModel>() { new InsuranceDocumentAddEditViewModel() };
            }
        }

        /// <summary>
        /// Each key is optional, and a missing key leaves that field unchanged; a present key
        /// holding the wrong type throws InvalidCastException, for example a DocumentCategory
        /// stored as a string. A parameter that is not a dictionary skips every key. The button
        /// reads Save in tab mode and Add otherwise.
        /// </summary>
        public override void Initialise(object parameter)
        {
            var parmsDict = parameter as Dictionary<string, object>;
            if (parmsDict != null && parmsDict.ContainsKey("VesselId"))
            {
                _vesselId = (string)parmsDict["VesselId"];
            }

            if (parmsDict != null && parmsDict.ContainsKey("ParentId"))
            {
                _parentId = (string)parmsDict["ParentId"];
            }

            if (parmsDict != null && parmsDict.ContainsKey("ClaimId"))
            {
                _vesselDischargeId = (string)parmsDict["ClaimId"];
            }

            if (parmsDict != null && parmsDict.ContainsKey("DocumentCategory"))
            {
                _documentCategory = (DocumentCategory)parmsDict["DocumentCategory"];
            }

            if (parmsDict != null && parmsDict.ContainsKey("IsAttachmentTabModeEnable"))
            {
                _isAttachmentTabModeEnable = (bool)parmsDict["IsAttachmentTabModeEnable"];
            }

            ButtonLabel = _isAttachmentTabModeEnable ? "Save" : "Add";
        }

        /// <summary>
        /// Returns null unless both the vessel id and the parent id are set; the claim id may be
        /// empty and is passed through as it is. Every item gets the title rule and starts dirty
        /// tracking before the collection is returned.
        /// </summary>
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_parentId))
            {
                var lst = new SpecialisedObservableCollection<InsuranceDocumentAddEditViewModel>(NavigationContext,
                        files.Select(x => new InsuranceDocumentAddEditViewModel(NavigationContext, _vesselId, _vesselDischargeId, _parentId, x, _documentCategory, _isAttachmentTabModeEnable)));
                lst.ToList().ForEach(x => { x.AddValidationRules(); x.SetStartMarkDirty(); });
                return lst;
            }
            return null;
        }

        /// <summary>
        /// A null or differently typed selection blocks saving, and so does a selected item that is
        /// already marked uploaded.
        /// </summary>
        protected override bool CanSave()
        {
            var selectedDocVm = SelectedDocument as InsuranceDocumentAddEditViewModel;
            return base.CanSave() && selectedDocVm != null && selectedDocVm.CanSave();
        }

    }
}
