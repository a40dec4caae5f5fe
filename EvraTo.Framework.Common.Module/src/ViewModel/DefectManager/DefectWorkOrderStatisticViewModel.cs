/*
 * Wraps a defect work-order statistic entity and exposes its Id, Statistic label and Count for
 * binding. Each setter ignores writes when there is no entity and lets a Changing hook adjust the
 * value. It updates the entity and marks the wrapper dirty only on a real change, but always
 * raises change notification. Constructors either create a new entity, running OnCreated before
 * OnInitialised, or wrap a given one and run only OnInitialised.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Common = EvraTo.Framework.Common;
using Model = EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class DefectWorkOrderStatisticViewModel : Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectWorkOrderStatistic>
    {
        public string Id
        {
            get
            {
                return base.Entity != null ? this.Entity.Id : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnIdChanging(ref value);
                    if (!object.Equals(base.Entity.Id, value))
                    {
                        base.Entity.Id = value;
                        base.AddConditionalIsDirty();
                        OnIdChanged();
                    }
                    this.RaisePropertyChanged(()=> Id);
                }
            }
        }
        public string Statistic
        {
            get
            {
                return base.Entity != null ? this.Entity.Statistic : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnStatisticChanging(ref value);
                    if (!object.Equals(base.Entity.Statistic, value))
                    {
                        base.Entity.Statistic = value;
                        base.AddConditionalIsDirty();
                        OnStatisticChanged();
                    }
                    this.RaisePropertyChanged(()=> Statistic);
                }
            }
        }
        /// <summary>
        /// Reads 0 when no entity is wrapped. object.Equals compares the boxed values, so assigning
        /// the current count does not mark the wrapper dirty.
        /// </summary>
        public int Count
        {
            get
            {
                return base.Entity != null ? this.Entity.Count : 0;
            }
            set
            {
                if (base.Entity != null)
                {
                    OnCountChanging(ref value);
                    if (!object.Equals(base.Entity.Count, value))
                    {
                        base.Entity.Count = value;
                        base.AddConditionalIsDirty();
                        OnCountChanged();
                    }
                    this.RaisePropertyChanged(()=> Count);
                }
            }
        }
        public DefectWorkOrderStatisticViewModel(Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.DefectManager.DefectWorkOrderStatistic(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Hooks for the setters above. Changing runs before the comparison and may replace the
        /// value by ref; Changed runs only after the entity has been updated.
        /// </summary>
        partial void OnIdChanging(ref string value);
        partial void OnIdChanged();
        partial void OnStatisticChanging(ref string value);
        partial void OnStatisticChanged();
        partial void OnCountChanging(ref int value);
        partial void OnCountChanged();

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true, so it builds a new entity just like the
        /// two-argument form.
        /// </summary>
        public DefectWorkOrderStatisticViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, so OnCreated is skipped. It passes false where the new-entity
        /// constructor passes true.
        /// </summary>
        public DefectWorkOrderStatisticViewModel(EvraTo.Framework.Common.Model.Marine.DefectManager.DefectWorkOrderStatistic entity, Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            OnInitialised();
        }
    }
}
