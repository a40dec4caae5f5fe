/*
 * Wraps a DefaultHomePortResponse and exposes PortId, PortName, Type, Country and PortUnCode as
 * bindable strings. Each getter passes through to Entity with a null-conditional read; each setter
 * writes only to an existing entity, calls AddConditionalIsDirty when the stored value differs,
 * and always raises PropertyChanged in that case. The constructors wrap either a supplied response
 * or a newly created one, and the two-argument overloads default isStartMarkingDirty to true.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public class DefaultHomePortResponseViewModel : BaseEntityWrapper<DefaultHomePortResponse>
    {
        /// <summary>
        /// Setting PortId to the value it already holds, e.g. "x" over "x", skips
        /// AddConditionalIsDirty but still notifies.
        /// </summary>
        public string PortId
        {
            get { return this.Entity?.PortId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortId, value))
                    {
                        this.Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string PortName
        {
            get { return this.Entity?.PortName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>
        /// Inside this class the simple name Type resolves to this property, so code added here
        /// that means System.Type has to qualify it.
        /// </summary>
        public string Type
        {
            get { return this.Entity?.Type; }
            set
            {
                if (this.Entity != null)
                {
                    // Comparison uses string value equality, so a new string instance with the
                    // same characters is not a change.
                    if (!object.Equals(this.Entity.Type, value))
                    {
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Type);
                }
            }
        }

        public string Country
        {
            get { return this.Entity?.Country; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Country, value))
                    {
                        this.Entity.Country = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Country);
                }
            }
        }

        /// <summary>
        /// PortUnCode is stored as given; the setter does no length or case check.
        /// </summary>
        public string PortUnCode
        {
            get { return this.Entity?.PortUnCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortUnCode, value))
                    {
                        this.Entity.PortUnCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PortUnCode);
                }
            }
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public DefaultHomePortResponseViewModel(DefaultHomePortResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Wraps the caller's response and passes false as the third base argument; the
        /// context-only path passes true with a new instance.
        /// </summary>
        public DefaultHomePortResponseViewModel(DefaultHomePortResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public DefaultHomePortResponseViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Creates an empty DefaultHomePortResponse so setters have an entity to write to from the
        /// start.
        /// </summary>
        public DefaultHomePortResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DefaultHomePortResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Calls the base parameterless constructor; with a null Entity, reads give null and writes
        /// are dropped without notification.
        /// </summary>
        public DefaultHomePortResponseViewModel() { }
    }
}
