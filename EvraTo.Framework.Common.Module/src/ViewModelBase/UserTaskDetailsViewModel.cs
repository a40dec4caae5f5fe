/*
 * Wraps one UserTaskDetails entity for a WPF view. Entity-backed properties read and write the
 * entity, mark it dirty when a value changes and raise change notification; extra fields hold
 * display state such as colours, short codes, the crew image and child tasks. Every constructor
 * ends in OnInitialised, which derives the full name, priority and status colours, response data
 * type text, unassigned flag and display title from the entity's values at that moment. Commands
 * load the assigned service details, save the edited description and fetch additional details,
 * each holding a busy state around the data service call and treating cancellation as an empty
 * result. Child tasks load only through SetChildData, and the crew image only through DisplayImage
 * on a wrapper built to fetch images; Cleanup drops the child list, image, details and cached
 * commands before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Crew;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UserTaskDetailsViewModel : BaseEntityWrapper<UserTaskDetails>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public UserTaskDetailsViewModel(UserTaskDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public UserTaskDetailsViewModel(UserTaskDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The derived display values are computed once here from the entity; later changes to
            // the entity-backed properties do not recompute them.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public UserTaskDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public UserTaskDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UserTaskDetails(), context, true, isStartMarkingDirty, true)
        {
            // A brand-new UserTaskDetails has default values, so the derived values computed here
            // are mostly empty; for example CrewFullName becomes ", " because all three name parts
            // are null.
            OnInitialised();
        }

        #region Field declaration

        /// <summary>
        /// Starts true, so the task callout begins open; only a successful SaveTaskDescription sets
        /// it to false.
        /// </summary>
        private bool _isTaskCallOutOpen = true;
        /// <summary>
        /// Crew key for the image cache, read by SetCrewImage; only the four-argument constructor
        /// assigns it, so the other constructors leave it null and SetCrewImage then does nothing.
        /// </summary>
        private string _crewId;
        /// <summary>
        /// Position of this wrapper among its siblings, set by the parent in SetChildData starting
        /// at 1.
        /// </summary>
        private int _serialNumber;
        private KPI _taskPriorityColor;
        private KPI _taskStatusColor;
        private string _taskStatusShortCode;
        /// <summary>
        /// Child task wrappers loaded by SetChildData; stays null until a search returns at least
        /// one child task.
        /// </summary>
        private List<UserTaskDetailsViewModel> _userTaskList;
        private bool _isExpanded;
        private ImageSource _crewImage;
        private int _imageHeight;
        private int _imageWidth;
        /// <summary>
        /// Set to true by OnInitialised when the entity has no assignee type; nothing here sets it
        /// back to false.
        /// </summary>
        private bool _isTaskUnassigned;
        private UserTaskAssignedServiceDetailsViewModel _assignedServiceDetails;
        private CrewMobTaskAdditionalDetailsResponse _additionalDetails;
        private bool _isAdditionalDetailsCallOutBusy;
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        private string _responseDataTypeDescription;
        private string _crewFullName;
        private bool _isImageDisplayed;
        /// <summary>
        /// Only the four-argument constructor can set this; the other constructors leave it false,
        /// so DisplayImage never fetches an image for their wrappers.
        /// </summary>
        private bool _fetchCrewImage;
        /// <summary>
        /// Title the view shows, kept apart from TaskTypeDescription so that editing the
        /// description does not change the shown title until the save succeeds.
        /// </summary>
        private string _taskTypeTitleForDisplay;
        /// <summary>
        /// Commands are created on first access and cached here; Cleanup nulls them so a later
        /// access builds new ones.
        /// </summary>
        private RelayCommand _viewAssignedServiceDetailsCommand;
        private RelayCommand _editTaskDescriptionCommand;
        private RelayCommand _viewAdditionalDetailsCommand;

        #endregion Field declaration

        #region Properties

        /// <summary>
        /// Each entity-backed property follows one pattern: with no entity the getter returns null
        /// or the type default and the setter does nothing, not even a notification; otherwise a
        /// differing value is written to the entity and marked dirty, and change notification is
        /// raised whether or not the value changed.
        /// </summary>
        public string TaskId
        {
            get => Entity?.TaskId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskId, value))
                {
                    // Writing through to Entity keeps the entity as the single store, so whatever
                    // later reads Entity, such as SaveTaskDescription, sees the edited value.
                    Entity.TaskId = value;
                    AddConditionalIsDirty();
                }

                // Raised even when the value was equal, so a binding that pushed an unchanged
                // value still gets a refresh.
                RaisePropertyChanged(() => TaskId); 
            }
        }

        /// <summary>
        /// Returns 0 when there is no entity, because the null-conditional read yields int? and
        /// falls back to the default.
        /// </summary>
        public int TaskTypeId
        {
            get => Entity?.TaskTypeId ?? default(int);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskTypeId, value))
                {
                    Entity.TaskTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskTypeId); 
            }
        }

        /// <summary>
        /// Edited by the task callout and sent as the task title by SaveTaskDescription; the shown
        /// title only follows it after a successful save.
        /// </summary>
        public string TaskTypeDescription
        {
            get => Entity?.TaskTypeDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskTypeDescription, value))
                {
                    Entity.TaskTypeDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskTypeDescription); 
            }
        }

        public DateTime RequestedOnDate
        {
            // Falls back to DateTime.MinValue, the default DateTime, when there is no entity.
            get => Entity?.RequestedOnDate ?? default(DateTime);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RequestedOnDate, value))
                {
                    Entity.RequestedOnDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RequestedOnDate); 
            }
        }

        public string RequestedBy
        {
            get => Entity?.RequestedBy;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RequestedBy, value))
                {
                    Entity.RequestedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RequestedBy); 
            }
        }

        public string CrewId
        {
            // Only the four-argument constructor copies this into _crewId for the image cache;
            // later changes here do not reach _crewId.
            get => Entity?.CrewId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewId, value))
                {
                    Entity.CrewId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewId); 
            }
        }

        public string CrewFirstName
        {
            // The three name parts feed CrewFullName only when SetCrewFullName runs, so setting
            // them here leaves CrewFullName unchanged.
            get => Entity?.CrewFirstName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewFirstName, value))
                {
                    Entity.CrewFirstName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewFirstName); 
            }
        }

        public string CrewMiddleName
        {
            get => Entity?.CrewMiddleName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewMiddleName, value))
                {
                    Entity.CrewMiddleName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewMiddleName); 
            }
        }

        public string CrewLastName
        {
            get => Entity?.CrewLastName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewLastName, value))
                {
                    Entity.CrewLastName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => CrewLastName); 
            }
        }

        public string ServiceRankDescription
        {
            get => Entity?.ServiceRankDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ServiceRankDescription, value))
                {
                    Entity.ServiceRankDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceRankDescription); 
            }
        }

        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => VesselName); 
            }
        }

        public DateTime JoiningDate
        {
            get => Entity?.JoiningDate ?? default(DateTime);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.JoiningDate, value))
                {
                    Entity.JoiningDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => JoiningDate); 
            }
        }

        public int? TaskStatusId
        {
            // Nullable, so a missing status stays null; SetTaskStatusColor compares its text form
            // against each status key and leaves the status fields as they were when nothing
            // matches.
            get => Entity?.TaskStatusId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskStatusId, value))
                {
                    Entity.TaskStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskStatusId); 
            }
        }

        public string TaskStatusDescription
        {
            get => Entity?.TaskStatusDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskStatusDescription, value))
                {
                    Entity.TaskStatusDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskStatusDescription); 
            }
        }

        public string TaskAssignedToUserDisplayName
        {
            get => Entity?.TaskAssignedToUserDisplayName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskAssignedToUserDisplayName, value))
                {
                    Entity.TaskAssignedToUserDisplayName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskAssignedToUserDisplayName); 
            }
        }

        public DateTime? TaskDueBy
        {
            // Nullable; SaveTaskDescription sends null as the due date when this is null or
            // DateTime.MinValue.
            get => Entity?.TaskDueBy;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskDueBy, value))
                {
                    Entity.TaskDueBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskDueBy); 
            }
        }

        public string UserNotes
        {
            get => Entity?.UserNotes;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UserNotes, value))
                {
                    Entity.UserNotes = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UserNotes); 
            }
        }

        public int? AdditionalDataTypeId
        {
            get => Entity?.AdditionalDataTypeId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AdditionalDataTypeId, value))
                {
                    Entity.AdditionalDataTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AdditionalDataTypeId); 
            }
        }

        public string TaskInstructions
        {
            get => Entity?.TaskInstructions;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskInstructions, value))
                {
                    Entity.TaskInstructions = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskInstructions); 
            }
        }

        public int TaskPriorityId
        {
            // Compared as text against the priority key values by SetTaskPriorityColor; a change
            // here does not recompute the colour.
            get => Entity?.TaskPriorityId ?? default(int);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskPriorityId, value))
                {
                    Entity.TaskPriorityId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskPriorityId); 
            }
        }

        public string TaskPriorityDescription
        {
            // SetTaskPriorityColor overwrites this with the enum description when the priority id
            // matches a known level.
            get => Entity?.TaskPriorityDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskPriorityDescription, value))
                {
                    Entity.TaskPriorityDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskPriorityDescription); 
            }
        }

        public bool HasChildTask
        {
            get => Entity?.HasChildTask ?? default(bool);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.HasChildTask, value))
                {
                    Entity.HasChildTask = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HasChildTask); 
            }
        }

        public bool HasUserTaskNote
        {
            get => Entity?.HasUserTaskNote ?? default(bool);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.HasUserTaskNote, value))
                {
                    Entity.HasUserTaskNote = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HasUserTaskNote); 
            }
        }

        public string RecipientId
        {
            get => Entity?.RecipientId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.RecipientId, value))
                {
                    Entity.RecipientId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RecipientId); 
            }
        }

        public int UserTaskNoteCount
        {
            get => Entity?.UserTaskNoteCount ?? default(int);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UserTaskNoteCount, value))
                {
                    Entity.UserTaskNoteCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UserTaskNoteCount); 
            }
        }

        public bool HasUserRead
        {
            get => Entity?.HasUserRead ?? default(bool);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.HasUserRead, value))
                {
                    Entity.HasUserRead = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => HasUserRead); 
            }
        }

        public string MobilisationCellName
        {
            get => Entity?.MobilisationCellName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MobilisationCellName, value))
                {
                    Entity.MobilisationCellName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MobilisationCellName); 
            }
        }

        public string PlanningCellName
        {
            get => Entity?.PlanningCellName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PlanningCellName, value))
                {
                    Entity.PlanningCellName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PlanningCellName); 
            }
        }

        public int AdditionalDataCount
        {
            get => Entity?.AdditionalDataCount ?? default(int);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AdditionalDataCount, value))
                {
                    Entity.AdditionalDataCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AdditionalDataCount); 
            }
        }

        public AssigneeType? UserAssigneeType
        {
            // OnInitialised reads only whether this has a value: no value marks the task as
            // unassigned.
            get => Entity?.UserAssigneeType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UserAssigneeType, value))
                {
                    Entity.UserAssigneeType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UserAssigneeType); 
            }
        }

        public string ResponseDataDescription
        {
            get => Entity?.ResponseDataDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ResponseDataDescription, value))
                {
                    Entity.ResponseDataDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ResponseDataDescription); 
            }
        }

        public string ResponseDataJsonLayout
        {
            get => Entity?.ResponseDataJsonLayout;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ResponseDataJsonLayout, value))
                {
                    Entity.ResponseDataJsonLayout = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ResponseDataJsonLayout); 
            }
        }

        public string OwnerDisplayName
        {
            get => Entity?.OwnerDisplayName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OwnerDisplayName, value))
                {
                    Entity.OwnerDisplayName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OwnerDisplayName); 
            }
        }

        public int? ResponseDataTypeId
        {
            // When this has a value, SetResponseDataTypeDescription turns it into the matching
            // UserTaskDataType name.
            get => Entity?.ResponseDataTypeId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ResponseDataTypeId, value))
                {
                    Entity.ResponseDataTypeId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ResponseDataTypeId); 
            }
        }

        public string ServiceId
        {
            // Blank or whitespace disables ViewAssignedServiceDetailsCommand; otherwise it is the
            // key sent to fetch the assigned service details and is saved as the service record
            // id.
            get => Entity?.ServiceId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ServiceId, value))
                {
                    Entity.ServiceId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ServiceId); 
            }
        }

        public string APIClientUserId
        {
            get => Entity?.APIClientUserId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.APIClientUserId, value))
                {
                    Entity.APIClientUserId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => APIClientUserId); 
            }
        }

        public string OutcomeDocumentName
        {
            get => Entity?.OutcomeDocumentName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OutcomeDocumentName, value))
                {
                    Entity.OutcomeDocumentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OutcomeDocumentName); 
            }
        }

        public string TaskTypeTitle
        {
            get => Entity?.TaskTypeTitle;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskTypeTitle, value))
                {
                    Entity.TaskTypeTitle = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskTypeTitle); 
            }
        }

        public int ResponseDataCount
        {
            get => Entity?.ResponseDataCount ?? default(int);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ResponseDataCount, value))
                {
                    Entity.ResponseDataCount = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ResponseDataCount); 
            }
        }

        public DateTime? UserReadDate
        {
            get => Entity?.UserReadDate;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UserReadDate, value))
                {
                    Entity.UserReadDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UserReadDate); 
            }
        }

        public int? TaskTypeGroupId
        {
            get => Entity?.TaskTypeGroupId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskTypeGroupId, value))
                {
                    Entity.TaskTypeGroupId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskTypeGroupId); 
            }
        }

        public string TaskStatusChangedBy
        {
            get => Entity?.TaskStatusChangedBy;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.TaskStatusChangedBy, value))
                {
                    Entity.TaskStatusChangedBy = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => TaskStatusChangedBy); 
            }
        }

        public bool IsCrewLock
        {
            get => Entity?.IsCrewLock ?? default(bool);
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsCrewLock, value))
                {
                    Entity.IsCrewLock = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCrewLock); 
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Builds a wrapper that can show a crew image; the last three base arguments are all false
        /// here, unlike the other constructors.
        /// </summary>
        public UserTaskDetailsViewModel(string crewId, UserTaskDetails entity, bool fetchCrewImage, INavigationContext navigationContext)
            : base(entity, navigationContext, false, false, false)
        {
            // The cache key is read from the wrapped entity's CrewId through the property, so it
            // is null when the entity is null or has no crew id.
            _crewId = CrewId;
            _fetchCrewImage = fetchCrewImage;
            // An image area of 34 by 34 is set only when images are to be fetched; otherwise both
            // sizes are 0.
            ImageWidth = fetchCrewImage ? 34 : 0;
            ImageHeight = fetchCrewImage ? 34 : 0;
            OnInitialised();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Order matters only in that the derived values must be set after the base constructor has
        /// stored the entity, which is why every constructor calls this last.
        /// </summary>
        private void OnInitialised()
        {
            SetCrewFullName();
            SetTaskPriorityColor();
            SetTaskStatusColor();
            SetResponseDataTypeDescription();
            // Only a missing assignee type sets the flag; a present one leaves the field at its
            // default of false.
            if (!UserAssigneeType.HasValue)
                IsTaskUnassigned = true;
            // Seeds the display title from the description, so both start equal.
            TaskTypeTitleForDisplay = TaskTypeDescription;
        }

        /// <summary>
        /// Asks the shared image cache for the crew image, and the callback stores it in CrewImage,
        /// which raises change notification for the view.
        /// </summary>
        private void SetCrewImage()
        {
            // Skips the request when an image is already held or there is no crew key, so repeated
            // calls do not fetch again.
            if (CrewImage == null && !string.IsNullOrWhiteSpace(_crewId))
            {
                CrewImageCacheManager.Instance.FetchImageIfNotInCacheThreadSafe(_crewId, (image) =>
                {
                    this.CrewImage = image;
                });
            }
        }

        /// <summary>
        /// Loads the tasks whose parent is this task and wraps each as a child view model. The busy
        /// count is raised before the call and lowered after the list is built; a cancelled search
        /// leaves the initial empty list, so UserTaskList keeps its old value.
        /// </summary>
        public async Task SetChildData()
        {
            List<UserTaskDetails> listUserTaskDetails = new List<UserTaskDetails>();
            TaskSearchRequest taskSearchRequest = new TaskSearchRequest();
            // Children are found by parent id, so a null or blank TaskId is sent as the search key
            // as it stands.
            taskSearchRequest.TaskParentId = TaskId;
            AddIsBusy();
            try
            {
                listUserTaskDetails = await VMService.DataService.CrewingDataserviceAPI.SearchUserTaskDetails(taskSearchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //ignore cancellation
            }
            // A null or empty result leaves UserTaskList unchanged rather than setting an empty
            // list.
            if (listUserTaskDetails != null && listUserTaskDetails.Any())
            {
                int taskSerialNumber = 1;
                // Children are built with isStartMarkingDirty false and run their own
                // OnInitialised, so each computes its own colours and name.
                UserTaskList = listUserTaskDetails.Select(x => new UserTaskDetailsViewModel(x, NavigationContext, false)).ToList();
                SetCrewFullName();
                SetTaskPriorityColor();
                SetTaskStatusColor();
                SetResponseDataTypeDescription();

                // Serial numbers follow the list order returned by the search: three children get
                // 1, 2 and 3.
                foreach (var userTask in UserTaskList)
                {
                    userTask.SerialNumber = taskSerialNumber++;
                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Joins the name parts as last name, comma, first name and middle name: parts "Last",
        /// "First" and "Mid" give "Last, First Mid". Null parts become empty text, so a missing
        /// middle name leaves a trailing space.
        /// </summary>
        private void SetCrewFullName()
        {
            CrewFullName = CrewLastName + ", " + CrewFirstName + " " + CrewMiddleName;
        }

        /// <summary>
        /// Each priority level is tested in its own if, so the last matching test wins and an id
        /// matching no level leaves the description and colour as they were.
        /// </summary>
        private void SetTaskPriorityColor()
        {
            // High priority uses the danger KPI colour and Low uses the low one; these colours are
            // what the view shows for each level.
            if (TaskPriorityId.ToString() == EnumsHelper.GetKeyValue(UserTaskPriority.High))
            {
                // The description is replaced by the enum's own description, so a server-sent
                // priority text is overridden for known levels.
                TaskPriorityDescription = EnumsHelper.GetDescription(UserTaskPriority.High);
                TaskPriorityColor = KPI.KPIDanger;
            }
            if (TaskPriorityId.ToString() == EnumsHelper.GetKeyValue(UserTaskPriority.Medium))
            {
                TaskPriorityDescription = EnumsHelper.GetDescription(UserTaskPriority.Medium);
                TaskPriorityColor = KPI.KPIWarning;
            }
            if (TaskPriorityId.ToString() == EnumsHelper.GetKeyValue(UserTaskPriority.Low))
            {
                TaskPriorityDescription = EnumsHelper.GetDescription(UserTaskPriority.Low);
                TaskPriorityColor = KPI.KPILow;
            }

            // Sets the Open status description and colour here as well; SetTaskStatusColor, called
            // right after in OnInitialised, sets the same values and also the short code.
            if (TaskStatusId.ToString() == EnumsHelper.GetKeyValue(UserTaskStatus.Open))
            {
                TaskStatusDescription = EnumsHelper.GetDescription(UserTaskStatus.Open);
                TaskStatusColor = KPI.KPIDanger;
            }
        }

        /// <summary>
        /// Maps the status id to a description, a short code and a KPI colour. Open,
        /// AwaitingApproval and AwaitingAcceptance all use the danger colour, Completed uses
        /// normal, and Cancelled and NotApplicable use neutral. A status matching none keeps the
        /// previous values, so a fresh wrapper keeps a null short code and the default KPI.
        /// </summary>
        private void SetTaskStatusColor()
        {
            // The id is compared as text with the enum key value, so the key values must be the
            // decimal text of the ids for any branch to match.
            if (TaskStatusId.ToString() == EnumsHelper.GetKeyValue(UserTaskStatus.Open))
            {
                TaskStatusDescription = EnumsHelper.GetDescription(UserTaskStatus.Open);
                TaskStatusShortCode = "O";
                TaskStatusColor = KPI.KPIDanger;
            }
            if (TaskStatusId.ToString() == EnumsHelper.GetKeyValue(UserTaskStatus.Completed))
            {
                TaskStatusDescription = EnumsHelper.GetDescription(UserTaskStatus.Completed);
                TaskStatusShortCode = "C";
                TaskStatusColor = KPI.KPINormal;
            }
            if (TaskStatusId.ToString() == EnumsHelper.GetKeyValue(UserTaskStatus.Cancelled))
            {
                TaskStatusDescription = EnumsHelper.GetDescription(UserTaskStatus.Cancelled);
                TaskStatusShortCode = "X";
                TaskStatusColor = KPI.KPINeutral;
            }
            if (TaskStatusId.ToString() == EnumsHelper.GetKeyValue(UserTaskStatus.NotApplicable))
            {
                TaskStatusDescription = EnumsHelper.GetDescription(UserTaskStatus.NotApplicable);
                TaskStatusShortCode = "U";
                TaskStatusColor = KPI.KPINeutral;
            }
            if (TaskStatusId.ToString() == EnumsHelper.GetKeyValue(UserTaskStatus.AwaitingApproval))
            {
                TaskStatusDescription = EnumsHelper.GetDescription(UserTaskStatus.AwaitingApproval);
                // Both awaiting states use two-letter codes, AR and AA; the other states use one
                // letter.
                TaskStatusShortCode = "AR";
                TaskStatusColor = KPI.KPIDanger;
            }
            if (TaskStatusId.ToString() == EnumsHelper.GetKeyValue(UserTaskStatus.AwaitingAcceptance))
            {
                TaskStatusDescription = EnumsHelper.GetDescription(UserTaskStatus.AwaitingAcceptance);
                TaskStatusShortCode = "AA";
                TaskStatusColor = KPI.KPIDanger;
            }
        }

        /// <summary>
        /// Without a response data type id the description keeps its previous value, which is null
        /// on a fresh wrapper.
        /// </summary>
        private void SetResponseDataTypeDescription()
        {
            if (ResponseDataTypeId.HasValue)
            {
                // The id's text is looked up as a key value in UserTaskDataType, and the result is
                // the enum member name.
                ResponseDataTypeDescription = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserTaskDataType), ResponseDataTypeId.ToString());
            }
        }

        #endregion Methods

        #region Commands

        /// <summary>
        /// The command's can-execute check is CanGetAssignedServiceDetails, so it is disabled while
        /// ServiceId is blank.
        /// </summary>
        public RelayCommand ViewAssignedServiceDetailsCommand
        {
            get
            {
                return _viewAssignedServiceDetailsCommand ?? (_viewAssignedServiceDetailsCommand = new RelayCommand(GetAssignedServiceDetails, CanGetAssignedServiceDetails));
            }
        }

        /// <summary>
        /// The assigned service details are those of the task's service, so one must be set.
        /// </summary>
        private bool CanGetAssignedServiceDetails()
        {
            return !string.IsNullOrWhiteSpace(ServiceId);
        }

        /// <summary>
        /// Runs as async void from the command, so the command does not await it; only cancellation
        /// is caught here. Each run replaces AssignedServiceDetails with a fresh wrapper that stays
        /// busy for the whole call.
        /// </summary>
        private async void GetAssignedServiceDetails()
        {
            // A new wrapper each time means the callout starts empty rather than showing the
            // previous service's details while loading.
            AssignedServiceDetails = new UserTaskAssignedServiceDetailsViewModel();
            UserTaskAssignedServiceDetails result = null;
            AssignedServiceDetails.AddIsBusy();

            try
            {
                // A null result, which includes a cancelled call, skips every assignment below and
                // leaves the empty wrapper shown.
                result = await VMService.DataService.CrewingDataserviceAPI.GetUTAssignedServiceDetails(ServiceId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
                //Operation is cancelled
            }
            if (result != null)
            {
                // A blank contract length unit defaults to Days so the unit is always set before
                // the entity reaches the view.
                if (string.IsNullOrWhiteSpace(result.ContractLengthUnit))
                {
                    result.ContractLengthUnit = EnumsHelper.GetKeyValue(ContractLengthUnit.Days);
                }
                AssignedServiceDetails.Entity = result;
                // Raised again after swapping the entity so bindings on the nested wrapper re-read
                // its new data.
                RaisePropertyChanged(() => AssignedServiceDetails);

                // Set the planning status value respectively for the callout.
                if (result.ServiceActiveStatusId == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewServiceActiveStatus.Active)) ||
                    result.ServiceActiveStatusId == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewServiceActiveStatus.RelievingForNonActiveStatus)))
                {
                    if (result.CrewStatusId != null)
                    {
                        if (result.CrewStatusId == EnumsHelper.GetKeyValue(CrewStatus.Available))
                        {
                            // The crew status id itself becomes the short code here, while the
                            // description comes from the enum.
                            PlanningStatusShortCode = result.CrewStatusId;
                            PlanningStatusDescription = EnumsHelper.GetDescription(CrewStatus.Available);
                        }
                    }
                }
                else
                {
                    // For any other service state the planning status id on the nested wrapper is
                    // matched against each CrewPlanningStatus key; the first match sets both
                    // planning fields and an unmatched id leaves them unchanged.
                    if (AssignedServiceDetails.PlanningStatusId != null)
                    {
                        if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Selected))
                        {
                            // In these branches the short code is taken from the enum description
                            // and the description from the enum member name.
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Selected);
                            PlanningStatusDescription = CrewPlanningStatus.Selected.ToString();
                        }
                        else if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Sent))
                        {
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Sent);
                            PlanningStatusDescription = CrewPlanningStatus.Sent.ToString();
                        }
                        else if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Accepted))
                        {
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Accepted);
                            PlanningStatusDescription = CrewPlanningStatus.Accepted.ToString();
                        }
                        else if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Available))
                        {
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Available);
                            PlanningStatusDescription = CrewPlanningStatus.Available.ToString();
                        }
                        else if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Reserved))
                        {
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Reserved);
                            PlanningStatusDescription = CrewPlanningStatus.Reserved.ToString();
                        }
                        else if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Travelling))
                        {
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Travelling);
                            PlanningStatusDescription = CrewPlanningStatus.Travelling.ToString();
                        }
                        else if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Leave))
                        {
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Leave);
                            PlanningStatusDescription = CrewPlanningStatus.Leave.ToString();
                        }
                        else if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Onboard))
                        {
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Onboard);
                            PlanningStatusDescription = CrewPlanningStatus.Onboard.ToString();
                        }
                        else if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.Travelling2))
                        {
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.Travelling2);
                            PlanningStatusDescription = CrewPlanningStatus.Travelling2.ToString();
                        }
                        else if (AssignedServiceDetails.PlanningStatusId == EnumsHelper.GetKeyValue(CrewPlanningStatus.SignedOff))
                        {
                            PlanningStatusShortCode = EnumsHelper.GetDescription(CrewPlanningStatus.SignedOff);
                            PlanningStatusDescription = CrewPlanningStatus.SignedOff.ToString();
                        }
                    }
                }
            }
            // Runs whether or not a result came back, ending the busy state begun on this same
            // wrapper.
            AssignedServiceDetails.RemoveIsBusy();
        }


        public RelayCommand EditTaskDescriptionCommand
        {
            get
            {
                // No can-execute check is given, so this command is always enabled.
                return _editTaskDescriptionCommand ?? (_editTaskDescriptionCommand = new RelayCommand(SaveTaskDescription));
            }
        }

        /// <summary>
        /// Sends the edited description, priority, service and due date for this task and reports
        /// the outcome with an alert. The result stays false when there is no entity, when the call
        /// is cancelled or when the service returns false, and each of these shows the failure
        /// alert.
        /// </summary>
        private async void SaveTaskDescription()
        {
            // The current token is released before a new one is created for the update call below.
            ReleaseCurrentCancelationToken();
            UserTaskDetailMain userDetail = new UserTaskDetailMain();
            bool result = false;
            AddIsBusy();
            try
            {

                if (Entity != null)
                {
                    userDetail.TaskId = Entity.TaskId;
                    // The task title sent to the service is the description edited in the callout.
                    userDetail.TaskTitle = Entity.TaskTypeDescription;
                    userDetail.TaskPriorityId = Entity.TaskPriorityId;
                    userDetail.ServiceRecordId = Entity.ServiceId;
                    // A null TaskDueBy fails both tests and takes the else branch, which also
                    // sends null, so the due date is null when TaskDueBy is null or
                    // DateTime.MinValue and the date itself otherwise.
                    if (Entity.TaskDueBy == default(DateTime) || Entity.TaskDueBy == DateTime.MinValue)
                    {
                        userDetail.DueDateUtc = null;
                    }
                    else
                    {
                        userDetail.DueDateUtc = Entity.TaskDueBy;
                    }

                    result = await VMService.DataService.CrewingDataserviceAPI.UpdateUserTaskDetails(userDetail, CreateCurrentCancelationToken());
                }
            }
            catch (OperationCanceledException)
            {
                //ignore cancellation
            }

            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Task description updated successfully.");
                // On success the callout closes and the shown title takes the saved description;
                // on failure both stay as they were, so the edited text remains in the callout.
                IsTaskCallOutOpen = false;
                TaskTypeTitleForDisplay = TaskTypeDescription;
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Task description update failed!");
            }

            // Pairs with AddIsBusy above; it runs after the alert has been shown.
            RemoveIsBusy();
        }


        public RelayCommand ViewAdditionalDetailsCommand
        {
            get
            {
                // Enabled only while TaskId is not blank, as CanGetAdditionalDetails checks.
                return _viewAdditionalDetailsCommand ?? (_viewAdditionalDetailsCommand = new RelayCommand(GetAdditionalDetails, CanGetAdditionalDetails));
            }
        }

        /// <summary>
        /// The additional details are those of a saved task.
        /// </summary>
        private bool CanGetAdditionalDetails()
        {
            return !string.IsNullOrWhiteSpace(TaskId);
        }

        /// <summary>
        /// Runs as async void from the command. The busy flag is a plain boolean, so two
        /// overlapping runs share it and the first to finish clears it.
        /// </summary>
        private async void GetAdditionalDetails()
        {
            IsAdditionalDetailsCallOutBusy = true;
            // Setting null before the new empty response raises change notification twice, first
            // with null and then with the empty response.
            if (AdditionalDetails != null)
            {
                AdditionalDetails = null;
            }
            // An empty response is shown while loading and stays if the call is cancelled, since
            // the await then never assigns.
            AdditionalDetails = new CrewMobTaskAdditionalDetailsResponse();

            try
            {
                AdditionalDetails = await VMService.DataService.SSCrewingAPI.FetchCrewMobTaskAdditionalDetails(TaskId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //Operation is cancelled
            }
            finally
            {
                // In finally so the busy flag is cleared after success and after cancellation.
                IsAdditionalDetailsCallOutBusy = false;
            }
        }

        #endregion Commands

        #region Image View

        /// <summary>
        /// Marks the image as shown and fetches it lazily the first time; on later calls CrewImage
        /// is set or _fetchCrewImage is false, so no request is made.
        /// </summary>
        public void DisplayImage()
        {
            IsImageDisplayed = true;
            if (CrewImage == null && _fetchCrewImage)
            {
                SetCrewImage();
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases what this wrapper holds and then lets the base class clean up; the order puts
        /// the base call last.
        /// </summary>
        public override void Cleanup()
        {
            if (UserTaskList != null)
            {
                // The list is emptied before its reference is dropped; the child wrappers
                // themselves are not cleaned up here.
                UserTaskList.Clear();
                UserTaskList = null;
            }
            if (CrewImage != null)
            {
                CrewImage = null;
            }
            if (AdditionalDetails != null)
            {
                AdditionalDetails = null;
            }

            // Nulling the cached commands means a later access to a command property builds a new
            // RelayCommand.
            _viewAssignedServiceDetailsCommand = null;
            _viewAdditionalDetailsCommand = null;
            _editTaskDescriptionCommand = null;
            base.Cleanup();
        }

        #endregion Cleanup

        /// <summary>
        /// Display-only properties below use their own fields, not the entity, so setting them
        /// never marks the entity dirty and always raises change notification.
        /// </summary>
        public bool IsTaskCallOutOpen
        {
            get { return _isTaskCallOutOpen; }
            set
            {
                _isTaskCallOutOpen = value;
                RaisePropertyChanged(() => IsTaskCallOutOpen);
            }
        }

        public KPI TaskPriorityColor
        {
            get { return _taskPriorityColor; }
            set
            {
                _taskPriorityColor = value;
                RaisePropertyChanged(() => TaskPriorityColor);
            }
        }

        public KPI TaskStatusColor
        {
            get { return _taskStatusColor; }
            set
            {
                _taskStatusColor = value;
                RaisePropertyChanged(() => TaskStatusColor);
            }
        }

        public string TaskStatusShortCode
        {
            get { return _taskStatusShortCode; }
            set
            {
                _taskStatusShortCode = value;
                RaisePropertyChanged(() => TaskStatusShortCode);
            }
        }

        /// <summary>
        /// Replaced as a whole by SetChildData rather than changed in place, so the assignment's
        /// notification is what refreshes the view.
        /// </summary>
        public List<UserTaskDetailsViewModel> UserTaskList
        {
            get { return _userTaskList; }
            set
            {
                _userTaskList = value;
                RaisePropertyChanged(() => UserTaskList);
            }
        }

        /// <summary>
        /// Set from the image cache callback in SetCrewImage and nulled by Cleanup; DisplayImage
        /// and SetCrewImage only fetch while this is null.
        /// </summary>
        public ImageSource CrewImage
        {
            get { return _crewImage; }
            set
            {
                _crewImage = value;
                RaisePropertyChanged(() => CrewImage);
            }
        }

        public int ImageHeight
        {
            get { return _imageHeight; }
            set
            {
                _imageHeight = value;
                RaisePropertyChanged(() => ImageHeight);
            }
        }

        public int ImageWidth
        {
            get { return _imageWidth; }
            set
            {
                _imageWidth = value;
                RaisePropertyChanged(() => ImageWidth);
            }
        }

        public bool IsTaskUnassigned
        {
            get { return _isTaskUnassigned; }
            set
            {
                _isTaskUnassigned = value;
                RaisePropertyChanged(() => IsTaskUnassigned);
            }
        }

        /// <summary>
        /// Holds the wrapper built by GetAssignedServiceDetails; it stays null until that command
        /// first runs.
        /// </summary>
        public UserTaskAssignedServiceDetailsViewModel AssignedServiceDetails
        {
            get { return _assignedServiceDetails; }
            set
            {
                _assignedServiceDetails = value;
                RaisePropertyChanged(() => AssignedServiceDetails);
            }
        }

        public CrewMobTaskAdditionalDetailsResponse AdditionalDetails
        {
            get { return _additionalDetails; }
            set
            {
                _additionalDetails = value;
                RaisePropertyChanged(() => AdditionalDetails);
            }
        }

        public bool IsAdditionalDetailsCallOutBusy
        {
            get { return _isAdditionalDetailsCallOutBusy; }
            set
            {
                _isAdditionalDetailsCallOutBusy = value;
                RaisePropertyChanged(() => IsAdditionalDetailsCallOutBusy);
            }
        }

        /// <summary>
        /// Filled only by GetAssignedServiceDetails; when no branch there matches, this keeps the
        /// value from an earlier run.
        /// </summary>
        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        public string ResponseDataTypeDescription
        {
            get { return _responseDataTypeDescription; }
            set
            {
                _responseDataTypeDescription = value;
                RaisePropertyChanged(() => ResponseDataTypeDescription);
            }
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        public bool IsImageDisplayed
        {
            get { return _isImageDisplayed; }
            set
            {
                _isImageDisplayed = value;
                RaisePropertyChanged(() => IsImageDisplayed);
            }
        }

        /// <summary>
        /// Seeded from TaskTypeDescription in OnInitialised and updated from it only after a
        /// successful save.
        /// </summary>
        public string TaskTypeTitleForDisplay
        {
            get { return _taskTypeTitleForDisplay; }
            set
            {
                _taskTypeTitleForDisplay = value;
                RaisePropertyChanged(() => TaskTypeTitleForDisplay);
            }
        }

        /// <summary>
        /// Assigned by the parent wrapper in SetChildData; a wrapper not loaded as a child keeps 0.
        /// </summary>
        public int SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                RaisePropertyChanged(() => SerialNumber);
            }
        }
    }
}
