/*
 * Wraps a ship-to-ship port activity detail for editing, forwarding each property to the wrapped
 * entity with dirty tracking on real changes and a change notification. CreateValidations must be
 * called to register the required-field rules for vessel name and IMO number.
 * InitialiseAttachments builds the attachment collection on first use, keyed by the detail and
 * vessel ids, and refreshes it on every call. Cleanup releases that collection, and two public
 * Action fields let the owner be told about collection and activity-type changes.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PosPortSTSVesselDetailViewModel : BaseEntityWrapper<PosPortSTSVesselDetail>
    {


        #region Public Properties

        public DateTime? PsdActivityDate
        {
            get { return Entity?.PsdActivityDate; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.PsdActivityDate, value))
                {
                    Entity.PsdActivityDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PsdActivityDate);
            }
        }

        public decimal? PsdQuantity
        {
            get { return Entity?.PsdQuantity; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.PsdQuantity, value))
                {
                    Entity.PsdQuantity = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PsdQuantity);
            }
        }


        public bool? PsdIsDeleted
        {
            get { return Entity?.PsdIsDeleted; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.PsdIsDeleted, value))
                {
                    Entity.PsdIsDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PsdIsDeleted);
            }
        }

        /// <summary>
        /// Reads Guid.Empty when there is no entity, since the property is not nullable.
        /// </summary>
        public Guid UniqueIdentifier
        {
            get { return Entity?.UniqueIdentifier ?? Guid.Empty; }
            set
            {
                if (Entity == null)
                    return;

                if (!Equals(Entity.UniqueIdentifier, value))
                {
                    Entity.UniqueIdentifier = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UniqueIdentifier);
            }
        }

        #endregion
        /// <summary>
        /// Whitespace-only names and IMO numbers count as blank. Unlike the rules in the charter
        /// history wrapper, these return an empty string rather than null when the field is filled.
        /// </summary>
        public void CreateValidations()
        {
            AddPropertyValidation(() => PsdVesselName,
             () => string.IsNullOrWhiteSpace(PsdVesselName) ? string.Format("{0} cannot be blank",
                 "Vessel Name") : string.Empty);
            AddPropertyValidation(() => PsdVesselIMO,
            () => string.IsNullOrWhiteSpace(PsdVesselIMO) ? string.Format("{0} cannot be blank",
                "IMO Number") : string.Empty);

        }

        public void InitialiseAttachments()
        {
            // The collection and its change subscription are created only once, so SourceId and
            // VesselId are taken from the first call. Later calls only refresh the existing
            // collection.
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = PsdId,
                    VesselId = VesId,
                    DocumentSubModule = SubModule.CPPortSTSDetail,
                    Category = DocumentCategory.FilesAttachment,
                    EtxId = "GLAS00000204"
                });
                Attachments.OnDocumentCollectionChanged += AttachmentList_CollectionChanged;
            }

            Attachments.Refresh();
        }

        #region Public Events

        /// <summary>
        /// These are plain delegate fields, not events, so any holder can replace or invoke them.
        /// Both raisers below do nothing when the field is unset.
        /// </summary>
        public Action IsCollectionChanged;

        public Action OnActivityTypeChanged;

        public void RaiseIsCollectionChanged()
        {
            if (IsCollectionChanged != null)
            {
                IsCollectionChanged();
            }
        }

        private void OnPlkIdActivityTypeChanged()
        {
            if (OnActivityTypeChanged != null)
            {
                OnActivityTypeChanged();
            }
        }

        #endregion

        #region Overrides

        public override void Cleanup()
        {
            // The collection is cleaned up and dropped, so a later InitialiseAttachments call
            // builds a new one.
            if (Attachments != null)
            {
                Attachments.Cleanup();
                Attachments = null;
            }

            base.Cleanup();
        }
        #endregion

        private DocumentDetailCollectionViewModel _attachments;
    }
}
