/*
 * Wraps a SearchEntitySparePartRequest so its search criteria can be bound and edited, and each
 * property reads from and writes through to the wrapped entity. Setters ignore assignments while
 * no entity is wrapped. They mark the wrapper dirty through the base class only when the value
 * really changes, and they raise a change notification on every accepted assignment.
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.ImageEditor.CommandButtons;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No constructor is declared, so the compiler supplies a parameterless one that calls the base
    /// wrapper's parameterless constructor.
    /// </summary>
    public class SearchEntitySparePartRequestViewModel : BaseEntityWrapper<SearchEntitySparePartRequest>
    {
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                // While no entity is attached the setter does nothing, so values assigned before
                // then are not kept anywhere.
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string EppId
        {
            get => Entity?.EppId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EppId);
                }
            }
        }
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get => Entity?.MakerReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        /// <summary>
        /// Critical is an int rather than a flag. The getter falls back to 0 when no entity is
        /// wrapped, so a missing entity and a stored 0 look the same to the view.
        /// </summary>
        public int Critical
        {
            get => Entity?.Critical ?? default;
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for object.Equals, which still compares by value; for
                    // example, 1 against 1 is equal and leaves the dirty state untouched.
                    if (!Equals(Entity.Critical, value))
                    {
                        Entity.Critical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Critical);
                }
            }
        }

    }
}
