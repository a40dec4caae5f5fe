/*
 * Builds the per-file attachment items for a defect work order and decides when they can be saved.
 * Initialise pulls the vessel, parent and work order ids and the document type out of a dictionary
 * parameter into fields. OnItemCreation reads those fields to build one detail view model per file
 * path, so Initialise has to have run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.Attachments
{
    public class DefectAttachmentDataViewModel : BaseAttachmentViewModel
    {
        private string _parentId;
        private string _vesselId;
        private string _defectWorkOrderId;
        private DefectWorkOrderDocumentType _documentType;

        public DefectAttachmentDataViewModel(INavigationContext context, object parameter, List<string> files, Action closeAction)
                    : base(context, closeAction, files, parameter)
        {
        }

        public override void Initialise(object parameter)
        {
            // The parameter must be a dictionary holding all four keys. Anything else leaves
            // values null, and a missing key or a value of another type makes the lookups or casts
            // below throw.
            Dictionary<string, object> values = parameter as Dictionary<string, object>;
            _vesselId = (string)values["VesselId"];
            _parentId = (string)values["ParentId"];
            _defectWorkOrderId = (string)values["DefectWorkOrderId"];
            _documentType = (DefectWorkOrderDocumentType)values["DocumentType"];
        }

        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            SpecialisedObservableCollection<DefectAttachmentDetailViewModel> documents;
            documents = new SpecialisedObservableCollection<DefectAttachmentDetailViewModel>(NavigationContext,
                                                    files.Select(x => new DefectAttachmentDetailViewModel(NavigationContext, _vesselId, _defectWorkOrderId, _documentType, x, _parentId)));

            // The items are walked through a ToList copy, and each one gets its validation rules
            // before SetStartMarkDirty is called on it.
            documents.ToList().ForEach(x =>
            {
                x.AddValidationRules();
                x.SetStartMarkDirty();                
            });

            return documents;
        }

        protected override bool CanSave()
        {
            DefectAttachmentDetailViewModel document = SelectedDocument as DefectAttachmentDetailViewModel;
            // Returns false when nothing is selected or the selection is not a defect attachment
            // detail, even if the base check passes.
            return base.CanSave() && document != null && document.CanSave();
        }
    }
}
