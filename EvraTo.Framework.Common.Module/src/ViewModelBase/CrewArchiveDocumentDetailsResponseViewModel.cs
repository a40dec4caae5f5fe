/*
 * Wraps a CrewArchiveDocumentDetailsResponse for binding and adds one action: un-archiving the
 * document through the crewing data service. UnArchiveDocument replaces the current cancellation
 * token, shows the busy indicator and awaits UnArchiveCrewDocument. On a true result it shows a
 * success alert and broadcasts an EntityChangedMessage with ChangeTypes.PARTIAL through the
 * MvvmLight default messenger; any other outcome shows a single error alert. ArchievedByUser
 * prefers the display name of the attached user detail and falls back to CrdArchivedBy. The
 * remaining properties read through to the entity, returning defaults when none is wrapped, and on
 * write call AddConditionalIsDirty only when the value differs, raising PropertyChanged on every
 * write while an entity is present.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no constructors, so instances come from the implicit parameterless one.
    /// UnArchiveDocument relies on VMService being available, and the change message reads
    /// NavigationContext.
    /// </summary>
    public class CrewArchiveDocumentDetailsResponseViewModel : BaseEntityWrapper<CrewArchiveDocumentDetailsResponse>
    {

        #region properties

        bool _isCovidVaccineTypeDocument = false;
        
        /// <summary>
        /// Read-only and computed on each read, with no setter and no change notification of its
        /// own.
        /// </summary>
        public string ArchievedByUser
        {
            get
            {
                // Falls back in order. It returns the user detail's display name when the entity,
                // UserDetail and UsrDisplayName are all non-null; otherwise it returns
                // CrdArchivedBy, which is itself null when there is no entity. For example, a
                // UserDetail whose UsrDisplayName is null yields CrdArchivedBy, but an empty
                // display name is returned as is, since only null triggers the fallback.
                return (this.Entity != null && this.Entity.UserDetail != null && this.Entity.UserDetail.UsrDisplayName != null) ? this.Entity.UserDetail.UsrDisplayName : this.CrdArchivedBy;
            }
        }
        
        #endregion properties


        #region public methods

        /// <summary>
        /// Callers can await this without guarding against exceptions from the service call,
        /// because both a failure and a cancellation are caught and end in the error alert.
        /// crewDocumentId is passed to the service unchanged and is not checked here.
        /// </summary>
        public async Task UnArchiveDocument(string crewDocumentId)
        {
            this.ReleaseCurrentCancelationToken();
            // A new token is taken for each call, after the previous one is released, and it is
            // the only token handed to the service call below.
            CancellationToken token = this.CreateCurrentCancelationToken();
            // Starts false so that any path other than the awaited call returning true, including
            // both catch blocks, lands in the error branch.
            bool success = false;
            // Busy is added before the await and removed after the catch, so the indicator covers
            // the whole call and is counted down once for each count up when the call returns,
            // fails or is cancelled.
            this.AddIsBusy();
            // OperationCanceledException is caught before Exception because C# requires the more
            // specific catch first. Both blocks are empty, so cancellation and failure end the
            // same way.
            try
            {
                // The awaited result alone decides the outcome. The wrapped entity is not changed
                // here, so properties such as CrdCanUnarchieve keep their current values in this
                // wrapper.
                success = await this.VMService.DataService.CrewingDataserviceAPI.UnArchiveCrewDocument(crewDocumentId, token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
            }
            this.RemoveIsBusy();
            // Busy is already cleared before either alert is shown.
            if (success)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Success! This document has been un-archived.");
                // The change message is sent only on success and only after the success alert
                // call, so listeners are not told about a failed or cancelled attempt.
                this.RaiseEntityChangeMessage(ChangeTypes.PARTIAL);
            }
            else
            {
                // The same message covers a false result, a failed call and a cancelled call, so
                // the user is not told which one happened.
                this.VMService.DialogService.AlertOnUI(MessageType.ERROR, "Sorry! This document has not been un-archived.");
            }            
        }

        #endregion public methods


        #region Entity Propertiees

        /// <summary>
        /// Zero when no entity is wrapped. Ints are boxed for object.Equals, so writing 3 over 3 is
        /// not a change but still notifies.
        /// </summary>
        public int NoOfAttachments
        {
            get
            {
                return this.Entity != null ? this.Entity.NoOfAttachments : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfAttachments, value))
                    {
                        this.Entity.NoOfAttachments = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NoOfAttachments);
                }
            }
        }

        /// <summary>
        /// Stored on the entity alongside the numeric CrdCraStatus. This wrapper keeps no link
        /// between the two, so setting one does not update the other.
        /// </summary>
        public string CRAStatusDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.CRAStatusDescription : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CRAStatusDescription, value))
                    {
                        this.Entity.CRAStatusDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CRAStatusDescription);
                }
            }
        }

        public string CadId
        {
            get
            {
                return this.Entity != null ? this.Entity.CadId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CadId, value))
                    {
                        this.Entity.CadId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CadId);
                }
            }
        }

        public string CdaId
        {
            get
            {
                return this.Entity != null ? this.Entity.CdaId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CdaId, value))
                    {
                        this.Entity.CdaId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CdaId);
                }
            }
        }

        public string CrdApprovedBy
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdApprovedBy : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdApprovedBy, value))
                    {
                        this.Entity.CrdApprovedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdApprovedBy);
                }
            }
        }

        /// <summary>
        /// ArchievedByUser reads this as its fallback, but this setter announces only
        /// CrdArchivedBy, so a binding to ArchievedByUser is not told of the change.
        /// </summary>
        public string CrdArchivedBy
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdArchivedBy : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdArchivedBy, value))
                    {
                        this.Entity.CrdArchivedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdArchivedBy);
                }
            }
        }

        public Nullable<System.DateTime> CrdArchivedOn
        {
            get
            {
                // new Nullable<DateTime>() has no value, so this reads null when no entity is
                // wrapped, the same as an entity with no archive date.
                return this.Entity == null ? new Nullable<System.DateTime>() : this.Entity.CrdArchivedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both sides box to null when they have no value, so writing null over null
                    // counts as equal and nothing is marked dirty. Writing null over a date does
                    // count as a change.
                    if (!object.Equals(this.Entity.CrdArchivedOn, value))
                    {
                        this.Entity.CrdArchivedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdArchivedOn);
                }
            }
        }

        public bool CrdCancelled
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdCancelled : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdCancelled, value))
                    {
                        this.Entity.CrdCancelled = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdCancelled);
                }
            }
        }

        /// <summary>
        /// Copied from the entity. UnArchiveDocument does not consult it, so the decision to offer
        /// the action rests with the callers.
        /// </summary>
        public bool CrdCanUnarchieve
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdCanUnarchieve : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdCanUnarchieve, value))
                    {
                        this.Entity.CrdCanUnarchieve = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdCanUnarchieve);
                }
            }
        }

        public string CrdComments
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdComments : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdComments, value))
                    {
                        this.Entity.CrdComments = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdComments);
                }
            }
        }

        public string CrdCountry
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdCountry : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdCountry, value))
                    {
                        this.Entity.CrdCountry = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdCountry);
                }
            }
        }

        public Nullable<int> CrdCraStatus
        {
            get
            {
                // Reads null without an entity; a stored number is returned as is, without any
                // lookup of its description.
                return this.Entity == null ? new Nullable<int>() : this.Entity.CrdCraStatus;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdCraStatus, value))
                    {
                        this.Entity.CrdCraStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdCraStatus);
                }
            }
        }

        /// <summary>
        /// No ordering between CrdIssued and CrdExpiry is enforced here; any pair of values is
        /// accepted and stored.
        /// </summary>
        public Nullable<System.DateTime> CrdExpiry
        {
            get
            {
                return this.Entity == null ? new Nullable<System.DateTime>() : this.Entity.CrdExpiry;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdExpiry, value))
                    {
                        this.Entity.CrdExpiry = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdExpiry);
                }
            }
        }

        public string CrdId
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdId, value))
                    {
                        this.Entity.CrdId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdId);
                }
            }
        }

        public string CrdIdCra
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdIdCra : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdIdCra, value))
                    {
                        this.Entity.CrdIdCra = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdIdCra);
                }
            }
        }

        /// <summary>
        /// False without an entity, so an unwrapped row never reads as the primary document.
        /// </summary>
        public bool CrdIsPrimaryDocument
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdIsPrimaryDocument : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdIsPrimaryDocument, value))
                    {
                        this.Entity.CrdIsPrimaryDocument = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdIsPrimaryDocument);
                }
            }
        }

        public Nullable<System.DateTime> CrdIssued
        {
            get
            {
                return this.Entity == null ? new Nullable<System.DateTime>() : this.Entity.CrdIssued;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdIssued, value))
                    {
                        this.Entity.CrdIssued = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdIssued);
                }
            }
        }

        public string CrdNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdNumber, value))
                    {
                        this.Entity.CrdNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdNumber);
                }
            }
        }

        public string CrdPlace
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdPlace : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdPlace, value))
                    {
                        this.Entity.CrdPlace = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdPlace);
                }
            }
        }

        public Nullable<System.DateTime> CrdRevalid
        {
            get
            {
                return this.Entity == null ? new Nullable<System.DateTime>() : this.Entity.CrdRevalid;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdRevalid, value))
                    {
                        this.Entity.CrdRevalid = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdRevalid);
                }
            }
        }

        public string CrdReviewedBy
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdReviewedBy : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdReviewedBy, value))
                    {
                        this.Entity.CrdReviewedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdReviewedBy);
                }
            }
        }

        public Nullable<System.DateTime> CrdReviewedOn
        {
            get
            {
                return this.Entity == null ? new Nullable<System.DateTime>() : this.Entity.CrdReviewedOn;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdReviewedOn, value))
                    {
                        this.Entity.CrdReviewedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdReviewedOn);
                }
            }
        }

        /// <summary>
        /// Stored separately from CrewDocumentStatu; setting either one leaves the other unchanged.
        /// </summary>
        public string CrdStatus
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdStatus : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdStatus, value))
                    {
                        this.Entity.CrdStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdStatus);
                }
            }
        }

        public string CrdSupersededBy
        {
            get
            {
                return this.Entity != null ? this.Entity.CrdSupersededBy : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrdSupersededBy, value))
                    {
                        this.Entity.CrdSupersededBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrdSupersededBy);
                }
            }
        }

        public string CrwId
        {
            get
            {
                return this.Entity != null ? this.Entity.CrwId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrwId, value))
                    {
                        this.Entity.CrwId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrwId);
                }
            }
        }

        public string DocId
        {
            get
            {
                return this.Entity != null ? this.Entity.DocId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocId, value))
                    {
                        this.Entity.DocId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DocId);
                }
            }
        }

        public string DstId
        {
            get
            {
                return this.Entity != null ? this.Entity.DstId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DstId, value))
                    {
                        this.Entity.DstId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DstId);
                }
            }
        }

        /// <summary>
        /// For reference types such as this one, object.Equals uses the type's own Equals, which is
        /// reference equality unless CrewDocumentStatusDetials overrides it. In that case,
        /// assigning a different instance with the same content marks the wrapper dirty.
        /// </summary>
        public CrewDocumentStatusDetials CrewDocumentStatu
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewDocumentStatu : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewDocumentStatu, value))
                    {
                        this.Entity.CrewDocumentStatu = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewDocumentStatu);
                }
            }
        }

        public CrewDocumentTypeDetails CrewDocumentType
        {
            get
            {
                return this.Entity != null ? this.Entity.CrewDocumentType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewDocumentType, value))
                    {
                        this.Entity.CrewDocumentType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewDocumentType);
                }
            }
        }

        /// <summary>
        /// ArchievedByUser reads UsrDisplayName from this object, yet this setter announces only
        /// UserDetail, so a binding to ArchievedByUser keeps its old text.
        /// </summary>
        public UserDetails UserDetail
        {
            get
            {
                return this.Entity != null ? this.Entity.UserDetail : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UserDetail, value))
                    {
                        this.Entity.UserDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UserDetail);
                }
            }
        }

        /// <summary>
        /// Returns and stores the same reference the entity holds. Edits made inside the returned
        /// object bypass this setter, so they neither mark the wrapper dirty nor raise a
        /// notification.
        /// </summary>
        public CrewCovidVaccineDocumentDetails CRWCovidVaccine
        {
            get
            {
                return this.Entity != null ? this.Entity.CRWCovidVaccine : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CRWCovidVaccine, value))
                    {
                        this.Entity.CRWCovidVaccine = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CRWCovidVaccine);
                }
            }
        }

        #endregion Entity Propertiees

        /// <summary>
        /// Tells the listeners in this navigation context that this document changed.
        /// </summary>
        private void RaiseEntityChangeMessage(ChangeTypes changeType)
        {
            // Sent through the MvvmLight process-wide default messenger, with this wrapper as the
            // payload. When NavigationContext is null, the ID falls back to string.Empty instead
            // of throwing. The message is sent without a messenger token, so delivery goes to
            // recipients registered for this message type.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<CrewArchiveDocumentDetailsResponseViewModel>(this, changeType, NavigationContext?.ID ?? string.Empty));
        }
    }
}
