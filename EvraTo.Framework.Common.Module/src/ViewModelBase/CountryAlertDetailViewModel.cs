/*
 * Adds the hand-written behaviour of the country alert detail view model: an attachment collection
 * tied to the alert's PatId, validation of Title and Description, identifier seeding for new
 * records, and teardown. InitialseAttachments builds the collection, refreshes it and routes its
 * change events through RaiseExternalChanges to the ExternalChanges callback; after each completed
 * refresh, property-value changes inside the collection are routed the same way. IsAlertDirty
 * combines the entity's dirty state with that of the collection and its items, and Cleanup
 * detaches those handlers before releasing the collection.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CountryAlertDetailViewModel
    {
        /// <summary>
        /// A single callback fired for attachment changes; assigning it with = replaces any earlier
        /// callback, and Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;
        private DocumentDetailCollectionViewModel _attachments;

        #region Custom
        private void InitialseAttachments()
        {
            if (Attachments == null)
            {
                // Built only when no collection exists yet; SourceId captures PatId at this
                // moment, so later PatId changes need SetSourceId to keep the parameters in step.
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext,
                    new AttachmentParameters
                    {
                        IsFinalSave = false,
                        DocumentSubModule = SubModule.COUNTRYALERTDETAIL,
                        Category = DocumentCategory.SignalProcedure,
                        DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.Images),
                        SourceId = PatId,
                        EtxId = "GLAS00000135"
                    });
            }
            Attachments.Refresh();
            Attachments.OnRefreshComplete += OnRefreshComplete;
            Attachments.OnDocumentCollectionChanged += RaiseExternalChanges;
        }

        private void OnRefreshComplete()
        {
            // Does nothing once Cleanup has cleared the field.
            if (_attachments != null)
            {
                _attachments.OnPropertyValuesChanged += RaiseExternalChanges;
            }
        }

        private void RaiseExternalChanges()
        {
            // The null check lets this run with no callback set or after Cleanup.
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private void CreateValidations()
        {
            // Each rule returns its error text, or string.Empty when the value passes; a title of
            // only spaces fails.
            AddPropertyValidation(() => Title, () => string.IsNullOrWhiteSpace(Title) ? "Title cannot be blank." : string.Empty);
            AddPropertyValidation(() => Description, () => IsDescriptionBlank() ? "Description cannot be blank." : string.Empty);
        }

        private bool IsDescriptionBlank()
        {
            if (string.IsNullOrWhiteSpace(Description))
            {
                return true;
            }

            // Description is parsed as HTML and exported as plain text, so markup with no visible
            // text, such as "<p> </p>", counts as blank.
            Telerik.Windows.Documents.FormatProviders.ITextBasedDocumentFormatProvider fixedDocumentProvider = new Telerik.Windows.Documents.FormatProviders.Txt.TxtFormatProvider();
            Telerik.Windows.Documents.FormatProviders.Html.HtmlFormatProvider htmlFormatProvider = new Telerik.Windows.Documents.FormatProviders.Html.HtmlFormatProvider();
            var finalText = fixedDocumentProvider.Export(htmlFormatProvider.Import(Description));
            return string.IsNullOrWhiteSpace(finalText);
        }

        private void InitialiseRowGuid()
        {
            if (Entity != null && IsNew)
            {
                // Writes the entity directly rather than through the RowIdentifier property, so no
                // hook, dirty mark or notification fires; existing records keep their stored
                // identifier.
                Entity.RowIdentifier = Guid.NewGuid();
            }
        }
        #endregion

        #region Methods
        public async Task UploadAttachments()
        {
            // Busy state is entered before the upload and always left in finally; Attachments must
            // already exist, otherwise a NullReferenceException propagates.
            AddIsBusy();
            try
            {
                await Attachments.UploadAttachments(null, PatId, DocumentCategory.SignalProcedure, null);
            }
            catch (OperationCanceledException)
            {
                // Fails silently if user cancels whole process
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public void SetSourceId(string patId)
        {
            // Goes through the PatId setter, so the hooks, dirty mark and notification apply; the
            // parameters then get PatId as stored, which may differ from patId if a hook altered
            // it, or be null with no entity.
            PatId = patId;
            if (_attachments != null && _attachments.Parameters != null)
            {
                _attachments.Parameters.SourceId = PatId;
            }
        }

        public bool IsAlertDirty()
        {
            // For example, an unedited alert with one edited attachment returns true through the
            // Any clause.
            return IsDirty
                || (_attachments != null && (_attachments.IsDirty
                        || _attachments.Any(attachment => attachment.IsDirty)));
        }

        public override void Cleanup()
        {
            if (_attachments != null)
            {
                // Removes the handlers added in InitialseAttachments and OnRefreshComplete before
                // the collection's own Cleanup runs and the field is cleared.
                Attachments.OnRefreshComplete -= OnRefreshComplete;
                Attachments.OnDocumentCollectionChanged -= RaiseExternalChanges;
                _attachments.OnPropertyValuesChanged -= RaiseExternalChanges;
                _attachments.Cleanup();
                _attachments = null;
            }
            ExternalChanges = null;
            base.Cleanup();
        }
        #endregion

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            // Notifies even when the same instance is reassigned, and leaves handlers on any
            // previous collection in place.
            set
            {
                _attachments = value;
                RaisePropertyChanged(() => Attachments);
            }
        }
    }
}
