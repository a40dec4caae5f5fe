namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.DataServices.Shared.Contracts.Vessel;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Entity wrapper class for TrialGraphDetail.
    /// </summary>		
    public partial class TrialGraphDetailViewModel : BaseEntityWrapper<TrialGraphDetail>
    {

        #region Private members      
        #endregion
        #region Model properties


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
