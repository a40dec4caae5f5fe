namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.DataServices.Shared.Contracts.Vessel;

    using EvraTo.Framework.Common.Properties;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Entity wrapper class for TrialGraphDetail.
    /// </summary>		
    public class TrialGraphDetailViewModel : BaseEntityWrapper<TrialGraphDetail>
    {
        #region Private members      
        /// <summary>
        /// Display-only state held on the wrapper itself. These values never reach the entity, and
        /// editing them does not mark it dirty.
        /// </summary>
        private string _strokeColor;
        private string _templateColor;
        private string _monthlyPerformance;
        #endregion
        #region Model properties

        /// <summary>
        /// Sets and gets the LoadPercentage property. Setting this property will mark the entity as dirty.
        /// </summary>
        public decimal LoadPercentage
        {
            // Reads 0 when no entity is wrapped, which looks the same as a real zero load.
            get	{ return Entity == null ? default(decimal) : Entity.LoadPercentage; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. Writing 50.00 over a stored 50.0 counts as
                    // equal, so nothing is stored, the entity keeps 50.0 and no dirty mark is
                    // made.
                    if(!object.Equals(Entity.LoadPercentage, value))
                    {
                        Entity.LoadPercentage = value;
                        AddConditionalIsDirty();
                    }

                    // Notified on every write with an entity present, unlike the display
                    // properties below, which notify only on change.
                    RaisePropertyChanged(() => LoadPercentage);
                }
            }
        }


        /// <summary>
        /// Sets and gets the ParameterId property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string ParameterId
        {
            get	{ return Entity == null ? default(string) : Entity.ParameterId; }
            set
            {
                // Dropped without notice when no entity is wrapped.
                if (Entity != null)
                {
                    if(!object.Equals(Entity.ParameterId, value))
                    {
                        Entity.ParameterId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParameterId);
                }
            }
        }


        /// <summary>
        /// Sets and gets the ParameterName property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string ParameterName
        {
            get	{ return Entity == null ? default(string) : Entity.ParameterName; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.ParameterName, value))
                    {
                        Entity.ParameterName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParameterName);
                }
            }
        }


        /// <summary>
        /// Sets and gets the ParameterCount property. Setting this property will mark the entity as dirty.
        /// </summary>
        public int ParameterCount
        {
            // Reads 0 without an entity, so a count of 0 on a real record looks the same.
            get	{ return Entity == null ? default(int) : Entity.ParameterCount; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.ParameterCount, value))
                    {
                        Entity.ParameterCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParameterCount);
                }
            }
        }


        /// <summary>
        /// Sets and gets the ParameterAverageValue property. Setting this property will mark the entity as dirty.
        /// </summary>
        public decimal ParameterAverageValue
        {
            get	{ return Entity == null ? default(decimal) : Entity.ParameterAverageValue; }
            set
            {
                if (Entity != null)
                {
                    // Same scale rule as LoadPercentage: 12.5 and 12.50 compare equal here and no
                    // edit is recorded.
                    if(!object.Equals(Entity.ParameterAverageValue, value))
                    {
                        Entity.ParameterAverageValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParameterAverageValue);
                }
            }
        }


        /// <summary>
        /// Sets and gets the MonthlyPerformanceId property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string MonthlyPerformanceId
        {
            get	{ return Entity == null ? default(string) : Entity.MonthlyPerformanceId; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal comparison, so an empty string written over null is a change and
                    // calls the dirty mark.
                    if(!object.Equals(Entity.MonthlyPerformanceId, value))
                    {
                        Entity.MonthlyPerformanceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MonthlyPerformanceId);
                }
            }
        }


        #endregion

        #region ctors

        /// <summary>
        /// Initializes a new instance of the TrialGraphDetailViewModel class.
        /// </summary>
        public TrialGraphDetailViewModel(TrialGraphDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the TrialGraphDetailViewModel class.
        /// </summary>
        public TrialGraphDetailViewModel(TrialGraphDetail entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true)
		{
        }

        /// <summary>
        /// Initializes a new instance of the TrialGraphDetailViewModel class.
        /// </summary>
        public TrialGraphDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the TrialGraphDetailViewModel class.
        /// </summary>
        public TrialGraphDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TrialGraphDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Default constructor, used by the IoC.
        /// </summary>
        public TrialGraphDetailViewModel() { }

        #endregion

        #region Public Properties
        /// <summary>
        /// Set compares with the current value and raises the change notice only when it differs.
        /// It works whether or not an entity is wrapped.
        /// </summary>
        public string StrokeColor
        {
            get { return _strokeColor; }
            set { Set(() => StrokeColor, ref _strokeColor, value); }
        }
        public string TemplateColor
        {
            get { return _templateColor; }
            set { Set(() => TemplateColor, ref _templateColor, value); }
        }
        /// <summary>
        /// Held apart from MonthlyPerformanceId on the entity, so setting one never updates the
        /// other.
        /// </summary>
        public string MonthlyPerformance
        {
            get { return _monthlyPerformance; }
            set { Set(() => MonthlyPerformance, ref _monthlyPerformance, value); }
        }

        #endregion
    }
}
