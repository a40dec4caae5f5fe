/*
 * Wraps a status detail entity so the status, who changed it and when, the escalation flag and
 * several identifiers can be bound and edited. Every property follows one pattern: reads fall back
 * to null, false or the type's default when there is no entity, and writes are ignored without
 * one. A changed value calls AddConditionalIsDirty, and PropertyChanged is raised on each set that
 * reaches an entity, even when nothing changed.
 */
using System;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MocStatusDetailViewModel : BaseEntityWrapper<MocStatusDetail>
    {
        #region Props

        /// <summary>
        /// Strings compare ordinally and case-sensitively, so replacing open with Open counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public string StatusDescription
        {
            get => Entity?.StatusDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        /// <summary>
        /// Falls back to the enum's default value when no entity is present, which a view cannot
        /// tell apart from a real status holding that value.
        /// </summary>
        public MOCStatus MOCStatus
        {
            get => Entity?.MOCStatus ?? default(MOCStatus);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MOCStatus, value))
                    {
                        Entity.MOCStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MOCStatus);
                }
            }
        }
        /// <summary>
        /// Display name and role text are plain strings taken from the entity; RoleId below is a
        /// separate field, and nothing here keeps Role and RoleId in step.
        /// </summary>
        public string UserDisplayName
        {
            get => Entity?.UserDisplayName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserDisplayName);
                }
            }
        }
        public string Role
        {
            get => Entity?.Role;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Role, value))
                    {
                        Entity.Role = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Role);
                }
            }
        }
        /// <summary>
        /// Not nullable, so a missing entity reads as DateTime.MinValue rather than null, and
        /// bindings see that value instead of an empty date.
        /// </summary>
        public DateTime UpdatedDate
        {
            get => Entity?.UpdatedDate ?? default(DateTime);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }
        /// <summary>
        /// Reads false with no entity, the same as an entity that is not escalated.
        /// </summary>
        public bool IsMocEscalated
        {
            get => Entity?.IsMocEscalated ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMocEscalated, value))
                    {
                        Entity.IsMocEscalated = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsMocEscalated);
                }
            }
        }
        /// <summary>
        /// Identifier strings are stored and compared exactly as given, with no parsing or
        /// validation.
        /// </summary>
        public string MelId
        {
            get => Entity?.MelId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MelId, value))
                    {
                        Entity.MelId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MelId);
                }
            }
        }
        public string MoaId
        {
            get => Entity?.MoaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MoaId, value))
                    {
                        Entity.MoaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MoaId);
                }
            }
        }
        public string MaeId
        {
            get => Entity?.MaeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaeId, value))
                    {
                        Entity.MaeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaeId);
                }
            }
        }
        public string ModId
        {
            get => Entity?.ModId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public string RoleId
        {
            get => Entity?.RoleId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RoleId);
                }
            }
        }
        /// <summary>
        /// Setting the same text again raises notification but adds no dirtiness.
        /// </summary>
        public string EventDescription
        {
            get => Entity?.EventDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventDescription, value))
                    {
                        Entity.EventDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EventDescription);
                }
            }
        }
        #endregion
    }
}
