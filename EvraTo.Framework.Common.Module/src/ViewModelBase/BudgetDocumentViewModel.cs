/*
 * Presents a BudgetDocument as bindable properties, each a thin pass-through to the inherited
 * Entity that carries the document's fields. When no Entity is attached, reads fall back to null,
 * or to zero for the non-nullable CloudStatus, and writes are ignored. When an Entity exists, a
 * differing value is stored and AddConditionalIsDirty is called. RaisePropertyChanged follows on
 * every set, whether or not the value changed.
 */
using System;

using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BudgetDocumentViewModel : BaseEntityWrapper<BudgetDocument>
    {
        public string DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentId);
                }
            }
        }
        public string BudgetId
        {
            get { return Entity != null ? Entity.BudgetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BudgetId, value))
                    {
                        Entity.BudgetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BudgetId);
                }
            }
        }
        public string FilePath
        {
            get { return Entity != null ? Entity.FilePath : null; }
            set
            {
                if (Entity != null)
                {
                    // The path is stored exactly as given, with no trimming or normalising here,
                    // so two spellings of the same path count as a change and mark the object
                    // dirty.
                    if (!Object.Equals(Entity.FilePath, value))
                    {
                        Entity.FilePath = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FilePath);
                }
            }
        }
        public string Comment
        {
            get { return Entity != null ? Entity.Comment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Comment);
                }
            }
        }
        public string Title
        {
            get { return Entity != null ? Entity.Title : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Title);
                }
            }
        }
        public string FileType
        {
            get { return Entity != null ? Entity.FileType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FileType, value))
                    {
                        Entity.FileType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FileType);
                }
            }
        }
        public int? FileSize
        {
            // FileSize is nullable, unlike CloudStatus, so a missing Entity reads as null and
            // never as 0.
            get { return Entity != null ? Entity.FileSize : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FileSize, value))
                    {
                        Entity.FileSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FileSize);
                }
            }
        }
        public int CloudStatus
        {
            // CloudStatus is a plain int, so a missing Entity reads as 0, which cannot be told
            // apart from an entity whose status really is 0.
            get { return Entity != null ? Entity.CloudStatus : default(int); }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both ints and compares their values, so setting 3 over 3
                    // stores nothing and leaves the dirty state alone while still raising the
                    // notification below.
                    if (!Object.Equals(Entity.CloudStatus, value))
                    {
                        Entity.CloudStatus = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda names the property itself rather than a string, so the notified
                    // name follows the property if it is renamed.
                    RaisePropertyChanged(() => this.CloudStatus);
                }
            }
        }
        public DateTime? CreatedOn
        {
            get { return Entity != null ? Entity.CreatedOn : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // As with any DateTime?, equality ignores Kind, so a CreatedOn that differs
                    // from the stored one only in Kind is not written.
                    if (!Object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }
    }
}
