/*
 * Prepares the dialog for adding crew expense attachments: RefreshAsync unpacks a parameter
 * dictionary and records whether the save is final. When no document id is given and a file list
 * is present, it also builds the CrewExpenseDocumentDataViewModel that handles the chosen files.
 * The whole dictionary is passed on to that view model, so the one dictionary carries both the
 * keys read here and the keys CrewExpenseDocumentDataViewModel.Initialise reads.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels.ExpenseAttachments
{
    public class AddCrewExpenseAttachmentsNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        private CrewExpenseDocumentDataViewModel _attachment;
        private bool _isFinalSave;

        #endregion



        #region Property Bindings

        public CrewExpenseDocumentDataViewModel Attachment
        {
            get { return _attachment; }
            set
            {
                Set(() => this.Attachment, ref _attachment, value);
            }
        }
        /// <summary>
        /// Read-only for bindings; the backing field is set inside RefreshAsync, which is why the
        /// change notification for it is raised by hand there.
        /// </summary>
        public bool IsFinalSave
        {
            get { return _isFinalSave; }
        }
     

        #endregion

        #region Constructor

        public AddCrewExpenseAttachmentsNavigationViewModel()
            : base("Add Attachments", "Add Crew Expense Attachments")
        {
        }

        #endregion

        #region Refresh, Cleanup

        
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    // The dictionary indexer throws KeyNotFoundException if Parameters or
                    // DocumentId is absent, and the casts throw if the values have other types; a
                    // null value under Parameters is accepted and leaves _isFinalSave as it was.
                    AttachmentParameters attachmentParameters = (AttachmentParameters)parameters["Parameters"];                 
                    string documentId = (string)parameters["DocumentId"];
                    if (attachmentParameters != null)
                    {
                        this._isFinalSave = attachmentParameters.IsFinalSave;
                    }
                    if (!string.IsNullOrWhiteSpace(documentId))
                    {
                    }
                    else
                    {
                        if (parameters["FilesToUpload"] != null)
                        {
                            List<string> files = (List<string>)parameters["FilesToUpload"];
                            Attachment = new CrewExpenseDocumentDataViewModel(NavigationContext, parameters, files, Close, CloseAfterSave, attachmentParameters.FileFilter);
                        }
                    }
                }
                // Raised for every non-null parameter, even one that is not a dictionary, because
                // IsFinalSave has no setter that would raise it.
                RaisePropertyChanged(() => this.IsFinalSave);
            }
          
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }


        
        #endregion

    }
}
