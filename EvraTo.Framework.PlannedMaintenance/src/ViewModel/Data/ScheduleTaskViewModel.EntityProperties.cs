/*
 * Wraps a ScheduleTask entity for editing in the planned-maintenance screens. The constructor
 * subscribes to MvvmLight messenger traffic (extra parts, mapped ranks, certificates, approver and
 * job-kind flags) and then runs OnInitialised. CBMStandardList rows get their from/to values from
 * one of three sources: the server via GetCbmTaskConditionValues, the entity's own
 * CBMTaskConditions via SetConditionValues, or a user-edited set via SetEditedStandards; the first
 * two lock each matched row read-only. A component image can be picked from disk and handed to the
 * image editor, or fetched from cloud storage and opened by the shell, with a ProgressIndicator
 * attached and detached around the download. The entity properties forward to Entity and tolerate
 * a null Entity; they run a Changing hook that may rewrite the value, mark the wrapper dirty only
 * on a real change, and raise PropertyChanged on every assignment made while Entity is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        private bool _isInitialIntervalLoad = true;
        private int _loadItemsCount = 0;
        private bool _isInitialImageLoad = true;
        private bool _isStaffListVisible = true;
        #region constructor

        /// <summary>
        /// Registers every messenger handler before copying the constructor arguments into fields,
        /// then calls OnInitialised last, so those fields are already in place when it runs.
        /// </summary>
        public ScheduleTaskViewModel(ScheduleTask entity, INavigationContext context, string isCbmTaskId,
            string mldIndicationTypeId, bool isPendingJob = false, string vesselId = null)
            : base(entity, context, false, true)
        {
            // Extra-part messages use the entity's PtrId as token, so only messages sent for this
            // task's PtrId reach AddAddtionalParts.
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, entity.PtrId, AddAddtionalParts);
            // Rank lists, certificate lists and single TaskMappedRanks all use ID as token.
            // MvvmLight matches on message type as well as token, so the three registrations don't
            // collide.
            Messenger.Default.Register<List<TaskMappedRanks>>(this, ID,
                UpdateStaffDetails);
            // These bool registrations use fixed string tokens rather than a per-instance one, so
            // every registered instance receives each such message.
            Messenger.Default.Register<bool>(this, "ApproverRequired", HODApproverRequired);
            Messenger.Default.Register<bool>(this, "RoundsJobChangedToken", OnRoundsJobChanged);
            Messenger.Default.Register<bool>(this, "CertificateJobChangedToken", OnCertificatesJobChanged);
            Messenger.Default.Register<List<CertificateDocumentForMappingResponseViewModel>>(this, ID,
                AddCertificatesToLink);
            Messenger.Default.Register<TaskMappedRanks>(this, ID, AddThirdPartyDetails);
            RegisterMessengers();
            _vesselId = vesselId;
            _isPendingJob = isPendingJob;
            // A non-blank PstId is what switches the wrapper into CBM edit mode.
            IsCbmEdit = !string.IsNullOrWhiteSpace(PstId);
            _cbmTaskId = isCbmTaskId;
            // Writes straight to Entity rather than through the MlaIndicationTypeId property, so
            // that setter's Changing/Changed hooks and its AddConditionalIsDirty call don't run
            // during construction.
            Entity.MlaIndicationTypeId = mldIndicationTypeId;
            OnInitialised();
        }

        /// <summary>
        /// Shows the next-interval type only for a job that is not pending and has a non-blank
        /// NextDueDateIntervalType; either condition alone hides it.
        /// </summary>
        private void UpdateNextIntervalTypeVisibility()
        {
            IsNextIntervalTypeVisible = !_isPendingJob && !string.IsNullOrWhiteSpace(NextDueDateIntervalType);
        }

        /// <summary>
        /// Only ever sets a flag to true. An indication type matching neither key leaves both flags
        /// as they were, and a later change of type doesn't clear an earlier flag.
        /// </summary>
        private void SetJobTypeFromIndicationType()
        {
            if (MlaIndicationTypeId == WorkOrderIndicationType.Certificate.GetKeyValue())
            {
                _isCertificatesJob = true;
            }
            else if (MlaIndicationTypeId == WorkOrderIndicationType.Rounds.GetKeyValue())
            {
                _isRoundsJob = true;
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Asks the server for the condition ranges of the selected standard and copies them onto
        /// matching CBMStandardList rows, locking those rows. When nothing comes back, every row is
        /// reset to 0–0 and made editable instead.
        /// </summary>
        public async Task GetCbmTaskConditionValues()
        {
            List<CBMTaskCondition> conditionList = null;
            base.AddIsBusy();
            try
            {
                // The guard reads CbmTaskId, while the request carries the _cbmTaskId field set in
                // the constructor. A blank id skips the call, leaving conditionList null.
                if (!string.IsNullOrWhiteSpace(CbmTaskId))
                {
                    conditionList = await VMService.DataService.VesselServiceCoreAPI.GetCbmTaskConditionValues(
                        new GetCbmTaskConditionValuesRequest()
                        {
                            PttId = SelectedStandardId,
                            CbtId = _cbmTaskId
                        }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy indicator is cleared before the values are applied, because the rest of
                // the method only touches local collections.
                RemoveIsBusy();
            }

            if (conditionList != null && conditionList.Any())
            {
                foreach (var condition in conditionList)
                {
                    if (CBMStandardList != null && CBMStandardList.Any())
                    {
                        // Rows are matched by TcmId and only the first match is taken. Server
                        // conditions with no matching row are ignored, and rows with no matching
                        // condition keep their current values.
                        var cbmTaskCondition = CBMStandardList.Where(x => x.TcmId == condition.TcmId)
                            .FirstOrDefault();
                        if (cbmTaskCondition != null)
                        {
                            // The server path passes null as the third argument, whereas
                            // SetConditionValues passes the condition's TtvId.
                            cbmTaskCondition.SetFromAndToValue(condition.FromValue, condition.ToValue, null);
                            cbmTaskCondition.IsReadOnly = true;
                        }
                    }
                }
            }
            else
            {
                if (CBMStandardList != null && CBMStandardList.Any())
                {
                    // ToList takes a copy before ForEach. Both bounds become 0m, e.g. a row
                    // showing 2.5–7.0 turns into 0–0 and becomes editable again.
                    CBMStandardList.ToList().ForEach(x =>
                    {
                        x.SetFromAndToValue(0m, 0m, null);
                        x.IsReadOnly = false;
                    });
                }
            }
        }

        /// <summary>
        /// Restores the entity's saved condition ranges onto CBMStandardList, using only conditions
        /// whose PstId equals this task's PstId; conditions stored for another PstId are skipped.
        /// </summary>
        public void SetConditionValues()
        {
            if (Entity != null && Entity.CBMTaskConditions != null && Entity.CBMTaskConditions.Any(x => x.PstId == PstId))
            {
                // The filtered conditions are materialised first, so the enumeration is fixed
                // before any row is updated.
                foreach (var condition in Entity.CBMTaskConditions.Where(x => x.PstId == PstId).ToList())
                {
                    if (CBMStandardList != null && CBMStandardList.Any())
                    {
                        var cbmTaskCondition = CBMStandardList.Where(x => x.TcmId == condition.TcmId)
                            .FirstOrDefault();
                        if (cbmTaskCondition != null)
                        {
                            // Saved values are applied together with their TtvId and the row is
                            // locked, so the stored ranges can't be edited until something resets
                            // IsReadOnly.
                            cbmTaskCondition.SetFromAndToValue(condition.FromValue, condition.ToValue, condition.TtvId);
                            cbmTaskCondition.IsReadOnly = true;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Applies a user-edited set of conditions and marks the selected standard as "User
        /// Defined". Unlike the other two paths, it leaves each row's IsReadOnly untouched.
        /// </summary>
        private void SetEditedStandards(SpecialisedObservableCollection<CBMTaskConditionViewModel> editedStandrds)
        {
            // Assigns the backing field rather than the SelectedStandardId property, then raises
            // both notifications by hand so bindings still refresh.
            _selectedStandardId = "User Defined";
            RaisePropertyChanged(() => SelectedStandardId);
            RaiseSelectedStandardIdChanged();
            if (CBMStandardList != null && CBMStandardList.Any())
            {
                if (editedStandrds != null && editedStandrds.Any())
                {
                    foreach (var item in editedStandrds)
                    {
                        var cbm = CBMStandardList.Where(x => x.TcmId == item.TcmId).FirstOrDefault();
                        if (cbm != null)
                        {
                            cbm.SetFromAndToValue(item.FromValue, item.ToValue, item.TtvId);
                        }
                    }
                }

            }
            // The wrapper is marked dirty even when no edited row found a match, or the edited set
            // was null or empty.
            AddIsDirty();
            RaiseValuesChanged();
        }

        /// <summary>
        /// Builds a fresh vibration-parameter collection from the entity's parameter rows and then
        /// picks the standard to show for this task.
        /// </summary>
        private void SetVibrationAnalysisData()
        {
            // Each call replaces VibrationList, and any ticked parameter change is routed to
            // MakeScheduletaskDirty.
            VibrationList = new VibrationParamterAddEditCollection(NavigationContext, false)
                {
                    ParamterCheckedValueChanged = MakeScheduletaskDirty
                };

            var finalList = new List<List<CBMTaskParameterValue>>();

            if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any())
            {
                finalList = new List<List<CBMTaskParameterValue>>();

                // Groups the rows by the pair of Section and SectionNumber. For example, three
                // rows with (A,1) and two with (B,1) yield two inner lists of three and two rows.
                var homo = Entity.CBMTaskParameterValue.ToList().GroupBy(x => new {x.Section, x.SectionNumber})
                    .ToList();
                // Here each group will contain all the rows pertaining to a particular horizontal/vertical/underplate.

                foreach (var item in homo)
                {
                    finalList.Add(item.ToList());
                }

                // The collection is filled only when the entity has parameter rows; otherwise it
                // stays as newly created.
                VibrationList.SetVibrationList(finalList);
            }

            // The condition groups as (PttId != null || PstId blank) ? PttId : "User Defined".
            // PttId "X" gives "X"; a null PttId with PstId "P1" gives "User Defined"; a null PttId
            // with a blank PstId gives null.
            _selectedStandardId = PttId != null || string.IsNullOrWhiteSpace(PstId) ? PttId : "User Defined";
            RaisePropertyChanged(() => SelectedStandardId);
            RaiseSelectedStandardIdChanged();
        }

        /// <summary>
        /// Viewing needs both a loaded image and a non-blank PstId; either missing disables it.
        /// </summary>
        private bool CanDownloadImage()
        {
            return ComponentImageSource != null && !string.IsNullOrWhiteSpace(PstId);
        }


        /// <summary>
        /// Starts ViewDocument without awaiting it, so the command returns at once while the
        /// download and opening carry on by themselves.
        /// </summary>
        private void DownloadImage()
        {
            var view = ViewDocument();
        }

        private void EditImage()
        {
            // Sends the image currently shown to the editor with the same trailing arguments
            // AddImage uses after a file is picked.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, ComponentImageSource,
                PtrId, string.Empty, false);
        }


        /// <summary>
        /// Downloads the previous image from cloud storage as a JPEG and opens the local copy with
        /// the shell. Nothing happens if CanDownloadImage is false or no previous image id is set.
        /// </summary>
        private async Task ViewDocument()
        {
            if (CanDownloadImage())
            {
                string documentPath = null;
                if (!string.IsNullOrWhiteSpace(PreviousImageEttId))
                {
                    AddIsBusy();
                    var request = new CloudDocumentDownloadRequest();
                    request.Identifier = PreviousImageEttId;
                    request.DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.Image;
                    request.DocumentFileType = DocumentFileType.Jpeg;

                    // Releases the current cancellation token and creates a new one, so this
                    // download runs under its own token rather than one left over from earlier
                    // work.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    // Clearing first makes CreateProgress always build a new indicator, because it
                    // only creates one when Progress is null.
                    CleanupProgess();
                    CreateProgress();

                    try
                    {
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, new ProgressIndicator(),
                                cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    // A returned path is still checked on disk, so a path to a missing file
                    // produces an alert instead of a Process.Start failure.
                    if (File.Exists(documentPath))
                    {
                        // Passing a file path to Process.Start lets the shell open it with the
                        // application associated with its type.
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Cannot view document. File does not exist.");
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so a discarded indicator no longer calls
        /// back into this view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void CreateProgress()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// When the download reports completion, the indicator detaches itself by way of
        /// CleanupProgess.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        #region "Add Image"

        /// <summary>
        /// Lets the user pick an image file, checks its extension, size and name length, and opens
        /// it in the image editor. Each failed check shows one information alert and stops.
        /// </summary>
        private void AddImage()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Select an image.";
            openFileDialog.Filter =
                "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png|All supported graphics (*.jpg;*.jpeg;*.png;*.gif)|*.jpg;*.jpeg;*.png;*.gif";
            var result = openFileDialog.ShowDialog();
            if (result == true)
            {
                if (openFileDialog.FileName != null)
                {
                    // The check list also includes *.bmp, which none of the dialog filter's
                    // entries offer, so a .bmp name typed into the dialog is accepted.
                    var validFileExtension = new string[]
                    {
                        "*.jpg",
                        "*.jpeg",
                        "*.png",
                        "*.gif",
                        "*.bmp"
                    };

                    var fileExtension = Path.GetExtension(openFileDialog.FileName);

                    // The extension is lowercased and prefixed with "*". "pump.JPG" becomes
                    // "*.jpg" and matches; a name with no extension becomes "*" and is rejected as
                    // invalid.
                    if (validFileExtension.Any(s => s.Equals("*" + fileExtension.ToLower())))
                    {
                        long FileSize = new FileInfo(openFileDialog.FileName).Length;

                        //this check is done to ensure that at least on zero byte file is not uploaded, thus
                        //validation added for zero size image
                        if (FileSize == 0)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information,
                                "Logo file size has to be greater than zero byte");
                        }
                        else if (Path.GetFileName(openFileDialog.FileName).Length > 30)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information,
                                "Maximum logo file name length (with file extension) allowed is 30 characters.");
                        }
                        else
                        {
                            // The image is loaded through a file URI built from the chosen full
                            // path.
                            ImageSource imageSource = new BitmapImage(new Uri(openFileDialog.FileName));
                            VMService.ModuleNavigationService.PlannedMaintenance.NavigateImageEditorView(NavigationContext, imageSource,
                                PtrId, string.Empty, false);
                            // The picked name is recorded only after navigation to the editor has
                            // been requested, and only on this success path.
                            _componentImageName = openFileDialog.SafeFileName;
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Invalid file selected");
                    }
                }
            }
        }

        #endregion

        #endregion

        #region entity properties

        public string ApproverRank
        {
            // Like every property below, it reads default when Entity is null, and its setter does
            // nothing in that case.
            get { return (Entity != null) ? Entity.ApproverRank : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook takes the value by ref and may replace it before it is
                    // compared and stored.
                    OnApproverRankChanging(ref value);
                    // The static Equals compares the values, so reassigning the current value
                    // neither writes nor marks the wrapper dirty.
                    if (!Equals(Entity.ApproverRank, value))
                    {
                        Entity.ApproverRank = value;
                        // ApproverRank, IsDeleted and IsCompletedOnce call AddIsDirty; the other
                        // properties call AddConditionalIsDirty instead.
                        AddIsDirty();
                        OnApproverRankChanged();
                    }
                    // PropertyChanged is raised even when nothing changed, so bindings re-read a
                    // value the Changing hook may have altered.
                    RaisePropertyChanged(() => ApproverRank);
                }
            }
        }

        public bool IsDeleted
        {
            get { return (Entity != null) ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// PttId decides which standard SetVibrationAnalysisData selects, and a non-null value
        /// keeps it from falling back to "User Defined".
        /// </summary>
        public string PttId
        {
            get { return (Entity != null) ? Entity.PttId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPttIdChanging(ref value);
                    if (!Equals(Entity.PttId, value))
                    {
                        Entity.PttId = value;
                        AddConditionalIsDirty();
                        OnPttIdChanged();
                    }
                    RaisePropertyChanged(() => PttId);
                }
            }
        }

        public string JobIntervalTypeId
        {
            get { return (Entity != null) ? Entity.JobIntervalTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnJobIntervalTypeIdChanging(ref value);
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                        OnJobIntervalTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        public string JobScheduleId
        {
            get { return (Entity != null) ? Entity.JobScheduleId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnJobScheduleIdChanging(ref value);
                    if (!Equals(Entity.JobScheduleId, value))
                    {
                        Entity.JobScheduleId = value;
                        AddConditionalIsDirty();
                        OnJobScheduleIdChanged();
                    }
                    RaisePropertyChanged(() => JobScheduleId);
                }
            }
        }

        public string ScheduleBasedOnId
        {
            get { return (Entity != null) ? Entity.ScheduleBasedOnId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnScheduleBasedOnIdChanging(ref value);
                    if (!Equals(Entity.ScheduleBasedOnId, value))
                    {
                        Entity.ScheduleBasedOnId = value;
                        AddConditionalIsDirty();
                        OnScheduleBasedOnIdChanged();
                    }
                    RaisePropertyChanged(() => ScheduleBasedOnId);
                }
            }
        }

        public bool IsCompletedOnce
        {
            get { return (Entity != null) ? Entity.IsCompletedOnce : default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsCompletedOnceChanging(ref value);
                    if (!Equals(Entity.IsCompletedOnce, value))
                    {
                        Entity.IsCompletedOnce = value;
                        AddIsDirty();
                        OnIsCompletedOnceChanged();
                    }
                    RaisePropertyChanged(() => IsCompletedOnce);
                }
            }
        }

        public string ApproverRankId
        {
            get { return (Entity != null) ? Entity.ApproverRankId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnApproverRankIdChanging(ref value);
                    if (!Equals(Entity.ApproverRankId, value))
                    {
                        Entity.ApproverRankId = value;
                        AddConditionalIsDirty();
                        OnApproverRankIdChanged();
                    }
                    RaisePropertyChanged(() => ApproverRankId);
                }
            }
        }

        public string ResponsibleRankShortCode
        {
            get { return (Entity != null) ? Entity.ResponsibleRankShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankShortCodeChanging(ref value);
                    if (!Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        public string ApproverRankShortCode
        {
            get { return (Entity != null) ? Entity.ApproverRankShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnApproverRankShortCodeChanging(ref value);
                    if (!Equals(Entity.ApproverRankShortCode, value))
                    {
                        Entity.ApproverRankShortCode = value;
                        AddConditionalIsDirty();
                        OnApproverRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => ApproverRankShortCode);
                }
            }
        }

        /// <summary>
        /// SetJobTypeFromIndicationType compares this value with the Certificate and Rounds keys to
        /// set the job-kind flags.
        /// </summary>
        public string MlaIndicationTypeId
        {
            get { return (Entity != null) ? Entity.MlaIndicationTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnMlaIndicationTypeIdChanging(ref value);
                    if (!Equals(Entity.MlaIndicationTypeId, value))
                    {
                        Entity.MlaIndicationTypeId = value;
                        AddConditionalIsDirty();
                        OnMlaIndicationTypeIdChanged();
                    }
                    RaisePropertyChanged(() => MlaIndicationTypeId);
                }
            }
        }

        public string PgrId
        {
            get { return (Entity != null) ? Entity.PgrId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        /// The comparison handles nullable dates, so null against null counts as unchanged and null
        /// against a date counts as a change.
        /// </summary>
        public DateTime? FromRangeDueDate
        {
            get { return (Entity != null) ? Entity.FromRangeDueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnFromRangeDueDateChanging(ref value);
                    if (!Equals(Entity.FromRangeDueDate, value))
                    {
                        Entity.FromRangeDueDate = value;
                        AddConditionalIsDirty();
                        OnFromRangeDueDateChanged();
                    }
                    RaisePropertyChanged(() => FromRangeDueDate);
                }
            }
        }

        public string PwoId
        {
            get { return (Entity != null) ? Entity.PwoId : default(string); }
            set
            {
                if (Entity != null)
                {
                    OnPwoIdChanging(ref value);
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                        OnPwoIdChanged();
                    }
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }

        /// <summary>
        /// The three states are distinct here, so changing null to false counts as a change and
        /// marks the wrapper.
        /// </summary>
        public bool? GoThroughControlOfWork
        {
            get { return (Entity != null) ? Entity.GoThroughControlOfWork : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    OnGoThroughControlOfWorkChanging(ref value);
                    if (!Equals(Entity.GoThroughControlOfWork, value))
                    {
                        Entity.GoThroughControlOfWork = value;
                        AddConditionalIsDirty();
                        OnGoThroughControlOfWorkChanged();
                    }
                    RaisePropertyChanged(() => GoThroughControlOfWork);
                }
            }
        }

        #endregion
    }
}
