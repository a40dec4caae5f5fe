/*
 * Wraps a SearchSparePartRequest entity for binding, passing two nullable filter values straight
 * through to it and adding minimum-length rules for two text criteria. Setters do nothing while no
 * entity is wrapped; otherwise they mark the wrapper dirty only on a real change and raise change
 * notification either way.
 */
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region ViewModel
    public partial class SearchSparePartRequestViewModel : BaseEntityWrapper<SearchSparePartRequest>
    {
        #region Fields
        private bool _isDangerousGoodsSearch;
        private bool _isCertificateRequiredSearch;
        #endregion

        #region Properties
        public bool? RobBelowAllocatedQuantity
        {
            get { return Entity?.RobBelowAllocatedQuantity; }
            set
            {
                if (Entity != null)
                {
                    // Static Equals treats two nulls as equal, so assigning null over null does
                    // not mark the wrapper dirty.
                    if (!Equals(Entity.RobBelowAllocatedQuantity, value))
                    {
                        Entity.RobBelowAllocatedQuantity = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value is unchanged, so bound views still refresh after
                    // a redundant set.
                    RaisePropertyChanged(() => RobBelowAllocatedQuantity);
                }
            }
        }
        public int? NotOrderedSpares
        {
            get { return Entity?.NotOrderedSpares; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NotOrderedSpares, value))
                    {
                        Entity.NotOrderedSpares = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NotOrderedSpares);
                }
            }
        }
        #endregion

        #region Validations
        private void CreateValidations()
        {
            // Blank input passes, while " ab1 " trims to 3 characters and fails; an empty string
            // result means valid.
            AddPropertyValidation(() => MakerReferenceNumber, () => (!string.IsNullOrWhiteSpace(MakerReferenceNumber) && MakerReferenceNumber.Trim().Length < 4) ? "Maker Ref. No. should be of at least 4 characters" : string.Empty);
            AddPropertyValidation(() => PlateSheetNumber, () => (!string.IsNullOrWhiteSpace(PlateSheetNumber) && (PlateSheetNumber.Trim().Length < 4)) ? "Plate / Sheet No. should be of at least 4 characters" : string.Empty);
        }
        #endregion
    }
    #endregion
}
