/*
 * Keeps a vessel's engine log book setup entries in step with the setup form. Each FWG, boiler,
 * thermal boiler and vessel type property, once changed, writes its value as a string answer into
 * the entry of _entityCollection that has the matching EngineLogBookSetup key from EnumsHelper.
 * Counts are stored as their decimal text, flags as "Y" or "N", and the vessel type as the
 * lookup's Identifier. Some dependent entries are gated by a parent flag field: while that flag is
 * false the existing entry is only marked IsDeleted, and while it is true the entry is created if
 * missing, revived and updated. The cargo, pump, compressor, crane and gear properties instead
 * pass their changes to SetVesselTypeFields, and assigning a new FWG mapping collection triggers
 * SetFWGEquipmentDetails.
 */
using System;
using System.Collections.Generic;
 using System.Linq;
 using GalaSoft.MvvmLight.Messaging;
 using EvraTo.DataServices.Shared.Contracts.Common;
 using EvraTo.DataServices.Shared.Enumerations;
 using EvraTo.DataServices.Shared.Enumerations.Vessel;
 using EvraTo.Framework.Common.Module;
 using EvraTo.Framework.Common.Module.ViewModelBase;
 using EvraTo.Framework.Common.ViewModel;
 using EvraTo.Framework.EngineLogBook.View.Start.SetupLogBook;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
   public partial class SetupEngineLogBookDataViewModel : BaseViewModel
   {
      #region Properties

      #region FWG

      /// <summary>
      /// Plant count saved under the NoOfFWGPlant key. What happens to the entry depends on
      /// _isFWGFitted as it stands when this setter runs.
      /// </summary>
      public int FWGPlantCount
      {
         get {
            return _fwgPlantCount;
         }
         set
         {
            // Everything below runs only when Set reports a change, so assigning the same count
            // again leaves the collection untouched.
            if (Set(() => FWGPlantCount, ref _fwgPlantCount, value))
            {
               // Before initialisation, assignments only update the field. Loading stored values
               // into the properties therefore neither rewrites nor duplicates setup entries.
               if (_isInitialised)
               {
                  if (_entityCollection != null)
                  {
                     // The enum member is turned into the key that identifies this entry. The
                     // first entry with that key is the one read and updated.
                     var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.NoOfFWGPlant);
                     var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                     // With FWG not fitted the entry is soft-deleted: it stays in the collection
                     // with IsDeleted set, its answer is not changed, and a missing entry is not
                     // created.
                     if (!_isFWGFitted)
                     {
                        if (setupModel != null)
                           setupModel.IsDeleted = true;
                     }
                     else
                     {
                        //If model is not Available, create a new instance.
                        if (setupModel == null)
                           setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                              EngineLogBookSetupId = setupValue,
                              VesselId = _vesselId
                           };

                        // The IsDeleted check revives a soft-deleted entry even when its answer
                        // already matches. Example: the entry holds "3" and was soft-deleted, the
                        // count moved to 5 while unfitted, then back to 3 after fitting: the texts
                        // match, but the entry is still revived and re-added.
                        if (setupModel.SetupAnswer != _fwgPlantCount.ToString() || setupModel.IsDeleted)
                        {
                           setupModel.SetupAnswer = _fwgPlantCount.ToString();
                           setupModel.IsDeleted = false;

                           // When the entry already existed, tempModel is the same instance as
                           // setupModel, so this remove-then-add only moves it to the end of the
                           // collection. For a newly created entry nothing is removed. Only the
                           // first entry with this key is removed.
                           var tempModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                           if (tempModel != null)
                              _entityCollection.Remove(tempModel);

                           // Example: FWG fitted and the count changed from 2 to 3. The stored "2"
                           // differs from "3", so the entry gets "3", IsDeleted false, and ends up
                           // in the collection once.
                           _entityCollection.Add(setupModel);
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Fitted flag saved under FWGFitted as "Y" or "N". Changing it does not update the
      /// plant-count entry itself; that entry only reacts to this flag the next time FWGPlantCount
      /// changes.
      /// </summary>
      public bool IsFWGFitted
      {
         get { return _isFWGFitted; }
         set
         {
            if (Set(() => IsFWGFitted, ref _isFWGFitted, value))
            {
               if (_isInitialised)
               {
                  if (_entityCollection != null)
                  {
                     // This entry is not gated by any other flag. Once initialised, it is created
                     // or updated on every reported change.
                     var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.FWGFitted);
                     var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                     //If model is not Available, create a new instance.
                     if (setupModel == null)
                        setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                        {
                           EngineLogBookSetupId = setupValue,
                           VesselId = _vesselId
                        };

                     // Example: setting true over a stored "N" writes "Y". If the entry already
                     // holds the same letter, nothing is written. This comparison does not look at
                     // IsDeleted.
                     var setupAnswerValue = _isFWGFitted ? "Y" : "N";
                     if (setupModel.SetupAnswer != setupAnswerValue)
                     {
                        setupModel.SetupAnswer = _isFWGFitted ? "Y" : "N";
                        setupModel.IsDeleted = false;

                        // Same remove-then-add step as for the plant count: an existing entry
                        // moves to the end and a new one is appended.
                        var tempModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                        if (tempModel != null)
                           _entityCollection.Remove(tempModel);

                        _entityCollection.Add(setupModel);
                     }
                  }
               }
            }
         }
      }
      #endregion

      #region Boiler

      #region Boiler Flow Meter Availability

      /// <summary>
      /// Common boiler flow meter flag, stored as "Y" or "N" under BoilerCommonFlowMeter. It is
      /// gated by the _isBoilerFlowMeterAvailable field rather than by this property's own value.
      /// </summary>
      public bool IsBoilerCommonFlowMeterAvailable
      {
         get
         {
            return _isBoilerCommonFlowMeterAvailable;
         }
         set
         {
            if (Set(() => IsBoilerCommonFlowMeterAvailable, ref _isBoilerCommonFlowMeterAvailable, value))
            {
               if (_isInitialised)
               {
                  if (_entityCollection != null)
                  {
                     var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.BoilerCommonFlowMeter);
                     var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                     // While the boiler flow meter field is false, only the existing entry is
                     // soft-deleted. The new flag value is kept in the field and is written only
                     // when this setter next sees a change with the gate open.
                     if (!_isBoilerFlowMeterAvailable)
                     {
                        if (setupModel != null)
                           setupModel.IsDeleted = true;
                     }
                     else
                     {
                        //If model is not Available, create a new instance.
                        if (setupModel == null)
                           setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                              EngineLogBookSetupId = setupValue,
                              VesselId = _vesselId
                           };

                        var setupAnswerValue = _isBoilerCommonFlowMeterAvailable ? "Y" : "N";
                        // Including IsDeleted means an entry soft-deleted while the gate was
                        // closed is brought back even if its stored letter already equals the new
                        // one.
                        if (setupModel.SetupAnswer != setupAnswerValue || setupModel.IsDeleted)
                        {
                           setupModel.SetupAnswer = setupAnswerValue;
                           setupModel.IsDeleted = false;

                           var tempModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                           if (tempModel != null)
                              _entityCollection.Remove(tempModel);

                           _entityCollection.Add(setupModel);
                        }
                     }
                  }
               }
            }
         }
      }
      #endregion

      #region Boiler Flow Meter Count
      /// <summary>
      /// Boiler flow meter count under the BoilerFlowMeter key. No flag gates it, so after
      /// initialisation it is written whenever it changes.
      /// </summary>
      public int BoilerFlowMeterCount
      {
         get
         {
            return _boilerFlowMeterCount;
         }
         set
         {
            if (Set(() => BoilerFlowMeterCount, ref _boilerFlowMeterCount, value))
            {
               if (_isInitialised)
               {
                  if (_entityCollection != null)
                  {
                     // The braces below only group the create-and-update step; they add no
                     // condition.
                     var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.BoilerFlowMeter);
                     var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                     {
                        //If model is not Available, create a new instance.
                        if (setupModel == null)
                           setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                              EngineLogBookSetupId = setupValue,
                              VesselId = _vesselId
                           };

                        // Only the answer text is compared here. When it differs, IsDeleted is
                        // also cleared.
                        if (setupModel.SetupAnswer != _boilerFlowMeterCount.ToString())
                        {
                           setupModel.SetupAnswer = _boilerFlowMeterCount.ToString();
                           setupModel.IsDeleted = false;

                           var tempModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                           if (tempModel != null)
                              _entityCollection.Remove(tempModel);

                           _entityCollection.Add(setupModel);
                        }
                     }
                  }
               }
            }
         }
      }
      #endregion

      #endregion

      #region Thermal Boiler

      #region Thermal Boiler Flow Meter Availability
      /// <summary>
      /// Thermal boiler flow meter flag under ThermalBoilerFlowmeter, written without any gate. Its
      /// backing field is the gate read by the two thermal boiler properties below. Changing it
      /// does not re-run those setters, so their entries follow the new gate only when they next
      /// change.
      /// </summary>
      public bool IsThermalBoilerFlowMeterAvailable
      {
         get
         {
            return _isThermalBoilerFlowMeterAvailable;
         }
         set
         {
            if (Set(() => IsThermalBoilerFlowMeterAvailable, ref _isThermalBoilerFlowMeterAvailable, value))
            {
               if (_isInitialised)
               {
                  if (_entityCollection != null)
                  {
                     // The key is fetched per call, the same way as in every other setter in this
                     // file.
                     var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.ThermalBoilerFlowmeter);
                     var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                     {
                        //If model is not Available, create a new instance.
                        if (setupModel == null)
                           setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                              EngineLogBookSetupId = setupValue,
                              VesselId = _vesselId
                           };

                        var setupAnswerValue = _isThermalBoilerFlowMeterAvailable ? "Y" : "N";
                        // As with BoilerFlowMeterCount, only the stored letter is compared, so a
                        // same-letter entry is left as it is.
                        if (setupModel.SetupAnswer != setupAnswerValue)
                        {
                           setupModel.SetupAnswer = setupAnswerValue;
                           setupModel.IsDeleted = false;

                           var tempModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                           if (tempModel != null)
                              _entityCollection.Remove(tempModel);

                           _entityCollection.Add(setupModel);
                        }
                     }
                  }
               }
            }
         }
      }
      #endregion

      #region Thermal Boiler Common Flow Meter Availability

      /// <summary>
      /// Common thermal boiler flow meter flag, stored as "Y" or "N" under
      /// ThermalBoilerCommonFlowmeter while _isThermalBoilerFlowMeterAvailable is true.
      /// </summary>
      public bool IsThermalBoilerCommonFlowMeterAvailable
      {
         get
         {
            return _isThermalBoilerCommonFlowMeterAvailable;
         }
         set
         {
            if (Set(() => IsThermalBoilerCommonFlowMeterAvailable, ref _isThermalBoilerCommonFlowMeterAvailable, value))
            {
               if (_isInitialised)
               {
                  if (_entityCollection != null)
                  {
                     var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.ThermalBoilerCommonFlowmeter);
                     var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                     // Closed gate: the entry is soft-deleted if present and its answer is kept.
                     // No new entry is created.
                     if (!_isThermalBoilerFlowMeterAvailable)
                     {
                        if (setupModel != null)
                           setupModel.IsDeleted = true;
                     }
                     else
                     {
                        //If model is not Available, create a new instance.
                        if (setupModel == null)
                           setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                              EngineLogBookSetupId = setupValue,
                              VesselId = _vesselId
                           };

                        var setupAnswerValue = _isThermalBoilerCommonFlowMeterAvailable ? "Y" : "N";
                        if (setupModel.SetupAnswer != setupAnswerValue || setupModel.IsDeleted)
                        {
                           setupModel.SetupAnswer = setupAnswerValue;
                           setupModel.IsDeleted = false;

                           var tempModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                           if (tempModel != null)
                              _entityCollection.Remove(tempModel);

                           _entityCollection.Add(setupModel);
                        }
                     }
                  }
               }
            }
         }
      }
      #endregion

      #region Thermal Boiler Flow Meter Count

      /// <summary>
      /// Thermal boiler flow meter count under ThermalBoilerFlowmeterCount, gated by the same
      /// thermal boiler flow meter field.
      /// </summary>
      public int ThermalBoilerFlowMeterCount
      {
         get
         {
            return _thermalBoilerFlowMeterCount;
         }
         set
         {
            if (Set(() => ThermalBoilerFlowMeterCount, ref _thermalBoilerFlowMeterCount, value))
            {
               if (_isInitialised)
               {
                  if (_entityCollection != null)
                  {
                     var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.ThermalBoilerFlowmeterCount);
                     var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                     // The gate is read at the moment the count changes, not when the gate itself
                     // changes.
                     if (!_isThermalBoilerFlowMeterAvailable)
                     {
                        if (setupModel != null)
                           setupModel.IsDeleted = true;
                     }
                     else
                     {
                        //If model is not Available, create a new instance.
                        if (setupModel == null)
                           setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                              EngineLogBookSetupId = setupValue,
                              VesselId = _vesselId
                           };

                        // Example: gate open, count changed from 1 to 2, entry holds "1". The
                        // entry becomes "2", is revived and moves to the end. With the gate
                        // closed, the same change only soft-deletes the entry.
                        if (setupModel.SetupAnswer != _thermalBoilerFlowMeterCount.ToString() || setupModel.IsDeleted)
                        {
                           setupModel.SetupAnswer = _thermalBoilerFlowMeterCount.ToString();
                           setupModel.IsDeleted = false;

                           var tempModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                           if (tempModel != null)
                              _entityCollection.Remove(tempModel);

                           _entityCollection.Add(setupModel);
                        }
                     }
                  }
               }
            }
         }
      }
      #endregion

      #endregion

      #region Vessel Type 

      /// <summary>
      /// Selected vessel type, saved under the VesselType key as the Identifier text of the chosen
      /// lookup.
      /// </summary>
      public Lookup SelectedVesselType
      {
         get
         {
            return _selectedVesselType;
         }
         set
         {
            if (Set(() => SelectedVesselType, ref _selectedVesselType, value))
            {
               if (_isInitialised)
               {
                  if (_entityCollection != null)
                  {
                     var setupValue = EnumsHelper.GetKeyValue<EngineLogBookSetup>(EngineLogBookSetup.VesselType);
                     var setupModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();

                     {
                        //If model is not Available, create a new instance.
                        if (setupModel == null)
                           setupModel = new EngineLogBookVesselSetupViewModel(NavigationContext)
                           {
                              EngineLogBookSetupId = setupValue,
                              VesselId = _vesselId
                           };

                        // A null selection writes nothing. The stored answer stays as it was, and
                        // an entry created above for a missing key is not added to the collection.
                        if (_selectedVesselType != null && setupModel.SetupAnswer != _selectedVesselType.Identifier)
                        {
                           // The Identifier is stored as is, so the saved answer can be matched
                           // back against a lookup by that same identifier.
                           setupModel.SetupAnswer = _selectedVesselType.Identifier;
                           setupModel.IsDeleted = false;

                           var tempModel = _entityCollection.Where(x => x.EngineLogBookSetupId == setupValue).FirstOrDefault();
                           if (tempModel != null)
                              _entityCollection.Remove(tempModel);

                           _entityCollection.Add(setupModel);
                        }
                     }
                  }
               }
            }
         }
      }
      #endregion
      #region Cargo Pumps

      /// <summary>
      /// Cargo pump count. It writes no setup entry here and passes each reported change to
      /// SetVesselTypeFields.
      /// </summary>
      public int CargoPumpsCount
      {
         get
         {
            return _cargoPumpsCount;
         }
         set
         {
            if (Set(() => CargoPumpsCount, ref _cargoPumpsCount, value))
            {
               // Called without the _isInitialised and collection checks used above, so it also
               // runs while values are being loaded.
               SetVesselTypeFields();
            }
         }
      }
      #endregion

      #region Pump Room 
      /// <summary>
      /// Pump room count, handled the same way: it only stores the value and calls
      /// SetVesselTypeFields on change.
      /// </summary>
      public int PumpRoomCount
      {
         get
         {
            return _pumpRoomCount;
         }
         set
         {
            if (Set(() => PumpRoomCount, ref _pumpRoomCount, value))
            {
               SetVesselTypeFields();
            }
         }
      }
      #endregion

      #region Stripping Pumps 

      /// <summary>
      /// Stripping pump count. A change re-runs SetVesselTypeFields and nothing else.
      /// </summary>
      public int StrippingPumpsCount
      {
         get
         {
            return _strippingPumpsCount;
         }
         set
         {
            if (Set(() => StrippingPumpsCount, ref _strippingPumpsCount, value))
            {
               SetVesselTypeFields();
            }
         }
      }
      #endregion

      #region Compressor

      public int CompressorCount
      {
         get
         {
            return _compressorCount;
         }
         set
         {
            if (Set(() => CompressorCount, ref _compressorCount, value))
            {
               SetVesselTypeFields();
            }
         }
      }
      #endregion

      #region Is Vessel Gear
      /// <summary>
      /// Gear flag. Like the counts around it, a change goes only to SetVesselTypeFields.
      /// </summary>
      public bool IsVesselGeared
      {
         get
         {
            return _isVesselGeared;
         }
         set
         {
            if (Set(() => IsVesselGeared, ref _isVesselGeared, value))
            {
               SetVesselTypeFields();
            }
         }
      }
      #endregion

      #region Cranes Count
      /// <summary>
      /// Crane count. Assigning the same number again does not call SetVesselTypeFields.
      /// </summary>
      public int CranesCount
      {
         get
         {
            return _cranesCount;
         }
         set
         {
            if (Set(() => CranesCount, ref _cranesCount, value))
            {
               SetVesselTypeFields();
            }
         }
      }
      #endregion

      #region Indicator Properties
      /// <summary>
      /// Unlike its neighbours, this flag only stores the value and does not call
      /// SetVesselTypeFields.
      /// </summary>
      public bool IsCargoAvailable
      {
         get
         {
            return _isCargoAvailable;
         }
         set
         {
            Set(() => IsCargoAvailable, ref _isCargoAvailable, value);
         }
      }

      /// <summary>
      /// Selecting cargo re-runs SetVesselTypeFields. Every flag below does the same on change.
      /// </summary>
      public bool IsCargoSelected
      {
         get
         {
            return _isCargoSelected;
         }
         set
         {
            if (Set(() => IsCargoSelected, ref _isCargoSelected, value))
            {
               SetVesselTypeFields();
            }
         }
      }

      public bool IsPumpRoomSelected
      {
         get
         {
            return _isPumpRoomSelected;
         }
         set
         {
            if (Set(() => IsPumpRoomSelected, ref _isPumpRoomSelected, value))
            {
               SetVesselTypeFields();
            }
         }
      }

      public bool IsStrippingPumpsAvailable
      {
         get
         {
            return _isStrippingPumpsAvailable;
         }
         set
         {
            if (Set(() => IsStrippingPumpsAvailable, ref _isStrippingPumpsAvailable, value))
            {
               SetVesselTypeFields();
            }
         }
      }

      public bool IsCompressorAvailable
      {
         get
         {
            return _isCompressorAvailable;
         }
         set
         {
            if (Set(() => IsCompressorAvailable, ref _isCompressorAvailable, value))
            {
               SetVesselTypeFields();
            }
         }
      }

      public bool IsCraneAvailable
      {
         get
         {
            return _isCraneAvailable;
         }
         set
         {
            if (Set(() => IsCraneAvailable, ref _isCraneAvailable, value))
            {
               SetVesselTypeFields();
            }
         }
      }

      public bool IsGearAvailable
      {
         get
         {
            return _isGearAvailable;
         }
         set
         {
            if (Set(() => IsGearAvailable, ref _isGearAvailable, value))
            {
               SetVesselTypeFields();
            }
         }
      }

      #endregion

      /// <summary>
      /// FWG mapping collection. SetFWGEquipmentDetails runs only when Set reports a new value, so
      /// adding or removing items in the current collection does not trigger it.
      /// </summary>
      public SpecialisedObservableCollection<ComponentDetailViewModel> FWGMappingCollection
      {
         get { return _fwgMappingCollection; }
         set
         {
            if (Set(() => FWGMappingCollection, ref _fwgMappingCollection, value))
               SetFWGEquipmentDetails();
         }
      }

      #endregion

   }
}
