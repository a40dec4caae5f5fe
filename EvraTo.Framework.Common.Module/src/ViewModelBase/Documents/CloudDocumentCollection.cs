/*
 * Loads the cloud documents of one category that are matched to one identifier, and lets the user
 * add files (through a file dialog or by dropping them), delete them and view the selected one.
 * The constructor builds a fixed search request and registers for two change messages. Refresh
 * sends that request and wraps each result in a view model. Both ways of adding files pass the
 * file names to the upload navigation through AddDocuments. Change messages for the same
 * identifier start a reload, and Cleanup unregisters them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Documents
{
    public partial class CloudDocumentCollection : BaseEntityCollection<CloudDocumentSearchResponseViewModel>, IDropTarget
    {
        /// <summary>
        /// Built once in the constructor for the single category and identifier this collection was
        /// created with; every Refresh reuses it unchanged.
        /// </summary>
        private readonly CloudDocumentSearchRequest _request;
        private readonly string _id;
        private readonly DocumentCategory _category;
        private readonly DocumentFileCategory? _fileType;

        private RelayCommand _viewDocumentCommand;
        /// <summary>
        /// Created on first use, with CanViewDocument as its CanExecute, so View is enabled only
        /// while an item is selected.
        /// </summary>
        public RelayCommand ViewDocumentCommand => _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand(ViewDocument, CanViewDocument));

        public CloudDocumentCollection(INavigationContext context, DocumentCategory category, string id) : base(context)
        {
            // Both registrations use this instance as recipient, which is what Cleanup passes to
            // Unregister; either message reloads the list only when its MatchedId equals this
            // collection's id.
            Messenger.Default.Register<EntityChangedMessage<CloudFile>>(this, CloudDocumentChanged);
            Messenger.Default.Register<EntityChangedMessage<CloudDocumentSearchResponse>>(this, CloudDocumentChanged);
            _id = id;
            _category = category;
            _request = new CloudDocumentSearchRequest
            {
                DocumentCategories = new List<DocumentCategory> { category },
                MatchedIdentifiers = new List<string> { id }
            }; 
        }

        protected override async Task Refresh(CancellationToken token)
        {
            var docs = await VMService.DataService.SolmeLixDocumentServiceAPI.CloudDocumentSearch(_request, token);

            // A null reply adds nothing; each returned document is wrapped in a view model sharing
            // this navigation context.
            if(docs != null)
            {
                AddRange(docs.Select(x => new CloudDocumentSearchResponseViewModel(x, NavigationContext)));
            }
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    // Add and Delete bind commands from the base class, while View binds this
                    // class's ViewDocumentCommand.
                    Label = "Add",
                    Command = AddCommand,
                    Icon = new ResourceIcon("PlusGeometry"),
                    EllipseSize = 17
                },
                new MenuItem
                {
                    Label = "Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                },
                new MenuItem
                {
                    Label = "View",
                    Command = ViewDocumentCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                }
        };

        }

        /// <summary>
        /// Files can be dropped here; other drag data is not taken.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // A null sequence, or one without any FileDragData item, refuses the drop; a mix of
            // files and other drag data is accepted.
            return data != null && data.OfType<FileDragData>().Any();
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // Only the FileDragData items are used and other drag data in the same drop is
            // ignored; their file names go to the same upload path as the file dialog.
            var fileData = data.OfType<FileDragData>().ToList();
            AddDocuments(fileData.Select(x => x.FileName));
        }

        /// <summary>
        /// A document can be viewed once one is selected.
        /// </summary>
        private bool CanViewDocument()
        {
            return SelectedItem != null;
        }

        private async void ViewDocument()
        {
            // Checked again so that a call with nothing selected does nothing instead of using a
            // null SelectedItem.
            if(CanViewDocument())
            {
                await SelectedItem.ViewFile();
            }
        }

        protected override async Task ExecuteDelete(CloudDocumentSearchResponseViewModel item)
        {
            // Deletion is handed to the item view model; this method does not remove the item from
            // the list itself.
            await item.Delete();
        }

        private static FileDialogParameters GetDialogParameters()
        {
            var fileParams = new FileDialogParameters(true)
            { Filter = @"Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png", Title = "Open", Multiselect = true };
            // The filter has 13 description/pattern pairs, so it splits into 26 pieces and 26 / 2
            // = 13, which selects the last pair, "All Files", counting from one; adding a pair
            // keeps this pointing at the last entry.
            fileParams.FilterIndex = fileParams.Filter.Split('|').Length / 2;
            return fileParams;
        }

        /// <summary>
        /// The chosen files are uploaded; a cancelled dialog uploads nothing.
        /// </summary>
        protected override void ExecuteAdd()
        {
            VMService.DialogService.OpenFileDialog(GetDialogParameters(), (b, result) =>
            {
                // b is nullable, so only an explicit true counts; a null or empty FileNames list
                // is skipped as well.
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddDocuments(result.FileNames);
                }
            });
        }

        private void AddDocuments(IEnumerable<string> files)
        {
            // The files are handed to the navigation service together with this collection's id
            // and category, which ties the uploads to the same identifier the search matches on;
            // the names are materialised into a list first.
            VMService.ModuleNavigationService.Common.UploadCloudDocuments(NavigationContext, files.ToList(), _id, _category, _fileType);
        }

        private void CloudDocumentChanged(EntityChangedMessage<CloudFile> message)
        {
            // Messages with no entity, or for another identifier, are ignored; matching ones start
            // a reload without awaiting it.
            if (message.Entity != null && _id == message.Entity.MatchedId)
            {
                Refresh();
            }
        }

        private void CloudDocumentChanged(EntityChangedMessage<CloudDocumentSearchResponse> message)
        {
            if (message.Entity != null && _id == message.Entity.MatchedId)
            {
                Refresh();
            }
        }

        public override void Cleanup()
        {
            // Both message types are unregistered before the base cleanup, so change messages no
            // longer reload this instance.
            Messenger.Default.Unregister<EntityChangedMessage<CloudFile>>(this, CloudDocumentChanged);
            Messenger.Default.Unregister<EntityChangedMessage<CloudDocumentSearchResponse>>(this, CloudDocumentChanged);
            base.Cleanup();
        }
    }
}
