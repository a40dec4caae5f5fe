/*
 * Wraps an UpdateDetails entity so that one available update can be shown and edited through data
 * binding. Each property reads through to the entity, falling back to null or the type's default
 * when none is set. Setters write only while an entity is present and mark the wrapper dirty only
 * on a real change. ReleaseNotes is separate wrapper state that OnInitialised builds by splitting
 * UpdateDiscription into lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ShipsureUpdater;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UpdateDetailsViewModel : BaseEntityWrapper<UpdateDetails>
    {
        #region Properties

        public string UpdateVersionId
        {
            get
            {
                // With no entity this reads null, the same as an entity whose id was never filled.
                return Entity?.UpdateVersionId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdateVersionId, value))
                    {
                        Entity.UpdateVersionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UpdateVersionId);
                }
            }
        }

        public string UpdateVersion
        {
            get
            {
                return Entity?.UpdateVersion;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdateVersion, value))
                    {
                        Entity.UpdateVersion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UpdateVersion);
                }
            }
        }

        public string UpgradeToVersion
        {
            get
            {
                return Entity?.UpgradeToVersion;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpgradeToVersion, value))
                    {
                        Entity.UpgradeToVersion = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UpgradeToVersion);
                }
            }
        }

        /// <summary>
        /// The path is held as given; nothing here checks it against IsFileExist.
        /// </summary>
        public string ClientUpdateFilePath
        {
            get
            {
                return Entity?.ClientUpdateFilePath;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClientUpdateFilePath, value))
                    {
                        Entity.ClientUpdateFilePath = value;
                        AddConditionalIsDirty();
                    }


                    RaisePropertyChanged(() => this.ClientUpdateFilePath);
                }
            }
        }


        public bool IsFileExist
        {
            get
            {
                // With no entity this reads false, the same as an entity reporting a missing file.
                return Entity?.IsFileExist ?? default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFileExist, value))
                    {
                        Entity.IsFileExist = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsFileExist);
                }
            }
        }

        /// <summary>
        /// With no entity this reads DateTime.MinValue, not the current date.
        /// </summary>
        public DateTime UpdateReleaseDate
        {
            get
            {
                return Entity?.UpdateReleaseDate ?? default(DateTime);
            }

            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind, so setting the same
                    // instant with a different Kind is not a change and the stored Kind stays.
                    if (!object.Equals(Entity.UpdateReleaseDate, value))
                    {
                        Entity.UpdateReleaseDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UpdateReleaseDate);
                }
            }
        }

        /// <summary>
        /// The property name is used as spelled on the entity and in the change notification;
        /// bindings must use the same spelling.
        /// </summary>
        public string UpdateDiscription
        {
            get
            {
                return Entity?.UpdateDiscription;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdateDiscription, value))
                    {
                        // Changing the description here does not rebuild ReleaseNotes; only
                        // OnInitialised derives the notes from it.
                        Entity.UpdateDiscription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UpdateDiscription);
                }
            }
        }

        public int? FileCount
        {
            get
            {
                return Entity?.FileCount;
            }

            set
            {
                if (Entity != null)
                {
                    // null and 0 are different values here, so moving between them marks the
                    // wrapper dirty.
                    if (!object.Equals(Entity.FileCount, value))
                    {
                        Entity.FileCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FileCount);
                }
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// The split is on carriage return only, so with "\r\n" line endings every note after the
        /// first begins with "\n". For example "a\r\nb" gives "a" and "\nb". ReleaseNotes is left
        /// untouched when the description is null or only whitespace.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(UpdateDiscription))
            {
                // Consecutive or trailing carriage returns give empty entries: "a\r\r" splits into
                // "a", "", "". Each call builds a new list, which replaces the old one through the
                // setter.
                ReleaseNotes = UpdateDiscription.Split('\r').ToList();
            }
        }

        #endregion

        /// <summary>
        /// This field is not stored on the entity and never marks the wrapper dirty.
        /// </summary>
        List<string> _releaseNotes;
        public List<string> ReleaseNotes
        {
            get { return _releaseNotes; }
            // A notification is raised on every assignment, even of the same list. Adding to or
            // removing from the list in place raises none, because List does not notify.
            set
            {
                _releaseNotes = value;
                RaisePropertyChanged(() => ReleaseNotes);
            }
        }
    }
}
