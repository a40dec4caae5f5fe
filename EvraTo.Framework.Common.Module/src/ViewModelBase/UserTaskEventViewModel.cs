/*
 * Presents one audit entry of a user task for display, forwarding its title, description, creation
 * time and author to the wrapped Entity. On top of those it keeps two view-only values in fields,
 * an author initial and a completed marker, which OnInitialised derives from the entity's author
 * and title. Those two are not written to the entity and do not touch the dirty state.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public partial class UserTaskEventViewModel : BaseEntityWrapper<UserTaskEvent>
    {

		#region Pivate Fields
		private string _userNameInitialLetter;
		private bool _isLastItem;
		private bool _isCompletedTaskEvent;
		#endregion

		#region " Custom properties"
		public string TaskEventTitle
        {
            get
            {
                return Entity == null ? null : Entity.TaskEventTitle;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskEventTitle, value))
                    {
                        Entity.TaskEventTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskEventTitle);
                }
            }
        }

        public string TaskEventDescription
        {
            get
            {
                return Entity == null ? null : Entity.TaskEventDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskEventDescription, value))
                    {
                        Entity.TaskEventDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskEventDescription);
                }
            }
        }

        /// <summary>
        /// With no entity this reads as new DateTime(), that is 0001-01-01 00:00, which a view will
        /// show as a real date unless it checks for it.
        /// </summary>
        public System.DateTime TaskEventCreatedOn
        {
            get
            {
                return Entity == null ? new System.DateTime() : Entity.TaskEventCreatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskEventCreatedOn, value))
                    {
                        Entity.TaskEventCreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskEventCreatedOn);
                }
            }
        }

        public string TaskEventCreatedBy
        {
            get
            {
                return Entity == null ? null : Entity.TaskEventCreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskEventCreatedBy, value))
                    {
                        Entity.TaskEventCreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskEventCreatedBy);
                }
            }
        }

		#endregion

		#region "Methods"
		/// <summary>
		/// Derives the display state once from the loaded entity; later edits to TaskEventCreatedBy
		/// or TaskEventTitle do not refresh the initial or the completed marker.
		/// </summary>
		private void OnInitialised()
		{
			// The whitespace check keeps the [0] index from throwing on null or empty text; e.g.
			// author "admin" gives initial "a", kept in its original case.
			if (!string.IsNullOrWhiteSpace(TaskEventCreatedBy))
			{
				UserNameInitialLetter = TaskEventCreatedBy[0].ToString();
			}

			// Compares the title with the enum value's description text using ordinal,
			// case-sensitive string equality; any other title leaves IsCompletedTaskEvent at its
			// default of false, since this method never sets it to false.
			if(TaskEventTitle == EnumsHelper.GetDescription(UserTaskAuditLogEvents.AllCommentsResolved))
			{
				IsCompletedTaskEvent = true;
			}
		}

		#endregion

        public string UserNameInitialLetter
        {
            get { return _userNameInitialLetter; }
            set
            {
                _userNameInitialLetter = value;
                RaisePropertyChanged(() => UserNameInitialLetter);
            }
        }

        public bool IsCompletedTaskEvent
        {
            get { return _isCompletedTaskEvent; }
            set
            {
                _isCompletedTaskEvent = value;
                RaisePropertyChanged(() => IsCompletedTaskEvent);
            }
        }
	}
}
