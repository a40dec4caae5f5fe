/*
 * Exposes three fields of a DefectDocument as bindable properties that read from and write through
 * to the wrapped Entity. Each setter runs in the same order: do nothing if no entity is attached,
 * compare the old and new values, write and call AddConditionalIsDirty only on a change, then
 * raise the notification.
 */
#region Using Directives

using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using System;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a DefectDocument. UniqueIdentifier is non-nullable and reads as Guid.Empty when no
    /// entity is attached.
    /// </summary>
    public partial class DefectDocumentViewModel : BaseEntityWrapper<DefectDocument>
    {
        #region Properties

        public DateTime? CreatedOn
        {
            get
            {
                // With no entity, Entity?.CreatedOn is null and the null default keeps it null, so
                // a missing entity and an unset date read the same.
                return Entity?.CreatedOn ?? default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    // Static Equals treats two nulls as equal and compares DateTime values by
                    // ticks, so a value that differs only in Kind is not a change.
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    // This runs outside the change check, so bound views are notified even when
                    // the same value is assigned.
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public bool? TransferToOffice
        {
            get
            {
                return Entity?.TransferToOffice ?? default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransferToOffice, value))
                    {
                        Entity.TransferToOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransferToOffice);
                }
            }
        }

        public Guid UniqueIdentifier
        {
            get
            {
                return Entity?.UniqueIdentifier ?? default(Guid);
            }
            set
            {
                if (Entity != null)
                {
                    // Reassigning the same Guid is not a change, so the dirty state stays as it
                    // was.
                    if (!Equals(Entity.UniqueIdentifier, value))
                    {
                        Entity.UniqueIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UniqueIdentifier);
                }
            }
        }

        #endregion
    }
}
