/*
 * Exposes the seven count fields of an EnginesAndGeneratorCount record as bindable int properties
 * on top of BaseEntityWrapper. Each getter reads through Entity and falls back to 0. Each setter
 * writes straight to the record, asks the base to mark it dirty when the value differs, and then
 * raises change notification for that property. Setters act only while a record is attached.
 * Constructors either wrap a supplied record or create a new one, and pass both paths into the
 * base constructor together with the dirty-tracking start flag.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps the engine and generator counts. With no record every count reads as 0.
    /// </summary>
    public class EnginesAndGeneratorCountViewModel : BaseEntityWrapper<EnginesAndGeneratorCount>
    {
        public int MainEngineCount
        {
            // The null-conditional yields a nullable int and ?? turns a missing record into 0, so
            // a binding cannot tell a detached view model from a stored count of 0.
            get => Entity?.MainEngineCount ?? 0;
            set
            {
                // When Entity is null the whole body is skipped, so the assignment is lost, no
                // notification fires, and a bound control keeps showing 0 from the getter.
                if (Entity != null)
                {
                    // Any int is accepted, including negatives, and no range is checked. The
                    // record is marked dirty only on a real change, but notification is raised on
                    // every assignment.
                    if (!object.Equals(Entity.MainEngineCount, value))
                    {
                        Entity.MainEngineCount = value;
                        // Example: stored 3, assign 3, Equals is true, so nothing is written and
                        // there is no dirty call; assign 4 and the record takes 4 and is marked.
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.MainEngineCount);

                }
            }
        }

        public int DieselGeneratorCount
        {
            get => Entity?.DieselGeneratorCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares them by value, so equal counts
                    // never register as a change even though the boxes are distinct objects.
                    if (!object.Equals(Entity.DieselGeneratorCount, value))
                    {
                        Entity.DieselGeneratorCount = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.DieselGeneratorCount);

                }
            }
        }

        public int FreshWaterGeneratorCount
        {
            get => Entity?.FreshWaterGeneratorCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FreshWaterGeneratorCount, value))
                    {
                        Entity.FreshWaterGeneratorCount = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.FreshWaterGeneratorCount);

                }
            }
        }

        public int ShaftGeneratorCount
        {
            get => Entity?.ShaftGeneratorCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShaftGeneratorCount, value))
                    {
                        Entity.ShaftGeneratorCount = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.ShaftGeneratorCount);

                }
            }
        }

        public int TurboGeneratorCount
        {
            get => Entity?.TurboGeneratorCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TurboGeneratorCount, value))
                    {
                        Entity.TurboGeneratorCount = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.TurboGeneratorCount);

                }
            }
        }

        public int BoilerGeneratorCount
        {
            get => Entity?.BoilerGeneratorCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BoilerGeneratorCount, value))
                    {
                        Entity.BoilerGeneratorCount = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.BoilerGeneratorCount);

                }
            }
        }

        /// <summary>
        /// Like the other six counts, this setter changes only its own field, and no total or
        /// cross-field rule ties the counts together.
        /// </summary>
        public int IncinerationGeneratorCount
        {
            get => Entity?.IncinerationGeneratorCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncinerationGeneratorCount, value))
                    {
                        Entity.IncinerationGeneratorCount = value;
                        AddConditionalIsDirty();
                    }
                	RaisePropertyChanged(() => this.IncinerationGeneratorCount);

                }
            }
        }

        /// <summary>
        /// A supplied record passes false as the third base argument and a new one passes true. The
        /// parameterless constructor leaves setup entirely to the base.
        /// </summary>
        public EnginesAndGeneratorCountViewModel(EnginesAndGeneratorCount entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// The fifth base argument is true in every constructor here, so only the third argument
        /// and the caller's start flag vary.
        /// </summary>
        public EnginesAndGeneratorCountViewModel(EnginesAndGeneratorCount entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        /// <summary>
        /// Defaults the start flag to true, matching the two-argument constructor that takes a
        /// record.
        /// </summary>
        public EnginesAndGeneratorCountViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// A fresh record is allocated for each instance, so Entity is set and the setters take
        /// effect from the start.
        /// </summary>
        public EnginesAndGeneratorCountViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EnginesAndGeneratorCount(), context, true, isStartMarkingDirty, true) { }

        public EnginesAndGeneratorCountViewModel()
        {
        }



    }
}
