/*
 * Wraps a TableAttribute entity for binding, exposing its name, description, table name and bit
 * value as properties. Each setter writes through to the wrapped entity only when the value really
 * differs, marks the wrapper dirty through AddConditionalIsDirty, then raises a change
 * notification. With no entity wrapped, getters return null or zero and setters do nothing.
 * Selection changes reported by the base class are forwarded to a single callback that receives
 * the item itself.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View Model for <see cref="TableAttribute"/>
    /// </summary>
    public class TableAttributeViewModel : BaseEntityWrapper<TableAttribute>
    {
        #region Constructors
        public TableAttributeViewModel()
        {
        }

        /// <summary>
        /// isNew is passed straight on as the base's third argument.
        /// </summary>
        public TableAttributeViewModel(TableAttribute entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
        #endregion

        #region Variables

        /// <summary>
        /// Callback raised with this item when the selection changes; it is held as a plain public
        /// delegate field, not an event.
        /// </summary>
        public Action<TableAttributeViewModel> IsSelectedChanged;

        private bool _isSelected;

        public string AttributeName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AttributeName;
            }
            set
            {
                // Without a wrapped entity the assigned value is dropped and no notification is
                // raised.
                if (this.Entity != null)
                {
                    // Object.Equals on strings compares text, so assigning equal text held in a
                    // different string instance leaves the wrapper clean.
                    if (!Object.Equals(this.Entity.AttributeName, value))
                    {
                        this.Entity.AttributeName = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised on every set while an entity exists, even when the value was
                    // unchanged, so the view re-reads it.
                    this.RaisePropertyChanged(() => this.AttributeName);
                }
            }
        }
        public string AttributeDescription
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AttributeDescription;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AttributeDescription, value))
                    {
                        this.Entity.AttributeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AttributeDescription);
                }
            }
        }
        public long BitValue
        {
            get
            {
                // With no entity this returns 0, the same as an entity whose BitValue is 0.
                return this.Entity == null ? default(long) : this.Entity.BitValue;
            }
            set
            {
                if (this.Entity != null)
                {
                    // BitValue is a 64-bit value, so one attribute can hold at most 64 separate
                    // bit positions.
                    if (!Object.Equals(this.Entity.BitValue, value))
                    {
                        this.Entity.BitValue = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.BitValue);
                }
            }
        }
        public string TableName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TableName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TableName, value))
                    {
                        this.Entity.TableName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TableName);
                }
            }
        }

        protected override void OnIsSelectedChanged()
        {
            // The null-conditional call makes this a no-op when no callback is assigned, and
            // passing this lets one handler serve many items in a list.
            IsSelectedChanged?.Invoke(this);
        }

        #endregion
    }
}
