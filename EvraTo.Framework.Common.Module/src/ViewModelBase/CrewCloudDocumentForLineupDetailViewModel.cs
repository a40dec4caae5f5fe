/*
 * Wraps a CrewCloudDocumentForLineupDetail entity so a view can bind to it. Each property reads
 * from the wrapped entity and writes back to it, and a write that changes the value calls
 * AddConditionalIsDirty before raising change notification. Two commands act on the document
 * identified by EttId: one downloads it through the document service, and the other asks the user
 * to confirm and then deletes it through the crewing data service. Both commands wrap the service
 * call in AddIsBusy/RemoveIsBusy. After a successful delete, the optional callback given to a
 * constructor runs, and Cleanup drops the commands and that callback.
 */
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Constants;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This create the Wrapper object/view model for Crew, Here you need to provide the contract name and it will generate the view model with all properties available
    /// </summary>
    public class CrewCloudDocumentForLineupDetailViewModel : BaseEntityWrapper<CrewCloudDocumentForLineupDetail>
    {
        #region Declarations       
        /// <summary>
        /// Set only by the constructor that takes an action; otherwise it stays null and
        /// DeleteAttachment skips the call.
        /// </summary>
        private Action _onDocumentDeleteSuccess;
        /// <summary>
        /// Backing field for SrNum, held on the view model itself rather than on the wrapped
        /// entity.
        /// </summary>
        private int _srNum;
        #endregion

        #region Public Properties

        /// <summary>
        /// Every setter in this class follows the same rule. With no entity, the write is dropped
        /// and no notification is raised. An unchanged value still raises PropertyChanged but does
        /// not call AddConditionalIsDirty. For example, writing "A" when the entity already holds
        /// "A" only notifies.
        /// </summary>
        public string AtdId
        {
            get { return Entity?.AtdId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AtdId, value))
                    {
                        Entity.AtdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AtdId);
                }
            }
        }

        /// <summary>
        /// The value read here identifies the document in both the download request and the delete
        /// request, so both commands act on whatever EttId holds when they run.
        /// </summary>
        public string EttId
        {
            get { return Entity?.EttId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        /// <summary>
        /// Same write-through rule as AtdId: the entity changes and is marked dirty only when the
        /// new value differs.
        /// </summary>
        public string CrwId
        {
            get { return Entity?.CrwId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public string SetId
        {
            get { return Entity?.SetId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        /// <summary>
        /// Write-through like the other string properties; a null entity makes the getter return
        /// null and the setter do nothing.
        /// </summary>
        public string LineupId
        {
            get { return Entity?.LineupId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineupId, value))
                    {
                        Entity.LineupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineupId);
                }
            }
        }

        public string SubTypeId
        {
            get { return Entity?.SubTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubTypeId, value))
                    {
                        Entity.SubTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubTypeId);
                }
            }
        }

        /// <summary>
        /// Free text kept on the entity; changing it marks the wrapper dirty like any other field.
        /// </summary>
        public string Notes
        {
            get { return Entity?.Notes; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string SubTypeDesc
        {
            get { return Entity?.SubTypeDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubTypeDesc, value))
                    {
                        Entity.SubTypeDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubTypeDesc);
                }
            }
        }

        public string EttDesc
        {
            get { return Entity?.EttDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EttDesc, value))
                    {
                        Entity.EttDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttDesc);
                }
            }
        }

        /// <summary>
        /// object.Equals on nullable dates compares their values, so null to null counts as
        /// unchanged, while null to a date (or the reverse) is written and marks dirty.
        /// </summary>
        public DateTime? DownloadBySF
        {
            get { return Entity?.DownloadBySF; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DownloadBySF, value))
                    {
                        Entity.DownloadBySF = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DownloadBySF);
                }
            }
        }
        /// <summary>
        /// Same nullable-date rule as DownloadBySF.
        /// </summary>
        public DateTime? LastDownloadBySF
        {
            get { return Entity?.LastDownloadBySF; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastDownloadBySF, value))
                    {
                        Entity.LastDownloadBySF = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastDownloadBySF);
                }
            }
        }

        /// <summary>
        /// Same nullable-date rule as DownloadBySF; the getter yields null both when the entity is
        /// missing and when the entity holds no value.
        /// </summary>
        public DateTime? ReadBySF
        {
            get { return Entity?.ReadBySF; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReadBySF, value))
                    {
                        Entity.ReadBySF = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReadBySF);
                }
            }
        }

        #endregion Public Properties

        #region Command

        /// <summary>
        /// Created lazily on first read and then reused; Cleanup clears the field, so a later read
        /// builds a fresh command.
        /// </summary>
        private RelayCommand _downloadCommand;
        /// <summary>
        /// Download command
        /// </summary>
        public RelayCommand DownloadCommand
        {
            get
            {
                return _downloadCommand ?? (_downloadCommand = new RelayCommand(Download));
            }
        }

        /// <summary>
        /// Bound to the confirmation step, not to the delete itself, so the user is always asked
        /// first.
        /// </summary>
        private RelayCommand _deleteAttachmentCommand;
        /// <summary>
        /// Delete attachment command
        /// </summary>
        public RelayCommand DeleteAttachmentCommand
        {
            get
            {
                return _deleteAttachmentCommand ?? (_deleteAttachmentCommand = new RelayCommand(DeleteAttachmentConfirmation));
            }
        }

        #endregion
        #region Commands Implementations

        /// <summary>
        /// To Download Documnet From Azure
        /// </summary>
        private async void Download()
        {
            // The held cancellation token is released before a new one is created for this
            // request, which ties each download to its own token.
            ReleaseCurrentCancelationToken();
            // Paired with RemoveIsBusy in the finally block, so the busy count is restored on
            // every exit path.
            AddIsBusy();
            string filePath;

            try
            {
                // The request carries this row's EttId and a fixed EtxId; the second argument is
                // passed as null.
                filePath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest
                {
                    EttId = this.EttId,
                    EtxId = "GLAS00000101",
                }, null, CreateCurrentCancelationToken());

            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                // Runs whether the download finished, was cancelled, or threw; only
                // OperationCanceledException is caught above, and no message is shown for it.
                RemoveIsBusy();
            }



        }

        /// <summary>
        /// To Delete Documnet 
        /// </summary>
        private void DeleteAttachmentConfirmation()
        {
            // The callback receives a nullable bool. Only an explicit true goes on to delete,
            // while false or null leaves the document in place.
            VMService.DialogService.Confirm("Are you sure you want to delete the attachment?",
                  (result) =>
                  {
                      if (result.HasValue && result.Value)
                      {
                          DeleteAttachment();

                      }
                  });
        }

        /// <summary>
        /// To Delete Attachment after confirmation
        /// </summary>
        private async void DeleteAttachment()
        {
            // Starts false so that a cancelled call falls through to the error alert below.
            var documentResponse = false;
            AddIsBusy();
            try
            {

                // EttId is sent as the only element of the new-system id list, with the old-system
                // id left null. This uses the current token rather than creating one, as Download
                // does.
                documentResponse = await VMService.DataService.CrewingDataserviceAPI.DeleteCrewDocumentScanned(new DeleteCrewDocumentScannedRequest
                {
                    OldSystemDocumentId = null,
                    NewSystemDocumentId = new List<string>() { EttId }

                }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // Worked case: if the call is cancelled, the exception is swallowed, documentResponse
            // stays false, the error alert is shown, and the callback below does not run.
            if (documentResponse)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Success! This attachment has been deleted.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Sorry! This attachment has not been deleted.");
            }

            // Runs after the success alert, and only when the service returned true and a callback
            // was supplied.
            if (documentResponse && _onDocumentDeleteSuccess != null)
            {
                _onDocumentDeleteSuccess();
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Clears both cached commands and the owner's callback before the base cleanup, so this
        /// object no longer holds a reference to the owner.
        /// </summary>
        public override void Cleanup()
        {
            _downloadCommand = null;
            _deleteAttachmentCommand = null;
            _onDocumentDeleteSuccess = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Wraps a caller-supplied entity, passing false, true, true to the base constructor.
        /// </summary>
        public CrewCloudDocumentForLineupDetailViewModel(CrewCloudDocumentForLineupDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// The action runs after the document is deleted, so the owner can refresh itself.
        /// </summary>
        public CrewCloudDocumentForLineupDetailViewModel(CrewCloudDocumentForLineupDetail entity, INavigationContext context, Action onDocumentDeleteSuccess)
            : this(entity, context)
        {
            // Stored for DeleteAttachment; the chained constructor has already set up the base
            // wrapper.
            _onDocumentDeleteSuccess = onDocumentDeleteSuccess;
        }

        /// <summary>
        /// Backed by _srNum rather than the entity, so its value is never written into the wrapped
        /// entity.
        /// </summary>
        public int SrNum
        {
            get { return _srNum; }
            set { Set(() => SrNum, ref _srNum, value); }
        }

        /// <summary>
        /// Like the two-argument entity constructor, except the caller chooses the
        /// isStartMarkingDirty flag.
        /// </summary>
        public CrewCloudDocumentForLineupDetailViewModel(CrewCloudDocumentForLineupDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the next constructor with isStartMarkingDirty true, which creates a new empty
        /// entity.
        /// </summary>
        public CrewCloudDocumentForLineupDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh entity and passes true as the third base argument; the constructors that
        /// receive an entity pass false there.
        /// </summary>
        public CrewCloudDocumentForLineupDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewCloudDocumentForLineupDetail(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
