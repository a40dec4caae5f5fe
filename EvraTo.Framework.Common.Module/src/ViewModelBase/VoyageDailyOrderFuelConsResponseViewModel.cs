/*
 * Wraps one fuel consumption entry so its VocValue and fuel type can be bound and edited, with
 * changes written straight into the wrapped entity. Every constructor runs base setup and then
 * OnInitialised, which derives the PreviousData and IsVisible flags from the VocValue present at
 * that moment. Setters mark the wrapper dirty only on a real change, but raise their notification
 * whenever an entity exists. GetFuelCons lets one row take its VocValue from the matching row of
 * another list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Telerik.Windows.DragDrop;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageDailyOrderFuelConsResponseViewModel : BaseEntityWrapper<VoyageDailyOrderFuelConsResponse>
    {
        #region Grid Properties


        public decimal? VocValue
        {
            get => Entity?.VocValue;
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so null against null
                    // counts as no change, and 1.0 against 1.00 counts as equal.
                    if (!object.Equals(Entity.VocValue, value))
                    {
                        Entity.VocValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VocValue);
                }
            }
        }

        #endregion Grid Properties

        #region OnInitialised
        private bool _previousData;
        private bool _isVisible;
        private bool _isValueChanged;

      
        /// <summary>
        /// A null VocValue counts as zero here. Zero or null marks the row as previous data, and
        /// only a positive value makes it visible, so the two flags never both hold.
        /// </summary>
        private void OnInitialised()
        {
            this.PreviousData = VocValue.GetValueOrDefault() == 0;
            this.IsVisible = VocValue.GetValueOrDefault() > 0;
        }

     

        #endregion OnInitialised

        /// <summary>
        /// The value comes from the first entry with the same PLK_ID_FuelType. If there is no
        /// match, VocValue is left unchanged. Assigning through the property marks the row dirty
        /// only when the value differs.
        /// </summary>
        public void GetFuelCons(List<VoyageDailyOrderFuelConsResponseViewModel> fuelConsumptionList)
        {
            // The Any check guards the FirstOrDefault below, which would return null and fail on
            // .VocValue when no fuel type matches. When several entries share a type, the first in
            // list order wins.
            if (fuelConsumptionList.Any(x => x.PLK_ID_FuelType == this.PLK_ID_FuelType))
            {
                this.VocValue = fuelConsumptionList.FirstOrDefault(x => x.PLK_ID_FuelType == this.PLK_ID_FuelType).VocValue;
            }
        }
       

        public bool PreviousData
        {
            get { return _previousData; }
            set
            {
                // There is no equality check here, so every set raises the notification even for
                // the same value, and the wrapper is never marked dirty because this flag is not
                // stored on the entity.
                _previousData = value;
                RaisePropertyChanged(() => PreviousData);
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true; the three-argument overload takes it explicitly.
        /// </summary>
        public VoyageDailyOrderFuelConsResponseViewModel(VoyageDailyOrderFuelConsResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public VoyageDailyOrderFuelConsResponseViewModel(VoyageDailyOrderFuelConsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VoyageDailyOrderFuelConsResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Unlike the entity-taking overload, this one creates its own entity and passes true
        /// rather than false as the third base argument.
        /// </summary>
        public VoyageDailyOrderFuelConsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VoyageDailyOrderFuelConsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public string PLK_ID_FuelType
        {
            get { return Entity != null ? Entity.PLK_ID_FuelType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PLK_ID_FuelType, value))
                    {
                        Entity.PLK_ID_FuelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PLK_ID_FuelType);
                }
            }
        }
    }
}
