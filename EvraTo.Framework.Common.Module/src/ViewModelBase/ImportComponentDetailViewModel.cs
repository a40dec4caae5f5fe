/*
 * Wraps one imported component row so it can be edited, checked and sent on. Each entity-backed
 * property reads and writes the wrapped entity, flags it dirty on a real change and raises a
 * change notice. The maker, designer and model lookups copy a chosen item into a name and id pair,
 * and setting either half of a pair sends the pair back to its lookup. The hierarchy explorer
 * command opens a system-area picker, whose answer comes back through the MVVM Light messenger and
 * fills PgrId and SystemAreaName. The rules registered at start read flags and messages set from
 * outside, and Cleanup undoes the registration and releases the lookups and lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Amendment;
using EvraTo.Framework.Resource.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ImportComponentDetailViewModel : BaseEntityWrapper<ImportComponentDetail>
    {
        /// <summary>
        /// Skips OnInitialised, so no messenger handler is registered, no lookups are built and no
        /// validation rules exist; the On...Changed helpers test the lookups for null so setters
        /// still work here.
        /// </summary>
        public ImportComponentDetailViewModel()
        {
        }

        /// <summary>
        /// Wraps an imported component row of the named vessel.
        /// </summary>
        public ImportComponentDetailViewModel(ImportComponentDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, string vesselName)
            : base(entity, context)
        {
            // Kept only to pass to the hierarchy explorer as the vessel's display name.
            _vesselName = vesselName;
            // Runs after the base constructor has taken the entity and context, because the
            // messenger token uses ID and BindLookups passes NavigationContext to each lookup.
            OnInitialised();
        }

        public Action OnIsSelected;
        private string _vesselName;
        /// <summary>
        /// Backing field of CanUpdateClassAttributes; OnClassCodeChanged reads it right after
        /// setting the property.
        /// </summary>
        private bool _canUpdateClassAttributes;
        private ModelLookupControlViewModel _modelLookup;
        private MakerLookupControlViewModel _makerLookup;
        private DesignerLookupControlViewModel _designerLookup;
        private List<MaintenanceAttributeLookupViewModel> _alternativeTypeList;
        private List<Lookup> _departmentList;
        private List<Lookup> _componentWarrantyYesNo;
        /// <summary>
        /// The existence and deleted flags below are set from outside through their public
        /// properties and are only read by the rules in CreateValidations.
        /// </summary>
        private bool _pgrIdDoesNotExist;
        private bool _edtIdDoesNotExist;
        private bool _edtIdDeleted;
        private bool _makerIdDoesNotExist;
        private bool _makerIdDeleted;
        private bool _modelIdDoesNotExist;
        private bool _modelIdDeleted;
        /// <summary>
        /// The message fields below are filled from outside; a rule returns its message unchanged
        /// whenever the rule's condition holds.
        /// </summary>
        private string _componentNameMaxLengthErrorMsg;
        private string _componentAlreadyExistsErrorMsg;
        private string _positionMaxLengthErrorMsg;
        private string _serialNumberMaxLengthErrorMsg;
        private string _alternateNameMaxLengthErrorMsg;
        private string _alternativeNumberMaxLengthErrorMsg;
        private string _classCodeMaxLengthErrorMsg;
        private string _classSocietyMaxLengthErrorMsg;
        private string _equipmentClassNameMaxLengthErrorMsg;
        private bool _isInvalid;
        private bool _isSelected;
        private RelayCommand _hierarchyExplorerCommand;

        #region commands
        /// <summary>
        /// Created on first access; Cleanup sets the field to null, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand HierarchyExplorerCommand => _hierarchyExplorerCommand ?? (_hierarchyExplorerCommand = new RelayCommand(HierarchyExplorer, CanOpenHierarchyExplorer));
        #endregion

        #region Lookups
        /// <summary>
        /// Each lookup gets a handler that copies the chosen item's Description and Identifier into
        /// this row's name and id properties, and so into the entity.
        /// </summary>
        private void BindLookups()
        {
            MakerLookup = new MakerLookupControlViewModel(NavigationContext, OnSelectedMakerChange);
            DesignerLookup = new DesignerLookupControlViewModel(NavigationContext, null, OnSelectedDesignerChange);
            ModelLookup = new ModelLookupControlViewModel(NavigationContext, null, OnSelectedModelChange);
        }

        /// <summary>
        /// A null item, or an item with no entity, clears both Maker and MakerId. Maker is set
        /// before MakerId, so OnMakerChanged sees the new name beside the id already held, and it
        /// sends an item to the lookup only if that id is not blank. Clearing never sends anything
        /// back, because the guards in OnMakerChanged and OnMakerIdChanged need both values to be
        /// non-blank.
        /// </summary>
        private void OnSelectedMakerChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                Maker = selectedItem.Entity.Description;
                MakerId = selectedItem.Entity.Identifier;
                return;
            }

            Maker = null;
            MakerId = null;
        }

        /// <summary>
        /// Same pattern as the maker handler: the name is written first, then the id, and a null
        /// selection blanks both.
        /// </summary>
        private void OnSelectedDesignerChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                Designer = selectedItem.Entity.Description;
                DesignerId = selectedItem.Entity.Identifier;
                return;
            }

            Designer = null;
            DesignerId = null;
        }

        /// <summary>
        /// Same pattern as the maker handler, for the model pair.
        /// </summary>
        private void OnSelectedModelChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                Model = selectedItem.Entity.Description;
                ModelId = selectedItem.Entity.Identifier;
                return;
            }

            Model = null;
            ModelId = null;
        }

        #endregion Lookups

        #region Command Methods
        /// <summary>
        /// The hierarchy of a vessel can be explored once the vessel is known.
        /// </summary>
        private bool CanOpenHierarchyExplorer()
        {
            // The command is disabled while VesselId is null, empty or whitespace, since the
            // explorer is built from the vessel id.
            return !string.IsNullOrWhiteSpace(VesselId);
        }

        private void HierarchyExplorer()
        {
            // This row's ID is passed to the picker, and the same ID starts the messenger token
            // registered in OnInitialised, so a reply sent with that token reaches this row's
            // RecieveObject.
            var parameters = new HierarchyExplorerParameter(VesselId, _vesselName, ID, HierarchySelection.Single)
            {
                IsVcalloutVisible = false,
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.CIQS),
                Title = "Select System Area",
                SelectedComponentId = ParentPtrId,
                ShowSelectedComponent = !string.IsNullOrWhiteSpace(ParentPtrId),
                ShowMasterTree = string.IsNullOrWhiteSpace(ParentPtrId),
                HierarchyTemplateId = null,
            };
            VMService.ModuleNavigationService.Common.NavigateHierarchySystemArea(NavigationContext, parameters);
        }
        #endregion Command Methods

        #region Messenger helper Methods

        /// <summary>
        /// Registered for object, so every message sent on this row's token arrives here; anything
        /// but a category tree response is ignored.
        /// </summary>
        private void RecieveObject(object recievedObject)
        {
            if (recievedObject is ComponentCategoryTreeResponseViewModel response)
            {
                // Both setters mark the entity dirty only if the value differs, and re-raising
                // them lets the PgrId rule run again against the new id.
                PgrId = response.CategoryId;
                SystemAreaName = response.Name;
            }
        }
        #endregion

        #region User Defined Methods

        /// <summary>
        /// Each rule returns the first message that applies, or an empty string when the property
        /// is valid. The flags and messages are only read here, so their owners must set them
        /// before validation is evaluated.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => PgrId, () =>
            {
                // Blank is checked before the existence flag, so a blank id always gets the blank
                // message even if PgrIdDoesNotExist is still set.
                if (string.IsNullOrWhiteSpace(PgrId)) return "System area id cannot be blank.";
                if (PgrIdDoesNotExist) return "System area id does not exist in database.";
                return string.Empty;
            });

            AddPropertyValidation(() => ComponentName, () =>
            {
                // Order sets priority: blank name, then the max-length message, then the
                // already-exists message. For example, a name of "   " with both messages set
                // gives the blank message.
                if (string.IsNullOrWhiteSpace(ComponentName)) return "Component name cannot be blank.";
                if (!string.IsNullOrWhiteSpace(ComponentNameMaxLengthErrorMsg)) return ComponentNameMaxLengthErrorMsg;
                if (!string.IsNullOrWhiteSpace(ComponentAlreadyExistsErrorMsg)) return ComponentAlreadyExistsErrorMsg;
                return string.Empty;
            });

            AddPropertyValidation(() => Position, () =>
                                                      {
                                                          if (string.IsNullOrWhiteSpace(Position) && !string.IsNullOrWhiteSpace(PositionMaxLengthErrorMsg))
                                                          {
                                                              return PositionMaxLengthErrorMsg;
                                                          }
                                                          return string.Empty;
                                                      });
            AddPropertyValidation(() => DesignerId, () =>
            {
                // Designer is optional, so a blank DesignerId passes whatever the flags say; the
                // does-not-exist message wins over the deleted one.
                if (!string.IsNullOrWhiteSpace(DesignerId))
                {
                    if (EdtIdDoesNotExist) return "Designer id does not exist in database.";
                    if (EdtIdDeleted) return "Designer id is marked deleted in database.";
                }
                return string.Empty;
            });
            AddPropertyValidation(() => MakerId, () =>
                                                {
                                                    // Unlike designer and model, maker is required, so a
                                                    // blank MakerId fails before any flag is checked.
                                                    if (string.IsNullOrWhiteSpace(MakerId)) return "Maker cannot be blank.";
                                                    if (!string.IsNullOrWhiteSpace(MakerId))
                                                    {
                                                        if (MakerIdDoesNotExist) return "Maker id does not exist in database.";
                                                        if (MakerIdDeleted) return "Maker id is marked deleted in database.";
                                                    }
                                                    return string.Empty;
                                                });
            AddPropertyValidation(() => ModelId, () =>
            {
                // Model is optional like designer; its flags only matter once a ModelId is
                // present.
                if (!string.IsNullOrWhiteSpace(ModelId))
                {
                    if (ModelIdDoesNotExist) return "Model id does not exist in database.";
                    if (ModelIdDeleted) return "Model id is marked deleted in database.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SerialNumber, () =>
                                                          {
                                                              if (string.IsNullOrWhiteSpace(SerialNumber) && !string.IsNullOrWhiteSpace(SerialNumberMaxLengthErrorMsg))
                                                              {
                                                                  return SerialNumberMaxLengthErrorMsg;
                                                              }
                                                              return string.Empty;
                                                          });
            AddPropertyValidation(() => AlternateName, () =>
                                                           {
                                                               if (string.IsNullOrWhiteSpace(AlternateName) && !string.IsNullOrWhiteSpace(AlternateNameMaxLengthErrorMsg))
                                                               {
                                                                   return AlternateNameMaxLengthErrorMsg;
                                                               }
                                                               return string.Empty;
                                                           });
            AddPropertyValidation(() => AlternateNumber, () =>
                                                             {
                                                                 if (string.IsNullOrWhiteSpace(AlternateNumber) && !string.IsNullOrWhiteSpace(AlternativeNumberMaxLengthErrorMsg))
                                                                 {
                                                                     return AlternativeNumberMaxLengthErrorMsg;
                                                                 }
                                                                 return string.Empty;
                                                             });

            AddPropertyValidation(() => ClassCode, () =>
            {
                if (string.IsNullOrWhiteSpace(ClassCode) && !string.IsNullOrWhiteSpace(_classCodeMaxLengthErrorMsg))
                {
                    return _classCodeMaxLengthErrorMsg;
                }
                return string.Empty;
            });
            AddPropertyValidation(() => ClassSociety, () =>
            {
                if (string.IsNullOrWhiteSpace(ClassSociety) && !string.IsNullOrWhiteSpace(ClassSocietyMaxLengthErrorMsg))
                {
                    return ClassSocietyMaxLengthErrorMsg;
                }
                return string.Empty;
            });
            AddPropertyValidation(() => EquipmentClassName, () =>
                                                                {
                                                                    if (string.IsNullOrWhiteSpace(EquipmentClassName) && !string.IsNullOrWhiteSpace(EquipmentClassNameMaxLengthErrorMsg))
                                                                    {
                                                                        return EquipmentClassNameMaxLengthErrorMsg;
                                                                    }
                                                                    return string.Empty;
                                                                });
            AddPropertyValidation(() => WarrantyDate, () =>
                                                          {
                                                              // The date is needed only when Warranty is true, and
                                                              // choosing a warranty answer always clears the date,
                                                              // so choosing "Yes" leaves this rule failing until a
                                                              // date is entered.
                                                              if (Warranty && !WarrantyDate.HasValue)
                                                              {
                                                                  return "Warranty date cannot be blank.";
                                                              }
                                                              return string.Empty;
                                                          });
        }

        /// <summary>
        /// Backing field for WarrantyYesNo; it is not stored on the entity, and only Warranty and
        /// WarrantyDate are.
        /// </summary>
        private string _warrantyYesNo;

        /// <summary>
        /// The Yes or No answer chosen for the warranty; a change sets Warranty from it.
        /// </summary>
        public string WarrantyYesNo
        {
            get { return _warrantyYesNo; }
            set
            {
                // MVVM Light's Set returns true only when the value really changed, so picking the
                // same answer again keeps the warranty date.
                if (Set(() => WarrantyYesNo, ref _warrantyYesNo, value))
                {
                    OnWarrantyYesNoChanged();
                }
            }
        }

        private void OnWarrantyYesNoChanged()
        {
            // The comparison is exact and case-sensitive: "Yes" gives true, while "yes", null or
            // any other text gives false.
            Warranty = _warrantyYesNo == "Yes";
            // Runs on every change of answer, including "No" to "Yes", so a date from an earlier
            // answer never carries over.
            WarrantyDate = null;
        }
        #endregion user defined methods

        public override void Cleanup()
        {
            // The token must be built exactly as in OnInitialised; a different string would leave
            // the handler registered and the messenger keeping this instance as a recipient.
            Messenger.Default.Unregister<object>(this, $"{ID}{EnumsHelper.GetDescription(HierarchySelection.Single)}", RecieveObject);
            if (_makerLookup != null)
            {
                _makerLookup.Cleanup();
                _makerLookup = null;
            }

            if (_designerLookup != null)
            {
                _designerLookup.Cleanup();
                _designerLookup = null;
            }

            if (_modelLookup != null)
            {
                _modelLookup.Cleanup();
                _modelLookup = null;
            }
            // Clear empties the list object itself, so any other holder of the same list, given
            // through AlternativeTypeList or DepartmentList, sees it empty too.
            if (_alternativeTypeList != null)
            {
                _alternativeTypeList.Clear();
                _alternativeTypeList = null;
            }
            if (_departmentList != null)
            {
                _departmentList.Clear();
                _departmentList = null;
            }

            if (_componentWarrantyYesNo != null)
            {
                _componentWarrantyYesNo.Clear();
                _componentWarrantyYesNo = null;
            }
            // Set to null so the lazy property will not return a command bound to a cleaned-up
            // instance.
            _hierarchyExplorerCommand = null;
            // Base cleanup runs last, after this class has released what it created.
            base.Cleanup();
        }
        #region Properties
        /// <summary>
        /// Every entity-backed property follows this pattern: with no entity the getter gives null,
        /// false or 0 and the setter does nothing. Equals compares by value, so null and "" differ
        /// and count as a change. The change notice is raised even when the value is the same.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Set by RecieveObject from the hierarchy picker, and checked by the first validation
        /// rule.
        /// </summary>
        public string PgrId
        {
            get => Entity?.PgrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        public string SystemAreaName
        {
            get => Entity?.SystemAreaName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string Position
        {
            get => Entity?.Position;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }

        /// <summary>
        /// Only a real change runs OnDepartmentIdChanged, which fills Department from
        /// DepartmentList.
        /// </summary>
        public string DepartmentId
        {
            get => Entity?.DepartmentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                        OnDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string Department
        {
            get => Entity?.Department;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }

        /// <summary>
        /// A real change sends the designer pair to DesignerLookup once both halves are non-blank.
        /// </summary>
        public string DesignerId
        {
            get => Entity?.DesignerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        AddConditionalIsDirty();
                        OnDesignerIdChanged();
                    }
                    RaisePropertyChanged(() => DesignerId);
                }
            }
        }

        /// <summary>
        /// Changing the name runs the same sync as changing the id, so the pair reaches the lookup
        /// whichever half is set second.
        /// </summary>
        public string Designer
        {
            get => Entity?.Designer;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                        OnDesignerChanged();
                    }
                    RaisePropertyChanged(() => Designer);
                }
            }
        }

        /// <summary>
        /// A real change syncs MakerLookup, and the MakerId rule requires this value.
        /// </summary>
        public string MakerId
        {
            get => Entity?.MakerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                        OnMakerIdChanged();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        public string Maker
        {
            get => Entity?.Maker;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                        OnMakerChanged();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        /// <summary>
        /// A real change sends the model pair to ModelLookup once both halves are non-blank.
        /// </summary>
        public string ModelId
        {
            get => Entity?.ModelId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModelId, value))
                    {
                        Entity.ModelId = value;
                        AddConditionalIsDirty();
                        OnModelIdChanged();
                    }
                    RaisePropertyChanged(() => ModelId);
                }
            }
        }

        public string Model
        {
            get => Entity?.Model;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                        OnModelChanged();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }

        public bool IsActive
        {
            get => Entity?.IsActive ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public string SerialNumber
        {
            get => Entity?.SerialNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        public string AlternateName
        {
            get => Entity?.AlternateName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateName, value))
                    {
                        Entity.AlternateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternateName);
                }
            }
        }

        /// <summary>
        /// A real change runs OnAlternateTypeIdChanged, which may set or clear AlternateType and
        /// AlternateNumber.
        /// </summary>
        public string AlternateTypeId
        {
            get => Entity?.AlternateTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateTypeId, value))
                    {
                        Entity.AlternateTypeId = value;
                        AddConditionalIsDirty();
                        OnAlternateTypeIdChanged();
                    }
                    RaisePropertyChanged(() => AlternateTypeId);
                }
            }
        }

        public string AlternateType
        {
            get => Entity?.AlternateType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateType, value))
                    {
                        Entity.AlternateType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternateType);
                }
            }
        }

        public string AlternateNumber
        {
            get => Entity?.AlternateNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateNumber, value))
                    {
                        Entity.AlternateNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlternateNumber);
                }
            }
        }

        public string Remarks
        {
            get => Entity?.Remarks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// A real change runs OnClassCodeChanged, which can clear ClassSociety and
        /// EquipmentClassName.
        /// </summary>
        public string ClassCode
        {
            get => Entity?.ClassCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        AddConditionalIsDirty();
                        OnClassCodeChanged();
                    }
                    RaisePropertyChanged(() => ClassCode);
                }
            }
        }

        public string ClassSociety
        {
            get => Entity?.ClassSociety;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClassSociety, value))
                    {
                        Entity.ClassSociety = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassSociety);
                }
            }
        }

        public string EquipmentClassName
        {
            get => Entity?.EquipmentClassName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentClassName, value))
                    {
                        Entity.EquipmentClassName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentClassName);
                }
            }
        }

        /// <summary>
        /// Normally set through WarrantyYesNo, and read by the WarrantyDate rule.
        /// </summary>
        public bool Warranty
        {
            get => Entity?.Warranty ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Warranty, value))
                    {
                        Entity.Warranty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Warranty);
                }
            }
        }

        public DateTime? WarrantyDate
        {
            get => Entity?.WarrantyDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarrantyDate, value))
                    {
                        Entity.WarrantyDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarrantyDate);
                }
            }
        }

        public int IdentityNumber
        {
            // Reads as 0 when no entity is wrapped.
            get => Entity?.IdentityNumber ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IdentityNumber, value))
                    {
                        Entity.IdentityNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IdentityNumber);
                }
            }
        }

        /// <summary>
        /// Used by the hierarchy explorer to choose which tree view opens.
        /// </summary>
        public string ParentPtrId
        {
            get => Entity?.ParentPtrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentPtrId, value))
                    {
                        Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentPtrId);
                }
            }
        }

        #endregion properties

        #region event subscriptions

        private void OnInitialised()
        {
            // The token joins this row's ID with the description of HierarchySelection.Single, so
            // rows with different IDs get separate message channels. BindLookups runs before
            // CreateValidations.
            Messenger.Default.Register<object>(this, $"{ID}{EnumsHelper.GetDescription(HierarchySelection.Single)}", RecieveObject);
            BindLookups();
            CreateValidations();
        }

        private void OnDepartmentIdChanged()
        {
            // Department is filled only when the id is non-blank and found in a non-empty
            // DepartmentList; a blank or unknown id leaves the old Department text unchanged.
            if (!string.IsNullOrWhiteSpace(DepartmentId) && DepartmentList != null && DepartmentList.Any())
            {
                var listData = DepartmentList.FirstOrDefault(x => x.Identifier == DepartmentId);
                if (listData != null)
                {
                    Department = listData.Description;
                }
            }
        }

        private void OnDesignerIdChanged()
        {
            // Both halves must be non-blank. For example, while a row loads Designer "X" and then
            // DesignerId "7", the first setter does nothing and the second sends the item {X, 7}
            // to the lookup.
            if (!string.IsNullOrWhiteSpace(Designer) && !string.IsNullOrWhiteSpace(DesignerId) && DesignerLookup != null)
            {
                DesignerLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup()
                {
                    Description = Designer,
                    Identifier = DesignerId
                });
            }
        }

        private void OnDesignerChanged()
        {
            // Same guard and item as OnDesignerIdChanged, so the lookup is updated by whichever
            // half of the pair arrives last.
            if (!string.IsNullOrWhiteSpace(Designer) && !string.IsNullOrWhiteSpace(DesignerId) && DesignerLookup != null)
            {
                DesignerLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup()
                {
                    Description = Designer,
                    Identifier = DesignerId
                });
            }
        }

        private void OnMakerIdChanged()
        {
            // Builds a new lookup item from the current Maker and MakerId; skipped while either is
            // blank or the lookup is not built yet.
            if (!string.IsNullOrWhiteSpace(Maker) && !string.IsNullOrWhiteSpace(MakerId) && MakerLookup != null)
            {
                MakerLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup()
                {
                    Description = Maker,
                    Identifier = MakerId
                });
            }
        }

        private void OnMakerChanged()
        {
            // Same guard as OnMakerIdChanged; this is the step that runs when the maker lookup's
            // handler writes the name first.
            if (!string.IsNullOrWhiteSpace(Maker) && !string.IsNullOrWhiteSpace(MakerId) && MakerLookup != null)
            {
                MakerLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup()
                {
                    Description = Maker,
                    Identifier = MakerId
                });
            }
        }

        private void OnModelIdChanged()
        {
            // Builds a new item from the current Model and ModelId, only when both are non-blank
            // and the lookup exists.
            if (!string.IsNullOrWhiteSpace(Model) && !string.IsNullOrWhiteSpace(ModelId) && ModelLookup != null)
            {
                ModelLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup()
                {
                    Description = Model,
                    Identifier = ModelId
                });
            }
        }

        private void OnModelChanged()
        {
            // Same guard and item as OnModelIdChanged, so either half of the model pair can
            // trigger the sync.
            if (!string.IsNullOrWhiteSpace(Model) && !string.IsNullOrWhiteSpace(ModelId) && ModelLookup != null)
            {
                ModelLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup()
                {
                    Description = Model,
                    Identifier = ModelId
                });
            }
        }

        private void OnAlternateTypeIdChanged()
        {
            // A non-blank id looks up its name by AttributeId; an id missing from the list, or a
            // null or empty list, leaves AlternateType unchanged.
            if (!string.IsNullOrWhiteSpace(AlternateTypeId))
            {
                if (AlternativeTypeList != null && AlternativeTypeList.Any())
                {
                    var listData = AlternativeTypeList.FirstOrDefault(x => x.AttributeId == AlternateTypeId);
                    if (listData != null)
                    {
                        AlternateType = listData.AttributeName;
                    }
                }
            }
            else
            {
                // Clearing the type also clears the number, and each setter marks the entity dirty
                // if its value was not already null.
                AlternateType = null;
                AlternateNumber = null;
            }
        }

        private void OnClassCodeChanged()
        {
            // Recomputed only when ClassCode really changes, so it stays false from construction
            // until that first change.
            CanUpdateClassAttributes = !string.IsNullOrWhiteSpace(ClassCode);
            if (!_canUpdateClassAttributes)
            {
                // With no class code, society and equipment class name are cleared so that no
                // class details stay without a code.
                ClassSociety = null;
                EquipmentClassName = null;
            }
        }
        #endregion event subscriptions

        /// <summary>
        /// The setter raises its notice on every assignment, even when the value is the same.
        /// </summary>
        public bool CanUpdateClassAttributes
        {
            get { return _canUpdateClassAttributes; }
            set
            {
                _canUpdateClassAttributes = value;
                RaisePropertyChanged(() => CanUpdateClassAttributes);
            }
        }

        /// <summary>
        /// The three lookup properties are assigned in BindLookups and set to null by Cleanup
        /// through their backing fields.
        /// </summary>
        public ModelLookupControlViewModel ModelLookup
        {
            get { return _modelLookup; }
            set
            {
                _modelLookup = value;
                RaisePropertyChanged(() => ModelLookup);
            }
        }

        public MakerLookupControlViewModel MakerLookup
        {
            get { return _makerLookup; }
            set
            {
                _makerLookup = value;
                RaisePropertyChanged(() => MakerLookup);
            }
        }

        public DesignerLookupControlViewModel DesignerLookup
        {
            get { return _designerLookup; }
            set
            {
                _designerLookup = value;
                RaisePropertyChanged(() => DesignerLookup);
            }
        }

        /// <summary>
        /// Source for OnAlternateTypeIdChanged; it must be filled before AlternateTypeId changes,
        /// or the type name is not looked up.
        /// </summary>
        public List<MaintenanceAttributeLookupViewModel> AlternativeTypeList
        {
            get { return _alternativeTypeList; }
            set
            {
                _alternativeTypeList = value;
                RaisePropertyChanged(() => AlternativeTypeList);
            }
        }

        /// <summary>
        /// Source for OnDepartmentIdChanged; an id set before this list is filled leaves Department
        /// unchanged.
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                _departmentList = value;
                RaisePropertyChanged(() => DepartmentList);
            }
        }

        /// <summary>
        /// True makes the PgrId rule report that the system area id is not in the database.
        /// </summary>
        public bool PgrIdDoesNotExist
        {
            get { return _pgrIdDoesNotExist; }
            set
            {
                _pgrIdDoesNotExist = value;
                RaisePropertyChanged(() => PgrIdDoesNotExist);
            }
        }

        /// <summary>
        /// Read by the DesignerId rule, and only when DesignerId is non-blank.
        /// </summary>
        public bool EdtIdDoesNotExist
        {
            get { return _edtIdDoesNotExist; }
            set
            {
                _edtIdDoesNotExist = value;
                RaisePropertyChanged(() => EdtIdDoesNotExist);
            }
        }

        public bool EdtIdDeleted
        {
            get { return _edtIdDeleted; }
            set
            {
                _edtIdDeleted = value;
                RaisePropertyChanged(() => EdtIdDeleted);
            }
        }

        /// <summary>
        /// Read by the MakerId rule after its blank check.
        /// </summary>
        public bool MakerIdDoesNotExist
        {
            get { return _makerIdDoesNotExist; }
            set
            {
                _makerIdDoesNotExist = value;
                RaisePropertyChanged(() => MakerIdDoesNotExist);
            }
        }

        public bool MakerIdDeleted
        {
            get { return _makerIdDeleted; }
            set
            {
                _makerIdDeleted = value;
                RaisePropertyChanged(() => MakerIdDeleted);
            }
        }

        /// <summary>
        /// Read by the ModelId rule, and only when ModelId is non-blank.
        /// </summary>
        public bool ModelIdDoesNotExist
        {
            get { return _modelIdDoesNotExist; }
            set
            {
                _modelIdDoesNotExist = value;
                RaisePropertyChanged(() => ModelIdDoesNotExist);
            }
        }

        public bool ModelIdDeleted
        {
            get { return _modelIdDeleted; }
            set
            {
                _modelIdDeleted = value;
                RaisePropertyChanged(() => ModelIdDeleted);
            }
        }

        /// <summary>
        /// Any non-blank value here fails the ComponentName rule unless the name is blank, which
        /// reports first.
        /// </summary>
        public string ComponentNameMaxLengthErrorMsg
        {
            get { return _componentNameMaxLengthErrorMsg; }
            set
            {
                _componentNameMaxLengthErrorMsg = value;
                RaisePropertyChanged(() => ComponentNameMaxLengthErrorMsg);
            }
        }

        /// <summary>
        /// Checked only after the blank and max-length checks of the ComponentName rule.
        /// </summary>
        public string ComponentAlreadyExistsErrorMsg
        {
            get { return _componentAlreadyExistsErrorMsg; }
            set
            {
                _componentAlreadyExistsErrorMsg = value;
                RaisePropertyChanged(() => ComponentAlreadyExistsErrorMsg);
            }
        }

        public string PositionMaxLengthErrorMsg
        {
            get { return _positionMaxLengthErrorMsg; }
            set
            {
                _positionMaxLengthErrorMsg = value;
                RaisePropertyChanged(() => PositionMaxLengthErrorMsg);
            }
        }

        public string SerialNumberMaxLengthErrorMsg
        {
            get { return _serialNumberMaxLengthErrorMsg; }
            set
            {
                _serialNumberMaxLengthErrorMsg = value;
                RaisePropertyChanged(() => SerialNumberMaxLengthErrorMsg);
            }
        }

        public string AlternateNameMaxLengthErrorMsg
        {
            get { return _alternateNameMaxLengthErrorMsg; }
            set
            {
                _alternateNameMaxLengthErrorMsg = value;
                RaisePropertyChanged(() => AlternateNameMaxLengthErrorMsg);
            }
        }

        public string AlternativeNumberMaxLengthErrorMsg
        {
            get { return _alternativeNumberMaxLengthErrorMsg; }
            set
            {
                _alternativeNumberMaxLengthErrorMsg = value;
                RaisePropertyChanged(() => AlternativeNumberMaxLengthErrorMsg);
            }
        }

        public string ClassSocietyMaxLengthErrorMsg
        {
            get { return _classSocietyMaxLengthErrorMsg; }
            set
            {
                _classSocietyMaxLengthErrorMsg = value;
                RaisePropertyChanged(() => ClassSocietyMaxLengthErrorMsg);
            }
        }

        public string EquipmentClassNameMaxLengthErrorMsg
        {
            get { return _equipmentClassNameMaxLengthErrorMsg; }
            set
            {
                _equipmentClassNameMaxLengthErrorMsg = value;
                RaisePropertyChanged(() => EquipmentClassNameMaxLengthErrorMsg);
            }
        }


        public string ClassCodeMaxLengthErrorMsg
        {
            get { return _classCodeMaxLengthErrorMsg; }
            // Unlike the message properties above, this one uses Set, so it raises its notice only
            // when the value changes.
            set { Set(() => ClassCodeMaxLengthErrorMsg, ref _classCodeMaxLengthErrorMsg, value); }
        }

        /// <summary>
        /// Holds the choices for WarrantyYesNo; Cleanup clears and drops the list.
        /// </summary>
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> ComponentWarrantyYesNo
        {
            get { return _componentWarrantyYesNo; }
            set { Set(() => ComponentWarrantyYesNo, ref _componentWarrantyYesNo, value); }
        }

        private bool _isInvalidValue;

        public bool IsInvalid
        {
            get { return _isInvalidValue; }
            // Raises its notice only when the value changes.
            set { Set(() => IsInvalid, ref _isInvalidValue, value); }
        }
    }
}
