/*
 * Wraps an EventVerificationPreviousCommentsResponse entity as a bindable view model for one
 * earlier comment, exposing its text, log date and author details. Each property reads from and
 * writes to the wrapped entity using a guarded setter: it adjusts the value through a hook,
 * compares, and only then writes, marks dirty and notifies. Beyond the data, a command hands the
 * comment's Remarks to a callback supplied by the item's owner, then invokes a second callback to
 * close. The owner assigns those two public delegate fields before the command runs, and Cleanup
 * releases them and the cached command before the base cleanup.
 */
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using System;
using GalaSoft.MvvmLight.Command;
using Services = EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    /// <summary>
    /// Defines <see cref="EventVerificationPreviousCommentsResponseViewModel"/>.
    /// </summary>
    public partial class EventVerificationPreviousCommentsResponseViewModel : BaseEntityWrapper<EventVerificationPreviousCommentsResponse>
    {
        /// <summary>
        /// Gets or sets PolId for EventVerificationPreviousComments.
        /// </summary>
        public string PolId
        {
            get => this.Entity?.PolId;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                // The hook may rewrite the value by reference before the comparison, and what it
                // leaves is what gets stored.
                this.OnPolIdChanging(ref value);
                if (false == object.Equals(this.Entity.PolId, value))
                {
                    this.Entity.PolId = value;
                    this.AddConditionalIsDirty();
                    this.OnPolIdChanged();
                }
                this.RaisePropertyChanged(() => this.PolId);
            }
        }

        /// <summary>
        /// Gets or sets LogDate for EventVerificationPreviousComments.
        /// </summary>
        public System.DateTime? LogDate
        {
            get => this.Entity?.LogDate;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnLogDateChanging(ref value);
                // The log date compares by ticks only, ignoring Kind, so re-assigning the same
                // instant with a different Kind is not written.
                if (false == this.Entity.LogDate.Equals(value))
                {
                    this.Entity.LogDate = value;
                    this.AddConditionalIsDirty();
                    this.OnLogDateChanged();
                }
                this.RaisePropertyChanged(() => this.LogDate);
            }
        }

        /// <summary>
        /// Gets or sets Remarks for EventVerificationPreviousComments.
        /// </summary>
        public string Remarks
        {
            get => this.Entity?.Remarks;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnRemarksChanging(ref value);
                // Remarks is the value the copy command forwards. The command reads it through
                // this property when it executes, so an edit made after the item was created is
                // what gets copied.
                if (false == object.Equals(this.Entity.Remarks, value))
                {
                    this.Entity.Remarks = value;
                    this.AddConditionalIsDirty();
                    this.OnRemarksChanged();
                }
                this.RaisePropertyChanged(() => this.Remarks);
            }
        }

        /// <summary>
        /// Gets or sets UserName for EventVerificationPreviousComments.
        /// </summary>
        public string UserName
        {
            get => this.Entity?.UserName;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnUserNameChanging(ref value);
                if (false == object.Equals(this.Entity.UserName, value))
                {
                    this.Entity.UserName = value;
                    this.AddConditionalIsDirty();
                    this.OnUserNameChanged();
                }
                this.RaisePropertyChanged(() => this.UserName);
            }
        }

        /// <summary>
        /// Gets or sets RoleName for EventVerificationPreviousComments.
        /// </summary>
        public string RoleName
        {
            get => this.Entity?.RoleName;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnRoleNameChanging(ref value);
                if (false == object.Equals(this.Entity.RoleName, value))
                {
                    this.Entity.RoleName = value;
                    this.AddConditionalIsDirty();
                    this.OnRoleNameChanged();
                }
                this.RaisePropertyChanged(() => this.RoleName);
            }
        }

        /// <summary>
        /// Gets or sets CrwName for EventVerificationPreviousComments.
        /// </summary>
        public string CrwName
        {
            get => this.Entity?.CrwName;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnCrwNameChanging(ref value);
                if (false == object.Equals(this.Entity.CrwName, value))
                {
                    this.Entity.CrwName = value;
                    this.AddConditionalIsDirty();
                    this.OnCrwNameChanged();
                }
                this.RaisePropertyChanged(() => this.CrwName);
            }
        }

        /// <summary>
        /// Gets or sets RankShortCode for EventVerificationPreviousComments.
        /// </summary>
        public string RankShortCode
        {
            get => this.Entity?.RankShortCode;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnRankShortCodeChanging(ref value);
                if (false == object.Equals(this.Entity.RankShortCode, value))
                {
                    this.Entity.RankShortCode = value;
                    this.AddConditionalIsDirty();
                    this.OnRankShortCodeChanged();
                }
                this.RaisePropertyChanged(() => this.RankShortCode);
            }
        }

        /// <summary>
        /// Gets or sets RankDescription for EventVerificationPreviousComments.
        /// </summary>
        public string RankDescription
        {
            get => this.Entity?.RankDescription;
            set
            {
                if (this.Entity == null)
                {
                    return;
                }
                this.OnRankDescriptionChanging(ref value);
                if (false == object.Equals(this.Entity.RankDescription, value))
                {
                    this.Entity.RankDescription = value;
                    this.AddConditionalIsDirty();
                    this.OnRankDescriptionChanged();
                }
                this.RaisePropertyChanged(() => this.RankDescription);
            }
        }

        /// <summary>
        /// This optional callback receives the comment text when the copy command executes. When it
        /// is null the copy step is skipped, but the close step still runs.
        /// </summary>
        public Action<string> _saveCopyCommentAction;
        /// <summary>
        /// This callback is invoked after the copy step on every execution of the command, with no
        /// check of its own. It has to be assigned before CopyCommentCommand is executed.
        /// </summary>
        public Action _closeAfterSaveAction;
        #region Copy Comment Command

        /// <summary>
        /// This is the backing field for the lazily created command, and Cleanup resets it to null.
        /// </summary>
        private RelayCommand _copyCommentCommand;

        /// <summary>
        /// Gets the copy comment command.
        /// </summary>
        public RelayCommand CopyCommentCommand
        {
            // The command is built on first access and reused afterwards. It is created without a
            // can-execute predicate, so it always reports itself executable. After Cleanup, the
            // next access builds a fresh command.
            get { return _copyCommentCommand ?? (_copyCommentCommand = new RelayCommand(CopyPreviousComment)); }
        }
        #endregion
        /// <summary>
        /// Initialise a new instance of <see cref="EventVerificationPreviousCommentsResponseViewModel"/>.
        /// </summary>
        /// <param name="context">Item of type <see cref="Services.INavigationContext"/>.</param>
        /// <param name="isStartMarkingDirty">Item of type <see cref="bool"/>.</param>
        public EventVerificationPreviousCommentsResponseViewModel(Services.INavigationContext context, bool isStartMarkingDirty) : base(new EventVerificationPreviousCommentsResponse(), context, isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            this.OnCreated();
            this.OnInitialised();
        }
        #region Private Methods
        /// <summary>
        /// Copy Previous Comment
        /// </summary>
        private void CopyPreviousComment()
        {
            if (_saveCopyCommentAction != null)
            {
                // This passes the Remarks value at the moment of execution. That value is null
                // when no entity is wrapped, so the callback receives null in that case.
                _saveCopyCommentAction(this.Remarks);
            }
            // Closing comes after the save callback, so the owner closes only once the copied text
            // has been delivered.
            _closeAfterSaveAction();
        }
        #endregion
        /// <summary>
        /// clean up
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the command and both delegates releases this item's references to the
            // owner's methods. The base cleanup runs last, after these fields are cleared.
            _copyCommentCommand = null;
            _saveCopyCommentAction = null;
            _closeAfterSaveAction = null;
            base.Cleanup();
        }

        /// <summary>
        /// These hook pairs are optional partial methods. Each Changing hook may adjust the
        /// proposed value by reference before the comparison, and each Changed hook is called only
        /// after a real write.
        /// </summary>
        partial void OnPolIdChanging(ref string value);
        partial void OnPolIdChanged();
        partial void OnLogDateChanging(ref System.DateTime? value);
        partial void OnLogDateChanged();
        partial void OnRemarksChanging(ref string value);
        partial void OnRemarksChanged();
        partial void OnUserNameChanging(ref string value);
        partial void OnUserNameChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnCrwNameChanging(ref string value);
        partial void OnCrwNameChanged();
        partial void OnRankShortCodeChanging(ref string value);
        partial void OnRankShortCodeChanged();
        partial void OnRankDescriptionChanging(ref string value);
        partial void OnRankDescriptionChanged();
    }
}
