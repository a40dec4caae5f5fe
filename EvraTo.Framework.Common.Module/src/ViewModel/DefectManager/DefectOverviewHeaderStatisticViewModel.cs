/*
 * Wraps a DefectOverviewHeaderStatistic entity for binding. Id, Statistic and Count read from and
 * write through to that entity, while the three KPI colours and IsSelected are kept only on the
 * view model. Each entity-backed setter runs a partial Changing hook, compares, writes and marks
 * dirty only on a real change, then raises property-changed. Constructors either build a fresh
 * entity or wrap a supplied one.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;

using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model.Marine.DefectManager;

using Microsoft.Practices.Prism.Composition;
using Telerik.Windows.Controls.ChartView;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class DefectOverviewHeaderStatisticViewModel : BaseEntityWrapper<DefectOverviewHeaderStatistic>
    {
        /// <summary>
        /// These are not stored on the entity; their setters go through Set instead of
        /// AddConditionalIsDirty.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _textColor;
        private EvraTo.Framework.Common.Model.KPI _backgroundColor;
        private EvraTo.Framework.Common.Model.KPI _backgroundHeaderColor;
        private bool _isSelected;
        public string Id
        {
            // With no entity the getter returns null instead of throwing.
            get { return this.Entity == null ? default(string) : this.Entity.Id; }
            set
            {
                // With no entity the value is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // The value is passed by ref so a hook implementation can replace it before
                    // the comparison. With no implementation, the call does nothing.
                    this.OnIdChanging(ref value);

                    // Only a real change writes the entity, marks dirty and fires the Changed
                    // hook. Setting "A" over "A" skips all three.
                    if (!object.Equals(this.Entity.Id, value))
                    {
                        this.Entity.Id = value;
                        this.AddConditionalIsDirty();

                        this.OnIdChanged();
                    }

                    // This is raised even when the value was unchanged, as long as an entity
                    // exists.
                    this.RaisePropertyChanged(() => this.Id);
                }
            }
        }

        public string Statistic
        {
            get { return this.Entity == null ? default(string) : this.Entity.Statistic; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnStatisticChanging(ref value);

                    if (!object.Equals(this.Entity.Statistic, value))
                    {
                        this.Entity.Statistic = value;
                        this.AddConditionalIsDirty();

                        this.OnStatisticChanged();
                    }

                    this.RaisePropertyChanged(() => this.Statistic);
                }
            }
        }

        public int Count
        {
            get { return this.Entity == null ? default(int) : this.Entity.Count; }
            set
            {
                if (this.Entity != null)
                {
                    this.OnCountChanging(ref value);

                    // Both ints are boxed for object.Equals. Setting 5 over 5 compares equal, so
                    // nothing is marked dirty.
                    if (!object.Equals(this.Entity.Count, value))
                    {
                        this.Entity.Count = value;
                        this.AddConditionalIsDirty();

                        this.OnCountChanged();
                    }

                    this.RaisePropertyChanged(() => this.Count);
                }
            }
        }

        public EvraTo.Framework.Common.Model.KPI TextColor
        {
            get { return _textColor; }
            // Set does the comparison and notification for these view-model-only fields.
            set { this.Set(() => this.TextColor, ref _textColor, value); }
        }

        public EvraTo.Framework.Common.Model.KPI BackgroundColor
        {
            get { return _backgroundColor; }
            set { this.Set(() => this.BackgroundColor, ref _backgroundColor, value); }
        }

        public EvraTo.Framework.Common.Model.KPI BackgroundHeaderColor
        {
            get { return _backgroundHeaderColor; }
            set { this.Set(() => this.BackgroundHeaderColor, ref _backgroundHeaderColor, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { this.Set(() => this.IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Passes true as the third base argument, where the entity-taking constructor passes
        /// false.
        /// </summary>
        public DefectOverviewHeaderStatisticViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DefectOverviewHeaderStatistic(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            // OnCreated and OnInitialised run only on this path. The constructors that take an
            // entity never call them.
            this.OnInitialised();
        }
        partial void OnIdChanging(ref string value);
        partial void OnIdChanged();
        partial void OnStatisticChanging(ref string value);
        partial void OnStatisticChanged();
        partial void OnCountChanging(ref int value);
        partial void OnCountChanged();

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public DefectOverviewHeaderStatisticViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public DefectOverviewHeaderStatisticViewModel(DefectOverviewHeaderStatistic entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity without running OnCreated or OnInitialised.
        /// </summary>
        public DefectOverviewHeaderStatisticViewModel(DefectOverviewHeaderStatistic entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
