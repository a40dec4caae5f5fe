/*
 * Wraps a VoyageRob entity for binding and exposes five nullable decimal fields, Fo, Lsfo, Do, Go
 * and Lng, each as a pass-through property over the wrapped Entity. Every getter returns null when
 * no entity is attached. Every setter follows the same order: compare, write, mark dirty, notify.
 * A new field should keep that order so the dirty flag reflects only real changes.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;

    using EvraTo.Contracts.Custom.VoyageReporting;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;
    
    /// <summary>
    /// View Model Class for VoyageRob entity 
    /// </summary> 
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Contracts.Custom.VoyageReporting.VoyageRob}" />
    public  class VoyageRobViewModel : BaseEntityWrapper<VoyageRob>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Fo
        /// </summary>
        public Decimal? Fo
        {
            // With no Entity the getter yields null rather than throwing, so bindings can read
            // before an entity is assigned.
            get { return Entity == null ? default(Decimal?) : Entity.Fo;}
            set
            {
                // Without an Entity the value is dropped and no notification is raised, so the
                // view keeps showing null.
                if (Entity != null)
                {
                    // Decimal equality ignores scale, so 1.0 replacing 1.00 counts as unchanged
                    // and does not mark the wrapper dirty.
                    if (!Object.Equals(Entity.Fo, value))
                    {
                        Entity.Fo = value;
                        // Called only after the entity holds the new value, keeping the dirty mark
                        // in step with the stored data.
                        AddConditionalIsDirty();
                    }             
                    // Raised even when the value was unchanged, so a repeated edit still refreshes
                    // bound controls.
                    RaisePropertyChanged(() => Fo);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the Lsfo
        /// </summary>
        public Decimal? Lsfo
        {
            get { return Entity == null ? default(Decimal?) : Entity.Lsfo;}
            set
            {
                if (Entity != null)
                {
                    // The same equality and dirty rule as Fo applies to each remaining property.
                    if (!Object.Equals(Entity.Lsfo, value))
                    {
                        Entity.Lsfo = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => Lsfo);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the Do
        /// </summary>
        public Decimal? Do
        {
            get { return Entity == null ? default(Decimal?) : Entity.Do;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Do, value))
                    {
                        Entity.Do = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => Do);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the Go
        /// </summary>
        public Decimal? Go
        {
            get { return Entity == null ? default(Decimal?) : Entity.Go;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Go, value))
                    {
                        Entity.Go = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => Go);
                }            
            }
        }

        /// <summary>
        /// Gets or sets the Lng
        /// </summary>
        public Decimal? Lng
        {
            get { return Entity == null ? default(Decimal?) : Entity.Lng;}
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Lng, value))
                    {
                        Entity.Lng = value;
                        AddConditionalIsDirty();
                    }             
                    RaisePropertyChanged(() => Lng);
                }            
            }
        }
        #endregion

    }
}
