/*
 * Wraps a FuelConsumptionDetailResponse entity so its four fields can be bound and edited through
 * a view model. Each property reads straight from the entity and gives null when there is no
 * entity. Each setter runs the same sequence. First a Changing hook gets the value by reference.
 * Then, only if the value differs, the entity is written, the wrapper is conditionally marked
 * dirty and a Changed hook runs. Finally property-changed is raised. A setter does nothing at all
 * while the entity is null.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using System.Reflection;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Resource;
using Sdcontracts;
using EvraTo.Framework.Common.Services;
using System.Windows.Interop;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using Unity;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
	public partial class FuelConsumptionDetailResponseViewModel : BaseEntityWrapper<FuelConsumptionDetailResponse>
    {
        #region Entity Properties

        /// <summary>
        /// Reads through the null-conditional operator, so a missing entity yields null rather than
        /// an exception.
        /// </summary>
        public string PlkIdRobType
        {
            get
            {
                return this.Entity?.PlkIdRobType;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook takes the value by ref, so it can replace the incoming value; the
                    // comparison and the stored value both use whatever it leaves.
                    this.OnPlkIdRobTypeChanging(ref value);
                    // Assigning an equal value stores nothing, leaves the dirty state alone and
                    // skips the Changed hook.
                    if (!Object.Equals(this.Entity.PlkIdRobType, value))
                    {
                        this.Entity.PlkIdRobType = value;
                        AddConditionalIsDirty();
                        this.OnPlkIdRobTypeChanged();
                    }
                    // Raised whenever an entity exists, even if nothing changed.
                    RaisePropertyChanged(() => this.PlkIdRobType);
                }
            }
        }
        public string FuelType
        {
            get
            {
                return this.Entity?.FuelType;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnFuelTypeChanging(ref value);
                    if (!Object.Equals(this.Entity.FuelType, value))
                    {
                        this.Entity.FuelType = value;
                        AddConditionalIsDirty();
                        this.OnFuelTypeChanged();
                    }
                    RaisePropertyChanged(() => this.FuelType);
                }
            }
        }
        public Decimal? PpeValue
        {
            get
            {
                // A missing entity gives null, not zero.
                return this.Entity == null ? default(System.Nullable<Decimal>) : this.Entity.PpeValue;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPpeValueChanging(ref value);
                    // Object.Equals on boxed decimals compares numeric value, so replacing 2.5
                    // with 2.50 counts as no change and is neither stored nor marked dirty.
                    if (!Object.Equals(this.Entity.PpeValue, value))
                    {
                        this.Entity.PpeValue = value;
                        AddConditionalIsDirty();
                        this.OnPpeValueChanged();
                    }
                    RaisePropertyChanged(() => this.PpeValue);
                }
            }
        }
        public Decimal? PerDayAverage
        {
            get
            {
                return this.Entity == null ? default(System.Nullable<Decimal>) : this.Entity.PerDayAverage;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnPerDayAverageChanging(ref value);
                    if (!Object.Equals(this.Entity.PerDayAverage, value))
                    {
                        this.Entity.PerDayAverage = value;
                        AddConditionalIsDirty();
                        this.OnPerDayAverageChanged();
                    }
                    RaisePropertyChanged(() => this.PerDayAverage);
                }
            }
        }

        #endregion

        /// <summary>
        /// Always starts from a new empty FuelConsumptionDetailResponse; isStartMarkingDirty is
        /// passed through and the other base flags are fixed to true.
        /// </summary>
        public FuelConsumptionDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new FuelConsumptionDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }
        /// <summary>
        /// These are partial methods: any hook with no implementing declaration is removed together
        /// with its call.
        /// </summary>
        partial void OnPlkIdRobTypeChanging(ref string value);
        partial void OnPlkIdRobTypeChanged();
        partial void OnFuelTypeChanging(ref string value);
        partial void OnFuelTypeChanged();
        partial void OnPpeValueChanging(ref Decimal? value);
        partial void OnPpeValueChanged();
        partial void OnPerDayAverageChanging(ref Decimal? value);
        partial void OnPerDayAverageChanged();
    }
}
