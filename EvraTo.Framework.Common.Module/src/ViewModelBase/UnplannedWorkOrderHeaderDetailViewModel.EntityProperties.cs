namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Entity wrapper class for UnplannedWorkOrderHeaderDetail.
    /// </summary>		
    public partial class UnplannedWorkOrderHeaderDetailViewModel : BaseEntityWrapper<UnplannedWorkOrderHeaderDetail>
    {

        #region Model properties

        /// <summary>
        /// Sets and gets the ComponentCode property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string ComponentCode
        {
            // Null with no entity wrapped, which cannot be told apart from an unset code.
            get	{ return Entity == null ? default(string) : Entity.ComponentCode; }
            set
            {
                // Ignored without notice while no entity is wrapped.
                if (Entity != null)
                {
                    // Ordinal, case-sensitive comparison. Case-only edits and an empty string over
                    // null both count as changes.
                    if(!object.Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                    }

                    // Raised on every write with an entity present, including writes of an equal
                    // value.
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }


        /// <summary>
        /// Sets and gets the ComponentName property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string ComponentName
        {
            get	{ return Entity == null ? default(string) : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }


        /// <summary>
        /// Sets and gets the Position property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string Position
        {
            get	{ return Entity == null ? default(string) : Entity.Position; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Position, value))
                    {
                        // No trimming or validation happens before storing, so the value reaches
                        // the entity exactly as written.
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }


        /// <summary>
        /// Sets and gets the Maker property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string Maker
        {
            get	{ return Entity == null ? default(string) : Entity.Maker; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Maker);
                }
            }
        }


        /// <summary>
        /// Sets and gets the Model property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string Model
        {
            get	{ return Entity == null ? default(string) : Entity.Model; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Model);
                }
            }
        }


        /// <summary>
        /// Sets and gets the Designer property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string Designer
        {
            get	{ return Entity == null ? default(string) : Entity.Designer; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Designer);
                }
            }
        }


        /// <summary>
        /// Sets and gets the AlternativeNumberType property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string AlternativeNumberType
        {
            get	{ return Entity == null ? default(string) : Entity.AlternativeNumberType; }
            set
            {
                if (Entity != null)
                {
                    // Type and number are separate fields, so changing AlternativeNumberType
                    // leaves AlternativeNumber unchanged.
                    if(!object.Equals(Entity.AlternativeNumberType, value))
                    {
                        Entity.AlternativeNumberType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AlternativeNumberType);
                }
            }
        }


        /// <summary>
        /// Sets and gets the AlternativeNumber property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string AlternativeNumber
        {
            get	{ return Entity == null ? default(string) : Entity.AlternativeNumber; }
            set
            {
                if (Entity != null)
                {
                    // Values are compared untrimmed, so "A1 " over "A1" is an edit and is stored
                    // as typed.
                    if(!object.Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }


        #endregion

        #region ctors

        /// <summary>
        /// Initializes a new instance of the UnplannedWorkOrderHeaderDetailViewModel class.
        /// </summary>
        public UnplannedWorkOrderHeaderDetailViewModel(UnplannedWorkOrderHeaderDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the UnplannedWorkOrderHeaderDetailViewModel class.
        /// </summary>
        public UnplannedWorkOrderHeaderDetailViewModel(UnplannedWorkOrderHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true)
		{
        }

        /// <summary>
        /// Initializes a new instance of the UnplannedWorkOrderHeaderDetailViewModel class.
        /// </summary>
        public UnplannedWorkOrderHeaderDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the UnplannedWorkOrderHeaderDetailViewModel class.
        /// </summary>
        public UnplannedWorkOrderHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UnplannedWorkOrderHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Default constructor, used by the IoC.
        /// </summary>
        public UnplannedWorkOrderHeaderDetailViewModel() { }

        #endregion

    }

}
