/*
 * Wraps a QRCodeStatResponse for view binding and exposes its total, generated and pending QR code
 * counts as integer properties backed directly by the entity. Each setter writes only a changed
 * value and calls AddConditionalIsDirty for it. It raises change notification on every assignment
 * while an entity is wrapped. The constructors choose between an existing response and a newly
 * created one.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class QRCodeStatResponseViewModel : BaseEntityWrapper<QRCodeStatResponse>
    {
        /// <summary>
        /// This returns 0 when no entity is wrapped, so a missing response reads the same as a zero
        /// count. Assignments are dropped in that case.
        /// </summary>
        public int TotalRecords
        {
            get { return Entity != null ? Entity.TotalRecords : default(int); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares their values, so setting 5 over 5
                    // skips both the entity write and AddConditionalIsDirty.
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }
        public int GeneratedQRCodeCount
        {
            get { return Entity != null ? Entity.GeneratedQRCodeCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GeneratedQRCodeCount, value))
                    {
                        Entity.GeneratedQRCodeCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneratedQRCodeCount);
                }
            }
        }
        public int PendingQRCodeCount
        {
            get { return Entity != null ? Entity.PendingQRCodeCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingQRCodeCount, value))
                    {
                        Entity.PendingQRCodeCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PendingQRCodeCount);
                }
            }
        }

        /// <summary>
        /// The two-argument overloads default isStartMarkingDirty to true. Wrapping a supplied
        /// entity passes false as the base's third argument, while creating a new
        /// QRCodeStatResponse passes true.
        /// </summary>
        public QRCodeStatResponseViewModel(QRCodeStatResponse entity , INavigationContext context) : this(entity, context, true)
        {}

        public QRCodeStatResponseViewModel(QRCodeStatResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {}

        public QRCodeStatResponseViewModel(INavigationContext context) : this(context, true)
        {}

        public QRCodeStatResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new QRCodeStatResponse(), context, true, isStartMarkingDirty)
        {}
        /// <summary>
        /// This supplies no entity or context to the base.
        /// </summary>
        public QRCodeStatResponseViewModel()
        {}
    }
}
