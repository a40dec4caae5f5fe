/*
 * Builds the list of documents waiting to be uploaded from the dictionary passed on navigation and
 * selects the first one. Each Refresh first cleans up and drops the previous collection. If the
 * parameter is a dictionary, Refresh then wraps every file path in a CloudDocumentViewModel that
 * carries the category, the matched identifier and the CrewId, VesselId, CmpId and CoyId values.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Documents
{
    public partial class DocumentUploadNavigationViewModel : BaseNavigationViewModel
    {
        private SpecialisedObservableCollection<CloudDocumentViewModel> _documents;
        private CloudDocumentViewModel _selectedDocument;
        private bool _isAdding;

        protected override void Refresh(object parameter)
        {
            // A parameter that is not a dictionary still discards the old documents but creates no
            // new ones.
            var paramDict = parameter as Dictionary<string, object>;
            CleanupDocuments();
            if (paramDict != null)
            {
                // Every key read here must be present, because the dictionary indexer throws for a
                // missing key and the casts throw for a value of another type; "FileType" may hold
                // null, which selects the constructor without a file category.
                var category = (DocumentCategory)paramDict["Category"];
                var files = (List<string>)paramDict["Files"];
                var matchedId = (string)paramDict["MatchedId"];
                var crewId = (string)paramDict["CrewId"];
                var vesselId = (string)paramDict["VesselId"];
                var cmpId = (string)paramDict["CmpId"];
                var coyId = (string)paramDict["CoyId"];
                if (paramDict["FileType"] != null)
                {
                    var fileType = (DocumentFileCategory)paramDict["FileType"];
                    Documents = new SpecialisedObservableCollection<CloudDocumentViewModel>(NavigationContext,
                        files.Select(x => new CloudDocumentViewModel(x, NavigationContext, matchedId, category, fileType, crewId, vesselId, cmpId, coyId)));
                }
                else
                {
                    Documents = new SpecialisedObservableCollection<CloudDocumentViewModel>(NavigationContext,
                        files.Select(x => new CloudDocumentViewModel(x, NavigationContext, matchedId, category, crewId, vesselId, cmpId, coyId)));
                }
                // Null when the Files list is empty.
                SelectedDocument = Documents.FirstOrDefault();
            }
            base.Refresh(parameter);
        }

        private void CleanupDocuments()
        {
            if (Documents != null)
            {
                // The items are cleaned up before the collection, and the field is cleared so the
                // next Refresh starts from none.
                _documents.CleanupItems();
                _documents.Cleanup();
                _documents = null;
            }
        }

        public SpecialisedObservableCollection<CloudDocumentViewModel> Documents
        {
            get { return _documents; }
            set
            {
                _documents = value;
                RaisePropertyChanged(() => Documents);
            }
        }

        public CloudDocumentViewModel SelectedDocument
        {
            get { return _selectedDocument; }
            set
            {
                _selectedDocument = value;
                RaisePropertyChanged(() => SelectedDocument);
            }
        }
    }
}
