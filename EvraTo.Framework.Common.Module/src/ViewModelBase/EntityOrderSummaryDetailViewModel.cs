/*
 * Wraps an order summary record so a view can bind to its fields, reading each property straight
 * from the wrapped Entity and writing back into it. Every setter follows one pattern. With no
 * Entity attached, the write is dropped. Otherwise the value is copied and AddConditionalIsDirty
 * is called only if it differs from the stored one, and a change notification for the property is
 * then raised. Entity must therefore be set through the base wrapper before binding writes can
 * stick.
 */
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is a Entity ViewModel Class whose basic function is to expose Entity properties for binding into View.
    /// </summary>
    public class EntityOrderSummaryDetailViewModel : BaseEntityWrapper<EntityOrderSummaryDetail>
    {
        /// <summary>
        /// Returns null rather than throwing while no Entity is attached, so a view bound before
        /// the record arrives shows an empty field.
        /// </summary>
        public string SopId
        {
            get { return Entity != null ? Entity.SopId : null; }
            set
            {
                // Without an Entity the assignment is discarded and no notification is raised, so
                // the bound control keeps whatever it last displayed.
                if (Entity != null)
                {
                    // object.Equals uses string value equality, which is ordinal and
                    // case-sensitive: changing "a1" to "A1" counts as an edit, while assigning
                    // null over null does not.
                    if (!object.Equals(Entity.SopId, value))
                    {
                        Entity.SopId = value;
                        // Reached only on a real change, so writing back the current value from
                        // the view leaves dirty tracking untouched.
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value did not change. The lambda refers to the property
                    // itself rather than a string, so a rename is checked by the compiler.
                    RaisePropertyChanged(() => SopId);
                }
            }
        }

        public string SopDesc
        {
            get { return Entity != null ? Entity.SopDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SopDesc, value))
                    {
                        Entity.SopDesc = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SopDesc);
                }
            }
        }

        /// <summary>
        /// Reads 0 without an Entity, which a view cannot tell apart from an order with no lines.
        /// Setting 3 when the record already holds 3 boxes both ints, Equals finds them equal, and
        /// only the notification fires.
        /// </summary>
        public int OrderLineCount
        {
            get { return Entity != null ? Entity.OrderLineCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLineCount, value))
                    {
                        Entity.OrderLineCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderLineCount);
                }
            }
        }

        public string OrderNotes
        {
            get { return Entity != null ? Entity.OrderNotes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNotes, value))
                    {
                        Entity.OrderNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNotes);
                }
            }
        }

        /// <summary>
        /// MemoCount and AttachmentCount are stored as given; nothing here checks them against
        /// actual items or rejects negative numbers.
        /// </summary>
        public int MemoCount
        {
            get { return Entity != null ? Entity.MemoCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MemoCount, value))
                    {
                        Entity.MemoCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MemoCount);
                }
            }
        }

        public int AttachmentCount
        {
            get { return Entity != null ? Entity.AttachmentCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

        /// <summary>
        /// For nullable dates, Equals compares ticks only, so a value that differs from the stored
        /// one only in DateTimeKind is treated as unchanged.
        /// </summary>
        public DateTime? ExpectedDate
        {
            get { return Entity != null ? Entity.ExpectedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedDate, value))
                    {
                        Entity.ExpectedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpectedDate);
                }
            }
        }

        public bool HasMaterialDeclarationReceived
        {
            get { return Entity != null ? Entity.HasMaterialDeclarationReceived : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasMaterialDeclarationReceived, value))
                    {
                        Entity.HasMaterialDeclarationReceived = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasMaterialDeclarationReceived);
                }
            }
        }

        public bool IsHazardousOrder
        {
            get { return Entity != null ? Entity.IsHazardousOrder : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsHazardousOrder, value))
                    {
                        Entity.IsHazardousOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsHazardousOrder);
                }
            }
        }

        /// <summary>
        /// Nullable, unlike the other counts here: null passes through from the record and can be
        /// written back, and null over null is not a change.
        /// </summary>
        public int? AccessotyWorks
        {
            get { return Entity != null ? Entity.AccessotyWorks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccessotyWorks, value))
                    {
                        Entity.AccessotyWorks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccessotyWorks);
                }
            }
        }
    }
}
