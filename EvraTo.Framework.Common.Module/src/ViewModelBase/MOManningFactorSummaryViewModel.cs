/*
 * Wraps an MOManningFactorSummary for binding, exposing its rank category id, description and two
 * counts through the base entity wrapper. It adds one derived value, ManningFactorTotalValue,
 * which is the onboard count plus the onshore count. Every constructor runs OnInitialised once to
 * compute that total. The count setters do not recompute it, so the total reflects the counts at
 * construction until ManningFactorTotalValue itself is assigned.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOManningFactorSummaryViewModel : BaseEntityWrapper<MOManningFactorSummary>
    {
        #region Properties

        /// <summary>
        /// To access "MO.ManningFactorSummary.RankCategoryId" property
        /// </summary>
        public String RankCategoryId
        {
            get { return Entity != null ? Entity.RankCategoryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankCategoryId, value))
                    {
                        Entity.RankCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryId);
                }
            }
        }
        /// <summary>
        /// To access "MO.ManningFactorSummary.RankCategoryDescription" property
        /// </summary>
        public String RankCategoryDescription
        {
            get { return Entity != null ? Entity.RankCategoryDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankCategoryDescription, value))
                    {
                        Entity.RankCategoryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategoryDescription);
                }
            }
        }
        /// <summary>
        /// To access "MO.ManningFactorSummary.OnboardCount" property
        /// </summary>
        public Int32 OnboardCount
        {
            // A missing entity reads as 0, so OnInitialised still yields a total of 0 instead of
            // failing.
            get { return Entity != null ? Entity.OnboardCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnboardCount, value))
                    {
                        Entity.OnboardCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnboardCount);
                }
            }
        }
        /// <summary>
        /// To access "MO.ManningFactorSummary.OnshoreCount" property
        /// </summary>
        public Int32 OnshoreCount
        {
            get { return Entity != null ? Entity.OnshoreCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OnshoreCount, value))
                    {
                        Entity.OnshoreCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnshoreCount);
                }
            }

        }
        #endregion

        /// <summary>
        /// Builds a fresh empty MOManningFactorSummary and passes the three flags to the base
        /// unchanged. The total is computed from that new entity's starting counts.
        /// </summary>
        public MOManningFactorSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MOManningFactorSummary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Forwards to the two-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public MOManningFactorSummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public MOManningFactorSummaryViewModel(MOManningFactorSummary entity, INavigationContext context)
            : base(entity, context)
        {
            // Computes the total from the counts already on the supplied entity.
            OnInitialised();
        }

        /// <summary>
        /// Backing field for the cached total; it is not linked to Entity and is never saved back
        /// to it.
        /// </summary>
        private double _manningFactorTotalValue;

        private void OnInitialised()
        {
            // Adds the two ints and then converts the sum, so onboard 12 and onshore 3 give 15.0.
            // Later changes to either count leave this value as it was.
            ManningFactorTotalValue = Convert.ToDouble(OnboardCount + OnshoreCount);
           
        }

        public double ManningFactorTotalValue
        {
            get { return _manningFactorTotalValue; }
            // This setter neither compares values nor calls AddConditionalIsDirty, so assigning
            // the total only raises notification and never marks the wrapper.
            set
            {
                _manningFactorTotalValue = value;
                RaisePropertyChanged(() => ManningFactorTotalValue);
            }
        }
    }
}
