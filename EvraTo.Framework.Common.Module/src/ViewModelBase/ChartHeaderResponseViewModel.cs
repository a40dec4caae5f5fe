/*
 * Wraps a ChartHeaderResponse entity so that a view can bind to its fields. Each editable property
 * reads through to Entity and returns null or false when no entity is set. On write, a changed
 * value is copied into the entity, AddConditionalIsDirty is called and a property-changed
 * notification is raised. Status, StatusDescription and StatusColor are recomputed on every read
 * from ChartHeaderDeleted. ChhCoyType lives in this view model's own field rather than in the
 * entity, and IsCoyTypeEntity is derived from it.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ChartHeaderResponseViewModel : BaseEntityWrapper<ChartHeaderResponse>
    {
        /// <summary>
        /// Backing store for ChhCoyType, kept only in this view model and never written to Entity.
        /// </summary>
        private string _chhcoyType;

        public string ChartHeaderId
        {
            get => Entity?.ChartHeaderId;
            set
            {
                // With no entity, the write is dropped silently and no notification is raised.
                if (Entity is null)
                {
                    return;
                }

                // An equal value skips AddConditionalIsDirty but still raises PropertyChanged, so
                // only a real change counts as an edit. For example, setting "X" over "X" notifies
                // but leaves dirty state untouched. object.Equals treats two nulls as equal.
                if (!object.Equals(Entity.ChartHeaderId, value))
                {
                    Entity.ChartHeaderId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChartHeaderId);
            }
        }

        public string ChartHeaderDescription
        {
            get => Entity?.ChartHeaderDescription;
            set
            {
                if (Entity is null)
                {
                    return;
                }

                if (!object.Equals(Entity.ChartHeaderDescription, value))
                {
                    Entity.ChartHeaderDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChartHeaderDescription);
            }
        }

        public bool ChartHeaderDeleted
        {
            // The ?? false makes a missing entity read as not deleted, so the status properties
            // below then report Active.
            get => Entity?.ChartHeaderDeleted ?? false;
            set
            {
                if (Entity is null)
                {
                    return;
                }

                // The bool values are boxed here, but object.Equals still compares them by value.
                if (!object.Equals(Entity.ChartHeaderDeleted, value))
                {
                    Entity.ChartHeaderDeleted = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChartHeaderDeleted);
            }
        }

        public string ChartTypeShortCode
        {
            get => Entity?.ChartTypeShortCode;
            set
            {
                if (Entity is null)
                {
                    return;
                }

                if (!object.Equals(Entity.ChartTypeShortCode, value))
                {
                    Entity.ChartTypeShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChartTypeShortCode);
            }
        }

        public string ChartTypeDescription
        {
            get => Entity?.ChartTypeDescription;
            set
            {
                if (Entity is null)
                {
                    return;
                }

                if (!object.Equals(Entity.ChartTypeDescription, value))
                {
                    Entity.ChartTypeDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChartTypeDescription);
            }
        }

        public string ChartCoyType
        {
            get => Entity?.ChartCoyType;
            set
            {
                if (Entity is null)
                {
                    return;
                }

                if (!object.Equals(Entity.ChartCoyType, value))
                {
                    Entity.ChartCoyType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ChartCoyType);
            }
        }

        /// <summary>
        /// Deleted maps to KPI.Red; otherwise the result is KPI.Green.
        /// </summary>
        public KPI StatusColor
        {
            get
            {
                if (ChartHeaderDeleted == true)
                {
                    return KPI.Red;
                }
                else
                {
                    return KPI.Green;
                }
            }
        }

        /// <summary>
        /// Short code: "I" when deleted, "A" otherwise.
        /// </summary>
        public String Status
        {
            get
            {
                if (ChartHeaderDeleted == true)
                {
                    return "I";
                }
                else
                {
                    return "A";
                }
            }
        }

        /// <summary>
        /// Long form of Status, using the same deleted test.
        /// </summary>
        public String StatusDescription
        {
            get
            {
                if (ChartHeaderDeleted == true)
                {
                    return "Inactive";
                }
                else
                {
                    return "Active";
                }
            }
        }

        /// <summary>
        /// True only for exactly "A", using case-sensitive string equality; null or any other value
        /// gives false. It reads ChhCoyType, not the entity's ChartCoyType.
        /// </summary>
        public bool IsCoyTypeEntity => ChhCoyType == "A";

        public string ChhCoyType
        {
            get
            {
                return _chhcoyType;
            }
            // Unlike the entity-backed setters, this one has no equality check and never marks the
            // view model dirty; it always raises notification.
            set
            {
                _chhcoyType = value;
                RaisePropertyChanged(() => ChhCoyType);
            }
        }
    }
}
