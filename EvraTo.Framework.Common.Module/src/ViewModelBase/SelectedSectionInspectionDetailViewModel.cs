/*
 * Wraps a SelectedSectionInspectionDetail entity so its inspection id, date range, closed date,
 * Where text and attachment count can be bound. Every property reads through to Entity and returns
 * null when there is none. Each setter writes back only when an entity exists, calls
 * AddConditionalIsDirty only when the value changes, and then raises a change notification.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No parameterless constructor is declared, so every instance is built from an entity and a
    /// navigation context.
    /// </summary>
    public class SelectedSectionInspectionDetailViewModel : BaseEntityWrapper<SelectedSectionInspectionDetail>
    {
        bool _isSelected;
        /// <summary>
        /// With no Entity, the setter returns without notifying. Otherwise it notifies even for an
        /// unchanged value.
        /// </summary>
        public string InspectionId
        {
            get { return Entity != null ? Entity.InspectionId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }
        /// <summary>
        /// FromDate and ToDate are stored independently. This class does not compare them with each
        /// other or with ClosedDate.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity != null ? Entity.FromDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
        public DateTime? ToDate
        {
            get { return Entity != null ? Entity.ToDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        public DateTime? ClosedDate
        {
            get { return Entity != null ? Entity.ClosedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }
        /// <summary>
        /// Static object.Equals compares strings ordinally and case-sensitively, so changing "A" to
        /// "a" counts as a change and calls AddConditionalIsDirty.
        /// </summary>
        public string Where
        {
            get { return Entity != null ? Entity.Where : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Where, value))
                    {
                        Entity.Where = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Where);
                }
            }
        }

        /// <summary>
        /// This is a stored count passed through from the entity, not computed here. Null comes
        /// back both when the entity holds no count and when there is no entity.
        /// </summary>
        public int? AttachmentCount
        {
            get { return Entity != null ? Entity.AttachmentCount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttachmentCount, value))
                    {
                        Entity.AttachmentCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttachmentCount);
                }
            }
        }

    
        /// <summary>
        /// Initializes a new instance of <see cref="SelectedSectionInspectionDetailViewModel"/> over an existing entity.
        /// </summary>
        public SelectedSectionInspectionDetailViewModel(SelectedSectionInspectionDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }
}
}
