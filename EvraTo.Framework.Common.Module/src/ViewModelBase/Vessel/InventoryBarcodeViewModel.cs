/*
 * Wraps an InventoryBarcode entity for editing. CreatedOn reads from and writes to the entity, and
 * a write marks the wrapper dirty only when the value actually changes. A validation rule checks
 * BarcodeText for blank and duplicate values. OnSelected and ExternalChanges are callbacks raised
 * through null-checked helpers.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Vessel
{
  public partial class InventoryBarcodeViewModel : BaseEntityWrapper<InventoryBarcode>
  {
    #region Delegates
    public Action OnSelected;
    public Action ExternalChanges;

    #endregion

    #region Fields
    private DateTime? _createdOnWrapper;
    private bool _isDuplicate;
    #endregion

    #region Properties
    public DateTime CreatedOn
    {
      // With no entity the getter returns DateTime.MinValue.
      get { return Entity?.CreatedOn ?? default(DateTime);  }
      set
      {

        if (Entity != null)
        {
          // Writing an equal value skips AddConditionalIsDirty but still raises the change
          // notification. With no entity the setter does nothing.
          if (!object.Equals(Entity.CreatedOn, value))
          {
            Entity.CreatedOn = value;
            AddConditionalIsDirty();
          }
          RaisePropertyChanged(() => CreatedOn);
        }
      }
    }
    #endregion

    #region Fields

    private bool _isSelected;

    #endregion

    #region Methods
    private void CreateValidations()
    {
      AddPropertyValidation(
        () => BarcodeText,
        () => string.IsNullOrWhiteSpace(BarcodeText) ? "Barcode cannot be blank." : IsDuplicate ? "Barcode is already entered." : string.Empty);
    }

    private void RaiseExternalChanges()
    {
      if (ExternalChanges != null)
      {
        ExternalChanges();
      }
    }

    private void RaiseOnSelected()
    {
      if (OnSelected != null)
      {
        OnSelected();
      }
    }

    private void SetCreatedOnWrapper()
    {
      // Copies CreatedOn only when PibId has non-whitespace text; otherwise CreatedOnWrapper keeps
      // its previous value.
      if (!string.IsNullOrWhiteSpace(PibId))
      { 
        CreatedOnWrapper = CreatedOn;
      }      
    }
    #endregion
  }
}
