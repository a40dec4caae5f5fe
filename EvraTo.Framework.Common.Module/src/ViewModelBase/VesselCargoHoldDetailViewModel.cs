/*
 * Exposes a VesselCargoHoldDetail entity to bindable UI code through nullable properties that read
 * straight from the wrapped Entity. Each setter follows the same path: a Changing hook may rewrite
 * the incoming value, the entity is written only when the value differs, the wrapper is marked
 * dirty and a Changed hook runs, and then a change notification is raised. While Entity is null,
 * getters return null and setters ignore the value without notifying.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using GalaSoft.MvvmLight;
    using EvraTo.Contracts.Custom.Vessel;
    using EvraTo.Framework.Common.ViewModel;

    public partial class VesselCargoHoldDetailViewModel : BaseEntityWrapper<VesselCargoHoldDetail>
    {
        private decimal _contain100;

        /// <summary>
        /// A null from the getter means either that there is no entity or that the count is unset,
        /// and callers cannot tell these apart here.
        /// </summary>
        public int? Contain20
        {
            get
            {
                return this.Entity?.Contain20;
            }

            set
            {
                if (this.Entity != null)
                    {

                    // This hook runs before the comparison, so any rewrite it makes to value
                    // decides what is compared and stored. For example, a hook that turns -1 into
                    // null makes setting -1 over a stored null a no-op write.
                    this.OnContain20Changing(ref value);

                    // object.Equals on boxed nullables treats two nulls as equal and compares
                    // numbers by value, so setting 20 when 20 is already stored skips the dirty
                    // mark and the Changed hook.
                    if (!object.Equals(this.Entity.Contain20, value))
                        {
                            this.Entity.Contain20 = value;
                            this.AddIsDirty();
                            this.OnContain20Changed();
                        }

                    // The notification is raised even when nothing was written, as long as an
                    // entity exists.
                    this.RaisePropertyChanged(() => this.Contain20);
                    }
            }
        }

        public int? Contain40
        {
            get
            {
                return this.Entity?.Contain40;
            }

            set
            {
                if (this.Entity != null)
                    {

                    this.OnContain40Changing(ref value);

                    if (!object.Equals(this.Entity.Contain40, value))
                        {
                            this.Entity.Contain40 = value;
                            this.AddIsDirty();
                            this.OnContain40Changed();
                        }

                    this.RaisePropertyChanged(() => this.Contain40);
                    }
            }
        }

        public int? Contain45
        {
            get
            {
                return this.Entity?.Contain45;
            }

            set
            {
                if (this.Entity != null)
                    {

                    this.OnContain45Changing(ref value);

                    if (!object.Equals(this.Entity.Contain45, value))
                        {
                            this.Entity.Contain45 = value;
                            this.AddIsDirty();
                            this.OnContain45Changed();
                        }

                    this.RaisePropertyChanged(() => this.Contain45);
                    }
            }
        }

        public int? ReeferPlugs
        {
            get
            {
                return this.Entity?.ReeferPlugs;
            }

            set
            {
                if (this.Entity != null)
                    {

                    this.OnReeferPlugsChanging(ref value);

                    if (!object.Equals(this.Entity.ReeferPlugs, value))
                        {
                            this.Entity.ReeferPlugs = value;
                            this.AddIsDirty();
                            this.OnReeferPlugsChanged();
                        }

                    this.RaisePropertyChanged(() => this.ReeferPlugs);
                    }
            }
        }

        /// <summary>
        /// This setter follows the same path as the count properties; only the value type differs.
        /// </summary>
        public bool? IsDeleted
        {
            get
            {
                return this.Entity?.IsDeleted;
            }

            set
            {
                if (this.Entity != null)
                    {

                    this.OnIsDeletedChanging(ref value);

                    if (!object.Equals(this.Entity.IsDeleted, value))
                        {
                            this.Entity.IsDeleted = value;
                            this.AddIsDirty();
                            this.OnIsDeletedChanged();
                        }

                    this.RaisePropertyChanged(() => this.IsDeleted);
                    }
            }
        }
        /// <summary>
        /// If no other part of the class supplies bodies for these methods, the language drops the
        /// calls to them, and the setters store values exactly as given.
        /// </summary>
        partial void OnContain20Changing(ref int? value);
        partial void OnContain20Changed();
        partial void OnContain40Changing(ref int? value);
        partial void OnContain40Changed();
        partial void OnContain45Changing(ref int? value);
        partial void OnContain45Changed();
        partial void OnReeferPlugsChanging(ref int? value);
        partial void OnReeferPlugsChanged();
        partial void OnIsDeletedChanging(ref bool? value);
        partial void OnIsDeletedChanged();
    }
}
