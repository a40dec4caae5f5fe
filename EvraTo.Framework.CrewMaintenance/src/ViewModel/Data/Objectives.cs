/*
 * Defines a plain objective record, a wrapper that exposes its fields for binding with change
 * tracking, and an editable collection of those wrappers preloaded with three sample objectives.
 * Every wrapper setter writes through to the Objectives instance, flags it dirty only when the
 * value differs, and raises a change notification whenever an entity is attached. The collection
 * builds blank wrappers through Create and adds its sample rows during construction. RefreshItems
 * loads nothing and leaves the current items as they are.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{       
    /// <summary>
    /// Plain data holder with no notifications. Edits made directly on it bypass the wrapper's
    /// dirty tracking and change events.
    /// </summary>
    public class Objectives
    {            
        public string Name { get; set; }
        /// <summary>
        /// Held as text rather than a bool; the sample rows use "Yes".
        /// </summary>
        public string IsAgreed { get; set; }
        public bool IsReviewed { get; set; }
        public string Identifier { get; set; }        
        public DateTime? ReviewDate { get; set; }        
        public DateTime? NextReviewDate { get; set; }       
        public string Note { get; set; }
    }

    public class ObjectivesViewModel : BaseEntityWrapper<Objectives>
    {
        public string Name
        {
            // Returns null when no entity is attached, and a set in that case is dropped without a
            // notification.
            get { return Entity != null ? Entity.Name : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }               

        public string IsAgreed
        {
            get { return Entity != null ? Entity.IsAgreed : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAgreed, value))
                    {
                        Entity.IsAgreed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAgreed);
                }
            }
        }
        public bool IsReviewed
        {
            get { return Entity != null ? Entity.IsReviewed : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so setting the current value
                    // again does not flag the entity dirty.
                    if (!object.Equals(Entity.IsReviewed, value))
                    {
                        Entity.IsReviewed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReviewed);
                }
            }
        }
        public string Identifier
        {
            get { return Entity != null ? Entity.Identifier : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        /// <summary>
        /// Nullable dates compare by value: null to null is no change, while null to a date, or one
        /// date to another, is.
        /// </summary>
        public DateTime? ReviewDate
        {
            get { return Entity != null ? Entity.ReviewDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewDate, value))
                    {
                        Entity.ReviewDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewDate);
                }
            }
        }

        public DateTime? NextReviewDate
        {
            get { return Entity != null ? Entity.NextReviewDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextReviewDate, value))
                    {
                        Entity.NextReviewDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NextReviewDate);
                }
            }
        }

        public string Note
        {
            get { return Entity != null ? Entity.Note : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Note, value))
                    {
                        Entity.Note = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Note);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty defaulting to true.
        /// </summary>
        public ObjectivesViewModel(Objectives entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public ObjectivesViewModel(Objectives entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        } 

        public ObjectivesViewModel(INavigationContext context)
            : this(context, true)
        {}

        /// <summary>
        /// Wraps a new empty Objectives. The base receives true as its third argument here, and
        /// false when an entity is supplied.
        /// </summary>
        public ObjectivesViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new Objectives(), context, true, isStartMarkingDirty, true)
        {
        } 


     
        /// <summary>
        /// Passes neither an entity nor a context to the base.
        /// </summary>
        public ObjectivesViewModel()
        {
        }

    }

    public class ObjectivesEditableCollection : BaseEditableCollection<ObjectivesViewModel>
    {
        public ObjectivesEditableCollection(INavigationContext context) : base(context)
        {
		
			// Every collection built with a context starts out holding the three sample rows.
			LoadDummyData(context);
		}

        /// <summary>
        /// Parameterless constructor that uses DesignContext() for the base, then calls it again
        /// for the sample rows.
        /// </summary>
        public ObjectivesEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
			
			LoadDummyData(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
		}

        public override object Create()
        {
            // Returns a blank wrapper around a new Objectives, bound to the collection's
            // NavigationContext.
            return new EvraTo.Framework.CrewMaintenance.ViewModel.Data.ObjectivesViewModel(NavigationContext);
        }
        public override System.Threading.Tasks.Task RefreshItems(System.Threading.CancellationToken token)
        {
            // Completes at once with a null result, so a refresh neither clears nor replaces the
            // existing rows.
            return System.Threading.Tasks.Task.FromResult<EvraTo.Framework.CrewMaintenance.ViewModel.Data.ObjectivesViewModel>(null);
        }
        private void LoadDummyData(INavigationContext context)
        {

            // Adds the rows in this order through AddRange. Each uses the two-argument
            // constructor, so isStartMarkingDirty is true for every sample row.
            AddRange(new List<ObjectivesViewModel>
                     { new ObjectivesViewModel(new Objectives(){ Name="Complete STCW training", IsAgreed="Yes",IsReviewed=true, Identifier = "Open"}, context),
                       new ObjectivesViewModel(new Objectives(){ Name="Complete Rapid English speaking course", IsAgreed="Yes", IsReviewed=false, Identifier = "Open"}, context),
                       new ObjectivesViewModel(new Objectives(){ Name="Implementing and maintaining the ship..", IsAgreed="Yes", IsReviewed=false, Identifier = "Open", Note = "course completed properly"}, context),
                     });

            
        }
    }
}
