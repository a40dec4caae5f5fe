/*
 * Wraps a NoiDashboardTreeRes entity so a tree view can bind to it. Each property reads from the
 * entity and writes back to it, raising change notifications. IsExpanded is the exception: it is
 * kept on the wrapper rather than on the entity. FundPeriods holds child entities of the same
 * type, so any node can act as a parent. The constructors either wrap a given entity or create a
 * new one, and all of them pass it to the base wrapper.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public class NoiDashboardTreeResViewModel : BaseEntityWrapper<NoiDashboardTreeRes>
    {
        public string Desc
        {
            get { return this.Entity == null ? null : this.Entity.Desc; }
            // With no entity the setter does nothing. Otherwise it writes only on a real change
            // but raises the notification either way, so setting the same text still refreshes
            // bindings.
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Desc, value))
                    {
                        this.Entity.Desc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Desc);
                }
            }
        }

        public string FrdId
        {
            get { return this.Entity == null ? null : this.Entity.FrdId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FrdId, value))
                    {
                        this.Entity.FrdId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FrdId);
                }
            }
        }


        public List<NoiDashboardTreeRes> FundPeriods
        {
            get { return this.Entity == null ? null : this.Entity.FundPeriods; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares list references here, so a new list with equal
                    // contents still counts as a change. Unlike Desc and FrdId, no
                    // AddConditionalIsDirty call follows the write.
                    if (!object.Equals(this.Entity.FundPeriods, value))
                    {
                        this.Entity.FundPeriods = value;
                    }
                    this.RaisePropertyChanged(() => this.FundPeriods);
                }
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set => Set(() => IsExpanded, ref _isExpanded, value);
        }


        /// <summary>
        /// True for any non-null list, even an empty one. A null entity makes FundPeriods null, so
        /// the result is false.
        /// </summary>
        public bool HasChildren => FundPeriods != null;
        public NoiDashboardTreeResViewModel(NoiDashboardTreeRes entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public NoiDashboardTreeResViewModel(NoiDashboardTreeRes entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public NoiDashboardTreeResViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Matches the entity overload except that it builds a fresh entity and passes true instead
        /// of false as the third base argument.
        /// </summary>
        public NoiDashboardTreeResViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new NoiDashboardTreeRes(), context, true, isStartMarkingDirty, true)
        {

        }

        public NoiDashboardTreeResViewModel()
        {
        }
    }
}
