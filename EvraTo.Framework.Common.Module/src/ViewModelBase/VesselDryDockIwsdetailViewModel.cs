/*
 * Wraps a dry-dock detail entity so a form can edit it: each date or flag property writes through
 * to Entity, marks the wrapper dirty only on a real change and always raises a change
 * notification. The constructor builds two lookups. The port lookup copies a chosen port into Port
 * and PrtId. The yard lookup is limited to DRD companies and preselected from the entity's
 * Company. Validation rules require a type, port, yard and both dates in order. Cleanup tears down
 * both lookups and drops the caller's callback before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using VesselDryDockIwsdetailTypes = EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDryDockIwsdetailViewModel : BaseEntityWrapper<VesselDryDockIwsdetail>
    {
        /// <summary>
        /// Delegate handed in by the constructor and fired by OnVdiRemarkChanged; it is set to null
        /// in Cleanup so this view model stops holding the caller's delegate.
        /// </summary>
        private Action onDryDockDetailsUpdated;
        #region --Fields--
        private string _sequenceNo;
        private PortLookupControlViewModel _portLookupControl;
        private CompanyLookupControlViewModel _yardLookup;
        private string _vmaId;

        #endregion
        #region --Properties--

        /// <summary>
        /// All setters here follow one pattern: nothing happens while Entity is null, the dirty
        /// mark is added only when object.Equals sees a different value (null over null is not
        /// dirty), and the notification is raised even when the value is unchanged.
        /// </summary>
        public bool? VdiDeleted
        {
            get { return Entity?.VdiDeleted; }
            set
            {
                if (null != Entity)
                {
                    if (!object.Equals(Entity.VdiDeleted, value))
                    {
                        Entity.VdiDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VdiDeleted);
                }
            }
        }
        /// <summary>
        /// Checked against VdiToDate by both date validations, so changing either date affects the
        /// other's error text.
        /// </summary>
        public DateTime? VdiFromDate
        {
            get { return Entity?.VdiFromDate; }
            set
            {
                if (null != Entity)
                {
                    if (!object.Equals(Entity.VdiFromDate, value))
                    {
                        Entity.VdiFromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VdiFromDate);
                }
            }
        }
        public DateTime? VdiToDate
        {
            get { return Entity?.VdiToDate; }
            set
            {
                if (null != Entity)
                {
                    if (!object.Equals(Entity.VdiToDate, value))
                    {
                        Entity.VdiToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VdiToDate);
                }
            }
        }

        /// <summary>
        /// The null check matters because the constructor may receive a null delegate and Cleanup
        /// clears it.
        /// </summary>
        private void OnVdiRemarkChanged()
        {
            if (null != onDryDockDetailsUpdated)
            {
                onDryDockDetailsUpdated();
            }
        }
        #endregion
        #region --CONSTRUCTOR--

        /// <summary>
        /// isStartMarkingDirty goes straight to the base wrapper, and OnInitialised is only called
        /// after both lookups and the callback are in place.
        /// </summary>
        public VesselDryDockIwsdetailViewModel(VesselDryDockIwsdetail entity, INavigationContext context, string vesselId, bool isStartMarkingDirty, Action dryDockDetailsUpdated) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // A null selection or a selection with no Entity is ignored, so clearing the port
            // lookup leaves Port and PrtId as they were; the yard lookup clears its values
            // instead.
            PortLookupControl = new PortLookupControlViewModel(context, null, vesselId, (selectedItem) =>
            {
                if (null != selectedItem && null != selectedItem.Entity)
                {
                    Port = new VesselDryDockIwsdetailTypes.Port
                    {
                        CntId = selectedItem.Entity.CountryCode,
                        PrtId = selectedItem.Entity.PortIdentifier,
                        PrtName = selectedItem.Entity.PortName
                    };
                    PrtId = selectedItem.Entity.PortIdentifier;
                }
            });


            // The yard lookup opens preselected only when the entity and its Company both exist;
            // otherwise SelectedItem stays null and nothing is preselected.
            CompanySearchResponse yeardCompany = null;
            if (entity != null && entity.Company != null)
            {
                yeardCompany = new CompanySearchResponse
                {
                    CompanyId = entity.Company.CmpId,
                    CompanyName = entity.Company.CmpName
                };
            }

            // The DRD type is given both as the single CompanyType and as the only entry of
            // CompanyTypes.
            CompanyLookupParameters lookUpParameters = new CompanyLookupParameters()
            {
                CompanyType = CompanyTypeEnum.DRD,
                SelectedItem = yeardCompany,
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.DRD }
            };

            YardLookup = new CompanyLookupControlViewModel(NavigationContext, lookUpParameters, YardLookupOnSelectedItemChanged, false);
            onDryDockDetailsUpdated = dryDockDetailsUpdated;

            this.OnInitialised();
        }

        #endregion
        #region --FUNCTIONS--
        private void CreateValidations()
        {
            // Each rule returns an empty string when the value is valid and a message otherwise.
            this.AddPropertyValidation(() => VlkIdType, () => string.IsNullOrWhiteSpace(VlkIdType) ? "Type connot be blank." : string.Empty);
            this.AddPropertyValidation(() => PrtId, () => string.IsNullOrWhiteSpace(PrtId) ? "Port is mandatory." : string.Empty);
            this.AddPropertyValidation(() => CmpIdYard, () => string.IsNullOrWhiteSpace(CmpIdYard) ? "Yard is mandatory." : string.Empty);
            // A lifted comparison with a null operand is false, so From passes while To is blank;
            // with From on the 10th and To on the 5th, both date fields report an error.
            this.AddPropertyValidation(() => VdiFromDate, () => VdiFromDate == null ? "From date cannot be blank." : (VdiFromDate > VdiToDate) ? "From date cannot be greater than To Date." : string.Empty);
            this.AddPropertyValidation(() => VdiToDate, () => VdiToDate == null ? "To date cannot be blank." : (VdiFromDate > VdiToDate) ? "To date cannot be less than From date." : string.Empty);

        }

        /// <summary>
        /// A selection counts only with a non-empty CompanyId; anything else, including a cleared
        /// lookup, sets Company and CmpIdYard to null.
        /// </summary>
        private void YardLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (null != selectedItem && null != selectedItem.Entity && !string.IsNullOrEmpty(selectedItem.Entity.CompanyId))
            {
                Company = new VesselDryDockIwsdetailTypes.Company()
                {
                    CmpId = selectedItem.Entity.CompanyId,
                    CmpName = selectedItem.Entity.CompanyName
                };
                CmpIdYard = selectedItem.Entity.CompanyId;
            }
            else
            {
                // Clearing the yard nulls both Company and CmpIdYard.
                Company = null;
                CmpIdYard = null;
            }

        }

        #endregion
        #region -- CLEANUP --
        /// <summary>
        /// Works on the backing fields, not the properties, and calls base.Cleanup last, after the
        /// lookups are cleaned up and the callback is dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (null != _portLookupControl)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }
            if (null != _yardLookup)
            {
                _yardLookup.Cleanup();
                _yardLookup = null;
            }
            if (null != onDryDockDetailsUpdated)
            {
                onDryDockDetailsUpdated = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
