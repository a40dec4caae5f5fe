/*
 * Wraps a port planning comment entity so a view can bind to its ids, text, audit fields and
 * delete flag. The properties read from and write to the wrapped entity, flag it dirty only on a
 * real change, and do nothing when there is no entity. The edit command opens the text for editing
 * and then calls OnCommentsEdited. The delete command shows a confirmation dialog, and only a Yes
 * answer flags the comment deleted through the IsDeleted setter before calling the same callback.
 * The entity's CanEditComment and CanDeleteComment values gate the two commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PortPlanningCommentViewModel : BaseEntityWrapper<PortPlanningComment>
    {
        #region Private variables
        /// <summary>
        /// Both command fields stay null until their property is first read.
        /// </summary>
        private RelayCommand _editCommentCommand;
        private RelayCommand _deleteCommentCommand;
        private bool _isInEditMode;
        #endregion Private variables

        #region Public Properties
        /// <summary>
        /// Created lazily and cached, so bindings always get the same command instance and its
        /// CanExecute hooks stay attached.
        /// </summary>
        public RelayCommand EditCommentCommand
        {
            get
            {
                return _editCommentCommand ?? (_editCommentCommand = new RelayCommand(EditComment, () => CanEditComment));
            }
        }

        /// <summary>
        /// Cached like EditCommentCommand. Its CanExecute lambda reads CanDeleteComment again on
        /// every query, so it follows the entity's current flag.
        /// </summary>
        public RelayCommand DeleteCommentCommand
        {
            get
            {
                return _deleteCommentCommand ?? (_deleteCommentCommand = new RelayCommand(DeleteComment, () => CanDeleteComment));
            }
        }
        /// <summary>
        /// The getter returns null with no entity. The setter marks the entity dirty only when the
        /// value differs, but raises the change notice on every set. The other entity-backed
        /// properties below follow the same pattern.
        /// </summary>
        public String PpcId
        {
            get
            {
                return Entity?.PpcId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpcId);
                }
            }
        }

        public String PpaId
        {
            get
            {
                return Entity?.PpaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PpaId, value))
                    {
                        Entity.PpaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PpaId);
                }
            }
        }

        public String VesselId
        {
            get
            {
                return Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public String Comment
        {
            get
            {
                return Entity?.Comment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        public String UpdatedBy
        {
            get
            {
                return Entity?.UpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public String UpdatedByName
        {
            get
            {
                return Entity?.UpdatedByName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedByName, value))
                    {
                        Entity.UpdatedByName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedByName);
                }
            }
        }

        /// <summary>
        /// A nullable DateTime compares by value through Equals, so setting null over null or the
        /// same instant again does not mark the entity dirty.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get
            {
                return Entity?.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        /// <summary>
        /// OnClosed sets deletion through this setter, so a confirmed delete also marks the entity
        /// dirty.
        /// </summary>
        public Boolean IsDeleted
        {
            get
            {
                // Reads false when there is no entity, so a missing comment is never shown as
                // deleted.
                return Entity != null ? Entity.IsDeleted : false;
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
        #endregion Public Properties

        /// <summary>
        /// Whether the comment's text is open for editing.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            // MvvmLight's Set raises the notice only when the value changes. Edit mode lives on
            // the view model only, so it never marks the entity dirty.
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        #region Public events
        /// <summary>
        /// A plain delegate field, not an event, so any holder can assign or call it. Edit and
        /// confirmed delete share this one callback.
        /// </summary>
        public Action OnCommentsEdited;
        #endregion
        #region Private Methods

        /// <summary>
        /// Opens the comment's text for editing; the activity saves the changed text with the rest
        /// of its changes.
        /// </summary>
        private void EditComment()
        {
            IsInEditMode = true;
            // Edit mode is set first, so the listener already sees IsInEditMode true.
            RaiseOnCommentsEdited();
        }

        /// <summary>
        /// Asks before flagging the comment as deleted; see OnClosed.
        /// </summary>
        private void DeleteComment()
        {
            // Nothing changes here. The outcome arrives later through the dialog's Closed
            // callback, OnClosed.
            VMService.DialogService.Confirm(GetDialogParameters());
        }

        private DialogParameters GetDialogParameters()
        {
            // The delete confirmation. Only the Yes button leads to deletion, through OnClosed.
            return new DialogParameters()
            {
                Content = "Are you sure you want to delete the comment?",
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Closed = OnClosed
            };
        }
        /// <summary>
        /// Deletion is a flag set on the entity, not a removal. Closing the dialog or a null result
        /// counts as No and leaves the comment alone.
        /// </summary>
        private void OnClosed(Boolean? shouldDelete)
        {
            // Comparing a Boolean? with true lets only an explicit Yes through. False and null
            // both skip deletion.
            if (shouldDelete == true)
            {
                IsDeleted = true;
                // Listeners are told after the flag is set, so they see IsDeleted already true and
                // the entity already marked dirty.
                RaiseOnCommentsEdited();
            }
        }
        private void RaiseOnCommentsEdited()
        {
            // The check avoids a NullReferenceException when no listener has been assigned.
            if (OnCommentsEdited != null)
            {
                OnCommentsEdited();
            }
        }
        #endregion Private Methods

        /// <summary>
        /// Stored on the entity, so changing it marks the entity dirty like any data field. It
        /// gates EditCommentCommand through its CanExecute lambda.
        /// </summary>
        public bool CanEditComment
        {
            // With no entity this is false, so the edit command reports it cannot execute.
            get { return Entity != null ? Entity.CanEditComment : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanEditComment, value))
                    {
                        Entity.CanEditComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CanEditComment);
                }
            }
        }

        public bool CanDeleteComment
        {
            // False with no entity, which disables the delete command.
            get { return Entity != null ? Entity.CanDeleteComment : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanDeleteComment, value))
                    {
                        Entity.CanDeleteComment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CanDeleteComment);
                }
            }
        }

        /// <summary>
        /// The entity is passed to the base unchecked. With a null entity every getter returns null
        /// or false and every setter is ignored.
        /// </summary>
        public PortPlanningCommentViewModel(PortPlanningComment entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
