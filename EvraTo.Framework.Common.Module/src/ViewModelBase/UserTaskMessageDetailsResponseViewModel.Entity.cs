/*
 * Wraps a UserTaskMessageDetailsResponse for binding, passing its message fields through to
 * base.Entity and adding two values derived from them. OnInitialised classifies the message as a
 * file by inspecting the generated filename, or the message content when no filename is set. It
 * also converts the entity's message date to local time. These derived values live in private
 * fields that later edits to GeneratedFilename, MessageContent or MessageDate do not update; they
 * change only when OnInitialised runs again or when IsFile or MessageDateLocal is set directly.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UserTaskMessageDetailsResponseViewModel : BaseEntityWrapper<UserTaskMessageDetailsResponse>
    {
        /// <summary>
        /// Starts false; OnInitialised can only switch it to true, never back.
        /// </summary>
        private bool _isFile = false;
        /// <summary>
        /// Stays at default(DateTime) until OnInitialised runs with an entity present.
        /// </summary>
        private System.DateTime _messageDateLocal;
        public System.Guid TaskMessageId
        {
            get
            {
                return (base.Entity == null) ? new System.Guid() : base.Entity.TaskMessageId;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.TaskMessageId, value) == false))
                    {
                        base.Entity.TaskMessageId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TaskMessageId);
                }
            }
        }

        public string MessageContent
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.MessageContent;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.MessageContent, value) == false))
                    {
                        base.Entity.MessageContent = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MessageContent);
                }
            }
        }

        public bool Success
        {
            get
            {
                return (base.Entity == null) ? false : base.Entity.Success;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.Success, value) == false))
                    {
                        base.Entity.Success = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Success);
                }
            }
        }

        public System.DateTime MessageDate
        {
            get
            {
                return (base.Entity == null) ? new System.DateTime() : base.Entity.MessageDate;
            }
            set
            {
                if ((base.Entity != null))
                {
                    // DateTime equality compares ticks only, so the same instant with a different
                    // Kind counts as no change and skips the dirty step.
                    if ((object.Equals(base.Entity.MessageDate, value) == false))
                    {
                        base.Entity.MessageDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MessageDate);
                }
            }
        }

        public string GeneratedFilename
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.GeneratedFilename;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.GeneratedFilename, value) == false))
                    {
                        base.Entity.GeneratedFilename = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.GeneratedFilename);
                }
            }
        }

        public string FriendlyFileName
        {
            get
            {
                return (base.Entity == null) ? null : base.Entity.FriendlyFileName;
            }
            set
            {
                if ((base.Entity != null))
                {
                    if ((object.Equals(base.Entity.FriendlyFileName, value) == false))
                    {
                        base.Entity.FriendlyFileName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FriendlyFileName);
                }
            }
        }

        void OnInitialised()
        {
            // A blank or whitespace-only GeneratedFilename falls back to MessageContent, so a
            // message without a file name is judged by its text.
            var fileNameOrContent = !string.IsNullOrWhiteSpace(this.GeneratedFilename) ? this.GeneratedFilename : this.MessageContent;
            // The value must be non-blank and contain neither "Scheduled Report" nor "Cancel
            // Order". It must also end with the key value of one of the seven listed
            // ReportExportTypes members, or with ".zip". The double negation amounts to "ends with
            // any of them". Those checks use case-sensitive EndsWith, while ".zip" ignores case.
            // So "Backup.ZIP" qualifies, but "Scheduled Report.zip" is rejected by the text check.
            if (!string.IsNullOrWhiteSpace(fileNameOrContent)
                && !fileNameOrContent.Contains("Scheduled Report")
                && !fileNameOrContent.Contains("Cancel Order")
                && (!(!fileNameOrContent.EndsWith(EnumsHelper.GetKeyValue(ReportExportTypes.Pdf))
                && !fileNameOrContent.EndsWith(EnumsHelper.GetKeyValue(ReportExportTypes.Xlsx))
                && !fileNameOrContent.EndsWith(EnumsHelper.GetKeyValue(ReportExportTypes.Xls))
                && !fileNameOrContent.EndsWith(EnumsHelper.GetKeyValue(ReportExportTypes.Docx))
                && !fileNameOrContent.EndsWith(EnumsHelper.GetKeyValue(ReportExportTypes.Pptx))
                && !fileNameOrContent.EndsWith(EnumsHelper.GetKeyValue(ReportExportTypes.Csv))
                && !fileNameOrContent.EndsWith(EnumsHelper.GetKeyValue(ReportExportTypes.Html)))
                || fileNameOrContent.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)))
            {
                IsFile = true;
            }

            // MessageDate is a non-nullable DateTime, so this is false only when Entity is null.
            if (this.Entity?.MessageDate != null)
            {
                // ToLocalTime treats an Unspecified Kind as UTC and leaves a Local value
                // unchanged, so the result depends on how the entity's date was filled.
                _messageDateLocal = Entity.MessageDate.ToLocalTime();
                RaisePropertyChanged(() => MessageDateLocal);
            }

        }

        /// <summary>
        /// This setter always notifies and never calls AddConditionalIsDirty, so changing it does
        /// not mark the wrapper dirty.
        /// </summary>
        public bool IsFile
        {
            get { return _isFile; }
            set
            {
                _isFile = value;
                RaisePropertyChanged(() => IsFile);
            }
        }

        /// <summary>
        /// Setting this does not write back to Entity.MessageDate.
        /// </summary>
        public System.DateTime MessageDateLocal
        {
            get { return _messageDateLocal; }
            set
            {
                _messageDateLocal = value;
                RaisePropertyChanged(() => MessageDateLocal);
            }
        }
    }
}
