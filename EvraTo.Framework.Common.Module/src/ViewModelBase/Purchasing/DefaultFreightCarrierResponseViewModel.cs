/*
 * Presents a DefaultFreightCarrierResponse as seven bindable string properties: six company fields
 * and CntName. Reads go straight to Entity and give null when there is none. Writes reach the
 * entity only when it exists; a real change calls AddConditionalIsDirty, and every write to an
 * existing entity raises PropertyChanged. Two constructor pairs either wrap a given response, with
 * false as the third base argument, or create an empty one, with true there, and both default
 * isStartMarkingDirty to true when it is not given.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public class DefaultFreightCarrierResponseViewModel : BaseEntityWrapper<DefaultFreightCarrierResponse>
    {
        /// <summary>
        /// All seven properties follow one pattern: guard on Entity, compare, write and flag, then
        /// notify.
        /// </summary>
        public string CmpId
        {
            get { return this.Entity?.CmpId; }
            set
            {
                if (this.Entity != null)
                {
                    // Clearing a field is a change too: object.Equals("x", null) is false, so
                    // setting CmpId to null over "x" writes null and calls AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        this.AddConditionalIsDirty();
                    }
                    // The expression form of RaisePropertyChanged takes the name from the lambda,
                    // so renaming the property keeps the notification in step.
                    this.RaisePropertyChanged(() => this.CmpId);
                }
            }
        }

        public string CmpName
        {
            get { return this.Entity?.CmpName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpName, value))
                    {
                        this.Entity.CmpName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpName);
                }
            }
        }

        /// <summary>
        /// The value is stored as given, with no trimming or format check, so "a " and "a" count as
        /// different values.
        /// </summary>
        public string CmpAddress
        {
            get { return this.Entity?.CmpAddress; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpAddress, value))
                    {
                        this.Entity.CmpAddress = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpAddress);
                }
            }
        }

        /// <summary>
        /// Getters never call AddConditionalIsDirty or notify, so reading for display leaves the
        /// dirty state as it was.
        /// </summary>
        public string CmpTelephone
        {
            get { return this.Entity?.CmpTelephone; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpTelephone, value))
                    {
                        this.Entity.CmpTelephone = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpTelephone);
                }
            }
        }

        public string CmpEmail
        {
            get { return this.Entity?.CmpEmail; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpEmail, value))
                    {
                        this.Entity.CmpEmail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpEmail);
                }
            }
        }

        /// <summary>
        /// The order matters: the entity is updated before PropertyChanged is raised, so a handler
        /// that reads CmpFax sees the new value.
        /// </summary>
        public string CmpFax
        {
            get { return this.Entity?.CmpFax; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpFax, value))
                    {
                        this.Entity.CmpFax = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CmpFax);
                }
            }
        }

        /// <summary>
        /// CntName is written to the same entity as the company fields and follows the same dirty
        /// and notify steps.
        /// </summary>
        public string CntName
        {
            get { return this.Entity?.CntName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntName, value))
                    {
                        this.Entity.CntName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CntName);
                }
            }
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public DefaultFreightCarrierResponseViewModel(DefaultFreightCarrierResponse entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Keeps the caller's response instance; property writes change that object directly.
        /// </summary>
        public DefaultFreightCarrierResponseViewModel(DefaultFreightCarrierResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true) { }

        public DefaultFreightCarrierResponseViewModel(INavigationContext context)
            : this(context, true) { }

        /// <summary>
        /// Creates a new empty DefaultFreightCarrierResponse, so property writes work at once
        /// instead of being dropped by the null guard.
        /// </summary>
        public DefaultFreightCarrierResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DefaultFreightCarrierResponse(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Calls the base parameterless constructor; when Entity stays null, every getter returns
        /// null and every setter does nothing.
        /// </summary>
        public DefaultFreightCarrierResponseViewModel() { }
    }
}
