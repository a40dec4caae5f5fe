/*
 * Exposes a bookmarked document record to data binding and offers one command that opens the
 * record's document address. Each property reads from the wrapped Entity supplied by
 * BaseEntityWrapper and writes back to it. Every setter follows the same steps: it skips
 * everything while Entity is null, compares the old and new values with object.Equals, and only on
 * a real difference writes the value and calls AddConditionalIsDirty. It then raises the change
 * notification. The command reads BklDocumentUrl each time it runs, so it acts on the latest value
 * written to Entity.
 */
using System;
using System.Diagnostics;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using OfficeMOCBookmarkDetail = EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCBookmarkDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a bookmarked document record for binding; every setter writes through to Entity and
    /// does nothing at all while Entity is null.
    /// </summary>
    public class OfficeMOCBookmarkDetailViewModel : BaseEntityWrapper<OfficeMOCBookmarkDetail>
    {
        /// <summary>
        /// While Entity is null the setter skips everything, the notification included, so a bound
        /// control keeps what it last displayed while this getter returns null.
        /// </summary>
        public string MobId
        {
            get => Entity?.MobId;
            // Pattern shared by the setters below: the dirty flag is raised only when the value
            // really changes, but the change notification is sent even for an unchanged value, so
            // bindings re-read it either way.
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals compares strings by value and treats two nulls as
                    // equal, but null and an empty string differ. So clearing a box that showed
                    // null to an empty string counts as a change.
                    if (!Equals(Entity.MobId, value))
                    {
                        Entity.MobId = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda form takes the property name from the expression, so renaming the
                    // property also renames what the notification announces.
                    RaisePropertyChanged(() => MobId);
                }
            }
        }

        public string MohId
        {
            get => Entity?.MohId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MohId, value))
                    {
                        Entity.MohId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MohId);
                }
            }
        }

        public string RavId
        {
            get => Entity?.RavId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RavId);
                }
            }
        }

        public string RahId
        {
            get => Entity?.RahId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RahId, value))
                    {
                        Entity.RahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RahId);
                }
            }
        }

        public string MrkId
        {
            get => Entity?.MrkId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MrkId, value))
                    {
                        Entity.MrkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MrkId);
                }
            }
        }

        public string UpdatedSite
        {
            get => Entity?.UpdatedSite;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedSite, value))
                    {
                        Entity.UpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedSite);
                }
            }
        }

        public string BklId
        {
            get => Entity?.BklId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BklId, value))
                    {
                        Entity.BklId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklId);
                }
            }
        }

        public string BklType
        {
            get => Entity?.BklType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BklType, value))
                    {
                        Entity.BklType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklType);
                }
            }
        }

        /// <summary>
        /// ViewSelectedAttachment reads this value again on every run, so an edit here changes the
        /// next document opened without rebuilding the command.
        /// </summary>
        public string BklDocumentUrl
        {
            get => Entity?.BklDocumentUrl;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BklDocumentUrl, value))
                    {
                        Entity.BklDocumentUrl = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklDocumentUrl);
                }
            }
        }

        public string BklNumber
        {
            get => Entity?.BklNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BklNumber, value))
                    {
                        Entity.BklNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklNumber);
                }
            }
        }

        public string BklTitle
        {
            get => Entity?.BklTitle;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BklTitle, value))
                    {
                        Entity.BklTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BklTitle);
                }
            }
        }

        public bool MobDeleted
        {
            // A missing Entity reads as not deleted rather than failing the binding.
            get => Entity?.MobDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    // For a bool, object.Equals boxes both values and compares them by value, so
                    // assigning the current value leaves the dirty state alone.
                    if (!Equals(Entity.MobDeleted, value))
                    {
                        Entity.MobDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobDeleted);
                }
            }
        }

        /// <summary>
        /// Backing field for the lazily created command; it stays null until ViewAttachment is
        /// first read.
        /// </summary>
        private RelayCommand _viewAttachment;
        /// <summary>
        /// The command is created on first use and then reused, so every binding shares one
        /// instance.
        /// </summary>
        public RelayCommand ViewAttachment => _viewAttachment ?? (_viewAttachment = new RelayCommand(ViewSelectedAttachment));

        /// <summary>
        /// The RelayCommand is built without a can-execute check, so the command always reports
        /// itself enabled and this method alone decides whether anything opens. A bare host name
        /// with no scheme fails the absolute parse and does nothing.
        /// </summary>
        private void ViewSelectedAttachment()
        {
            // Only a non-blank, absolute http or https address is opened; blank text, relative
            // paths and any other scheme are silently ignored, so a file or other non-web link
            // never reaches the shell.
            if (!string.IsNullOrWhiteSpace(BklDocumentUrl)
                && Uri.TryCreate(BklDocumentUrl.Trim(), UriKind.Absolute, out var documentUri)
                && (documentUri.Scheme == Uri.UriSchemeHttp || documentUri.Scheme == Uri.UriSchemeHttps))
            {
                // AbsoluteUri passes on the parsed, escaped form rather than the raw text. Spaces
                // removed by Trim never reach Process.Start, and inner spaces arrive
                // percent-encoded.
                Process.Start(documentUri.AbsoluteUri);
            }
        }
    }
}
