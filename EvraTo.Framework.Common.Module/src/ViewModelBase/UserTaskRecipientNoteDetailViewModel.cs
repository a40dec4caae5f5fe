/*
 * Wraps a recipient's note on a user task and adds edit, validation, save and delete behaviour on
 * top of the plain forwarding properties. OnInitialised registers a non-blank rule for Content and
 * ties every PropertyChanged event to SaveCommand, so its enabled state is rechecked on each edit.
 * Saving and deleting both go through the crewing data service's SaveUTRecipientNote call; delete
 * is a save with IsDeleted set, not a removal. Deletion is also limited by comparing
 * _currentUserId with the note's CreatedByUserId.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Crew;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapper for UserTaskRecipientNoteDetail entity class.
    /// </summary>
    public class UserTaskRecipientNoteDetailViewModel : BaseEntityWrapper<UserTaskRecipientNoteDetail>
    {
		#region Pivate Fields
		/// <summary>
		/// Compared against CreatedByUserId by CanDelete, so its value decides who may delete the
		/// note.
		/// </summary>
		private string _currentUserId;
		#endregion

		#region " Entity Properties "
		public string NoteId
        {
            get
            {
                return Entity == null ? null : Entity.NoteId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NoteId, value))
                    {
                        Entity.NoteId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoteId);
                }
            }
        }

        public string Content
        {
            get
            {
                return Entity == null ? null : Entity.Content;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Content, value))
                    {
                        Entity.Content = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Content);
                }
            }
        }

        /// <summary>
        /// Nullable, so a missing entity and an entity without a date both read as null.
        /// </summary>
        public System.DateTime? CreatedDate
        {
            get
            {
                return Entity == null ? null : Entity.CreatedDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public string CreatedByUserName
        {
            get
            {
                return Entity == null ? null : Entity.CreatedByUserName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByUserName, value))
                    {
                        Entity.CreatedByUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedByUserName);
                }
            }
        }

        public string CreatedByUserId
        {
            get
            {
                return Entity == null ? null : Entity.CreatedByUserId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedByUserId, value))
                    {
                        Entity.CreatedByUserId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedByUserId);
                }
            }
        }

        public string RecipientId
        {
            get
            {
                return Entity == null ? null : Entity.RecipientId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecipientId, value))
                    {
                        Entity.RecipientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecipientId);
                }
            }
        }

        /// <summary>
        /// ExecuteDelete sets this flag directly on the entity and bypasses this setter, so that
        /// path neither marks the wrapper dirty nor raises PropertyChanged for IsDeleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
		#endregion

		#region "Methods"
		private void OnInitialised()
		{
            CreateValidationRules();
            // Hooking PropertyChanged makes each property set, including sets that change nothing,
            // ask SaveCommand to re-evaluate; without it, controls bound to the command would not
            // react to edits such as filling in Content.
            PropertyChanged += RaiseSaveChange;

			// The null checks on both commands let this run when the base has not created them;
			// DeleteCommand is rechecked here because CanDelete reads entity data.
			if (DeleteCommand != null)
			{
				DeleteCommand.RaiseCanExecuteChanged();
			}
		}

        #region "Validation"
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => Content, () =>
            {

                var validationMessage = string.Empty;

                // An empty string result means valid; null, "" or "   " all yield the message, so
                // a note made only of spaces is reported invalid.
                if (string.IsNullOrWhiteSpace(Content))
                {
                    validationMessage = "Note cannot be blank.";
                }

                return validationMessage;
            });
        }

        private void RaiseSaveChange(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Both conditions must hold: whatever the base allows, and an ordinal, case-sensitive
        /// match of _currentUserId with the note's author id.
        /// </summary>
        public override bool CanDelete()
        {
            return base.CanDelete() && _currentUserId == CreatedByUserId;
        }
        #endregion

        protected async override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<UserTaskRecipientNoteDetail>> ExecuteSave(UserTaskRecipientNoteDetail entity, CancellationToken token)
        {

            // On success the same entity instance comes back as Result; a false result from the
            // service yields null instead of a response.
            var result = await VMService.DataService.CrewingDataserviceAPI.SaveUTRecipientNote(entity, token);
            if (result)
            {
                return new EvraTo.DataServices.Shared.Contracts.UpdateResponse<UserTaskRecipientNoteDetail>
                {
                    Result = entity
                };
            }
            return null;
        }

        protected async override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<UserTaskRecipientNoteDetail>> ExecuteDelete(UserTaskRecipientNoteDetail entity, CancellationToken token)
        {
            // An already deleted note returns null without calling the service; otherwise the flag
            // is set before the await and stays set on the entity even if the service returns
            // false.
            if (!entity.IsDeleted)
            {
                entity.IsDeleted = true;
                var result = await VMService.DataService.CrewingDataserviceAPI.SaveUTRecipientNote(entity, token);
                if (result)
                {
                    return new EvraTo.DataServices.Shared.Contracts.UpdateResponse<UserTaskRecipientNoteDetail>
                    {
                        Result = entity
                    };
                }
            }
            return null;

        }
        #endregion

    }

}
