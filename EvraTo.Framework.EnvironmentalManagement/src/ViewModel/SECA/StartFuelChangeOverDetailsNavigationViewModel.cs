/*
 * Drives a screen that records the start stage of a fuel change-over: tank quantities, plus a
 * position and start time for the engine, generator and boiler. Refresh reads the navigation
 * parameter and builds three empty position view models. It then starts two loads together.
 * GetEquipmentDetails builds the equipment view models and sets the tab visibility flags.
 * GetTankLatitudeLongitudeDetailsAsync builds the tank view model and either fills saved stage
 * data or prepares a new start stage. Both loads hook child PropertyChanged events to
 * RaiseCommandChanges, which re-evaluates SaveCommand. SaveDetails validates, sends one combined
 * record, and on success broadcasts the result, clears dirty state and closes.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Vessels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class StartFuelChangeOverDetailsNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by Refresh from the navigation parameter. Both loads and SaveDetails read it, so
        /// Refresh must run before a save.
        /// </summary>
        public string _vesselID { get; set; }
        /// <summary>
        /// Sent as the RENTEVIA detail id by both service loads and placed on the saved record.
        /// </summary>
        public string _renteviaDetailID { get; set; }
        /// <summary>
        /// Given to each position view model as its DateToValidate when Refresh builds them.
        /// </summary>
        public DateTime? _dateToValidate { get; set; }
        /// <summary>
        /// Chooses the load path. A non-empty list means saved change-over rows are fetched for
        /// these stage ids. A null or empty list means a new start stage is prepared.
        /// </summary>
        public List<string> _changeOverStageIDs { get; set; }
        /// <summary>
        /// Taken from the parameter's shared object. It is handed to the tank view model only when
        /// that view model has no capacity list of its own after construction.
        /// </summary>
        public List<RenteviaTankCapacityDetail> tankCapacityList { get; set; }
        /// <summary>
        /// Copied onto TankDetail at the end of GetTankLatitudeLongitudeDetailsAsync, on both the
        /// saved-data path and the new-stage path.
        /// </summary>
        public decimal? FromCapacityToValidate { get; set; }

        public decimal? ToCapacityToValidate { get; set; }

        /// <summary>
        /// GetTankLatitudeLongitudeDetailsAsync replaces this with a new instance on every load.
        /// Validate and SaveDetails read from it directly.
        /// </summary>
        private RENTEVIATankDetailViewModel _tankDetail;
        public RENTEVIATankDetailViewModel TankDetail
        {
            get
            {
                return _tankDetail;
            }
            set
            {
                Set(() => TankDetail, ref _tankDetail, value);
            }
        }

        /// <summary>
        /// Assigned only when the equipment service result yields an engine entity. Validate and
        /// SaveDetails treat a null value as "no engine", so no position row is checked or saved
        /// for it.
        /// </summary>
        private RENTEVIAEquipmentDetailViewModel _engineDetail;
        public RENTEVIAEquipmentDetailViewModel EngineDetail
        {
            get
            {
                return _engineDetail;
            }
            set
            {
                Set(() => EngineDetail, ref _engineDetail, value);
            }
        }

        /// <summary>
        /// Assigned only when a generator entity is found. Otherwise it keeps its earlier value,
        /// which is null on a first load.
        /// </summary>
        private RENTEVIAEquipmentDetailViewModel _generatorDetail;
        public RENTEVIAEquipmentDetailViewModel GeneratorDetail
        {
            get
            {
                return _generatorDetail;
            }
            set
            {
                Set(() => GeneratorDetail, ref _generatorDetail, value);
            }
        }

        /// <summary>
        /// Assigned only when a boiler entity is found. Otherwise it keeps its earlier value, which
        /// is null on a first load.
        /// </summary>
        private RENTEVIAEquipmentDetailViewModel _boilerDetail;
        public RENTEVIAEquipmentDetailViewModel BoilerDetail
        {
            get
            {
                return _boilerDetail;
            }
            set
            {
                Set(() => BoilerDetail, ref _boilerDetail, value);
            }
        }

        /// <summary>
        /// Refresh recreates this around an empty entity. The load paths then fill it, either from
        /// saved rows or from the engine's equipment detail id.
        /// </summary>
        private RENTEVIALatitudeLongitudeDetailViewModel _engineLatLongDetail;
        public RENTEVIALatitudeLongitudeDetailViewModel EngineLatLongDetail
        {
            get
            {
                return _engineLatLongDetail;
            }
            set
            {
                Set(() => EngineLatLongDetail, ref _engineLatLongDetail, value);
            }
        }

        /// <summary>
        /// Generator position, built and filled the same way as EngineLatLongDetail.
        /// </summary>
        private RENTEVIALatitudeLongitudeDetailViewModel _generatorLatLongDetail;
        public RENTEVIALatitudeLongitudeDetailViewModel GeneratorLatLongDetail
        {
            get
            {
                return _generatorLatLongDetail;
            }
            set
            {
                Set(() => GeneratorLatLongDetail, ref _generatorLatLongDetail, value);
            }
        }

        /// <summary>
        /// Boiler position, built and filled the same way as EngineLatLongDetail.
        /// </summary>
        private RENTEVIALatitudeLongitudeDetailViewModel _boilerLatLongDetail;
        public RENTEVIALatitudeLongitudeDetailViewModel BoilerLatLongDetail
        {
            get
            {
                return _boilerLatLongDetail;
            }
            set
            {
                Set(() => BoilerLatLongDetail, ref _boilerLatLongDetail, value);
            }
        }

        /// <summary>
        /// Fixed choices set once in the constructor. Cleanup clears and drops the list.
        /// </summary>
        private List<string> _latitudeDirectionList;
        public List<string> LatitudeDirectionList
        {
            get
            {
                return _latitudeDirectionList;
            }
            set
            {
                Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value);
            }
        }

        /// <summary>
        /// Fixed choices set once in the constructor. Cleanup clears and drops the list.
        /// </summary>
        private List<string> _longitudeDirectionList;
        public List<string> LongitudeDirectionList
        {
            get
            {
                return _longitudeDirectionList;
            }
            set
            {
                Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value);
            }
        }


        /// <summary>
        /// Passes a title, a module key and an icon to the base. Outside design mode no child view
        /// models exist until Refresh runs.
        /// </summary>
        public StartFuelChangeOverDetailsNavigationViewModel()
            : base("Fuel Change Over Details ", "RENTEVIA", new Framework.Common.Model.Icons.ResourceIcon("SECAGeometry"))
        {
            LatitudeDirectionList = new List<string> { "N", "S" };
            LongitudeDirectionList = new List<string> { "E", "W" };


            // In the designer there is no navigation parameter, so sample data stands in for the
            // loads.
            if (IsInDesignMode)
            {
                FillDummyData();
            }
        }

        /// <summary>
        /// Starts both loads and returns without awaiting them. A maintainer cannot assume any
        /// child view model is ready when this method returns.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The parameter must be an RENTEVIAParameter. Any other type throws InvalidCastException
            // here, before any state is set.
            _vesselID = ((RENTEVIAParameter)parameter).VesselId;
            _changeOverStageIDs = ((RENTEVIAParameter)parameter).ListOfStageIds;
            _renteviaDetailID = ((RENTEVIAParameter)parameter).RENTEVIADetailId;

            _dateToValidate = ((RENTEVIAParameter)parameter).DateToValidateOn;
            FromCapacityToValidate = ((RENTEVIAParameter)parameter).FromCapacityToValidate;
            ToCapacityToValidate = ((RENTEVIAParameter)parameter).ToCapacityToValidate;
            // The position view models are created before the loads start because both loads write
            // into them. A load that ran against the previous instances would leave stale
            // positions on screen.
            EngineLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext, false) { DateToValidate = _dateToValidate };
            GeneratorLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext, false) { DateToValidate = _dateToValidate };
            BoilerLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(new RENTEVIALatitudeLongitudeDetail(), NavigationContext, false) { DateToValidate = _dateToValidate };

            // The "as" cast gives null when the shared object is not a
            // List<RenteviaTankCapacityDetail>. The tank view model then keeps its own capacity list.
            tankCapacityList = ((RENTEVIAParameter)parameter).sharedObject as List<RenteviaTankCapacityDetail>;

            // The token from any earlier refresh is released before a new one is made. Both loads
            // share the new token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            // Each async method runs synchronously up to its first await. GetEquipmentDetails
            // therefore reaches its service call before GetTankLatitudeLongitudeDetailsAsync
            // begins.
            var geTankdetails = Task.WhenAll(this.GetEquipmentDetails(_vesselID, _renteviaDetailID, cancelToken),
                  this.GetTankLatitudeLongitudeDetailsAsync(_renteviaDetailID, _changeOverStageIDs, cancelToken));
            // Each load catches OperationCanceledException itself, so only other exceptions reach
            // this continuation. Handle(ex => true) marks them observed and one error alert is
            // shown, whichever load failed.
            geTankdetails.ContinueWith(t =>
            {
                t.Exception.Handle(ex => true);
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to load details.");
            }, TaskContinuationOptions.OnlyOnFaulted);



        }


        /// <summary>
        /// Created on first read. Cleanup sets the field to null, so a later read builds a fresh
        /// command.
        /// </summary>
        private RelayCommand _engineImageCommand;
        public RelayCommand EngineImageCommand
        {
            get
            {
                return _engineImageCommand ?? (_engineImageCommand = new RelayCommand(DisplayEngineImage));
            }
        }

        private RelayCommand _generatorImageCommand;
        public RelayCommand GeneratorImageCommand
        {
            get
            {
                return _generatorImageCommand ?? (_generatorImageCommand = new RelayCommand(DisplayGeneratorImage));
            }
        }

        private RelayCommand _boilerImageCommand;
        public RelayCommand BoilerImageCommand
        {
            get
            {
                return _boilerImageCommand ?? (_boilerImageCommand = new RelayCommand(DisplayBoilerImage));
            }
        }

        /// <summary>
        /// Reached from FuleChangeOverDetail_PropertyChanged whenever a child property changes. The
        /// null check covers the case where SaveCommand has never been read, so no command exists
        /// to refresh yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }


        /// <summary>
        /// Every part is checked without short-circuiting, so base.Validate and TankDetail.Validate
        /// both run even when one fails. A position is validated only when its equipment exists and
        /// is not marked not applicable. For example, a null EngineDetail counts the engine as
        /// valid and skips EngineLatLongDetail.Validate.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = false, isTankDetailValid = false, isEngineDetailValid = false,
             isGeneratorDetailValid = false, isBoilerDetailValid = false;

            if (base.Validate())
            {
                isValid = true;
            }
            if (TankDetail.Validate())
            {
                isTankDetailValid = true;
            }

            if (this.EngineDetail == null || this.EngineDetail.IsEquipmentTypeApplicable == false || this.EngineLatLongDetail.Validate())
            {
                isEngineDetailValid = true;
            }
            if (this.GeneratorDetail == null || this.GeneratorDetail.IsEquipmentTypeApplicable == false || this.GeneratorLatLongDetail.Validate())
            {
                isGeneratorDetailValid = true;
            }
            if (this.BoilerDetail == null || this.BoilerDetail.IsEquipmentTypeApplicable == false || this.BoilerLatLongDetail.Validate())
            {
                isBoilerDetailValid = true;
            }
            return isValid && isTankDetailValid && isEngineDetailValid &&
                isGeneratorDetailValid && isBoilerDetailValid ? true : false;
        }

        /// <summary>
        /// Opens the image dialog for the engine. When no engine detail was loaded, a null id is
        /// passed.
        /// </summary>
        private void DisplayEngineImage()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToComponentImageDialog(NavigationContext, EngineDetail?.RENTEVIAEquipmentDetailID);
        }

        /// <summary>
        /// Same as DisplayEngineImage, using the generator's equipment detail id.
        /// </summary>
        private void DisplayGeneratorImage()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToComponentImageDialog(NavigationContext, GeneratorDetail?.RENTEVIAEquipmentDetailID);
        }

        /// <summary>
        /// Same as DisplayEngineImage, using the boiler's equipment detail id.
        /// </summary>
        private void DisplayBoilerImage()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToComponentImageDialog(NavigationContext, BoilerDetail?.RENTEVIAEquipmentDetailID);
        }

        /// <summary>
        /// The command is enabled only while CanSave holds. It is re-checked through
        /// RaiseCommandChanges after any child property change.
        /// </summary>
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveDetails, CanSave));
            }
        }

        /// <summary>
        /// If validation fails, nothing else happens here: no busy indicator, no service call and
        /// no message from this method.
        /// </summary>
        private async void SaveDetails()
        {
            if (this.Validate())
            {
                this.AddIsBusy();

                // The save gets its own token, replacing the one made by Refresh.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                // The record always describes the start stage. The tank stage id is forced to
                // StartFuelChangeOver whatever TankDetail.StageId holds, and the exit-stage and
                // another-change-over fields are fixed to false or null.
                var renteviaChangeOverDetail = new RENTEVIAChangeOverDetail
                {
                    RENTEVIADetailID = _renteviaDetailID,
                    IsExitChangeOverStageDataExists = false,
                    IsAnotherChangeOverRequired = null,
                    AnotherChangeOverRemark = null,
                    VesselId = _vesselID,
                    RENTEVIATankDetail = new RENTEVIATankDetail
                    {
                        TankDetailId = TankDetail.TankDetailId,
                        FromQuantity = TankDetail.FromQuantity,
                        ToQuantity = TankDetail.ToQuantity,
                        GRDToCategory = TankDetail.GRDToCategory,
                        StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver)
                    }
                };


                // Rows are added only for equipment whose applicability flag is exactly true. For
                // example, with engine and boiler applicable and the generator not, the list holds
                // two rows, and a null equipment view model adds none.
                List<RENTEVIALatitudeLongitudeDetail> lstRENTEVIALatitudeLongitudeDetail = new List<RENTEVIALatitudeLongitudeDetail>();

                if (EngineDetail?.IsEquipmentTypeApplicable == true)
                {
                    lstRENTEVIALatitudeLongitudeDetail.Add(UpdateLatitudeDetailsForSave(EngineLatLongDetail));
                }

                if (GeneratorDetail?.IsEquipmentTypeApplicable == true)
                {
                    lstRENTEVIALatitudeLongitudeDetail.Add(UpdateLatitudeDetailsForSave(GeneratorLatLongDetail));

                }

                if (BoilerDetail?.IsEquipmentTypeApplicable == true)
                {
                    lstRENTEVIALatitudeLongitudeDetail.Add(UpdateLatitudeDetailsForSave(BoilerLatLongDetail));
                }



                // The position list is attached after the object initializer, so it may be empty
                // when no equipment is applicable.
                renteviaChangeOverDetail.ListOfRENTEVIALatitudeLongitudeDetail = lstRENTEVIALatitudeLongitudeDetail;
                renteviaChangeOverDetail.IsFromChangeOver = true;
                renteviaChangeOverDetail.VesselId = _vesselID;

                // The response stays null if the call is cancelled. That case falls through to the
                // error alert below. The busy count is released in the finally block whether the
                // call succeeds, is cancelled or throws.
                UpdateResponse<string> response = null;
                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveStageWiseChangeOverDetail(renteviaChangeOverDetail, cancelToken).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Start fuel change over saved successfully.");

                    // Other views listening on the "RENTEVIAUpdated" token receive the result string,
                    // but only on success.
                    Messenger.Default.Send<string>(response.Result, "RENTEVIAUpdated");
                }
                else
                {
                    // Reached both for a null response after cancellation and for a response with
                    // OperationSuccess false.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save.");
                }


                // Dirty state is cleared and the screen is closed only after a successful
                // save.
                if (response != null && response.OperationSuccess)
                {
                    // Child and own dirty flags are cleared first. The navigation context's dirty
                    // flag, which CanSave reads, is cleared before CloseAfterSave.
                    ClearAllIsDirty();
                    if (this.NavigationContext != null)
                    {
                        this.NavigationContext.ClearIsDirty();
                    }
                    CloseAfterSave();
                }

            }
        }

        /// <summary>
        /// Clears dirty state on every child that currently exists, skipping any that were never
        /// loaded or were already cleaned up, and then on this view model.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (TankDetail != null)
            {
                TankDetail.ClearIsDirty();
            }

            if (BoilerDetail != null)
            {
                BoilerDetail.ClearIsDirty();
            }

            if (EngineDetail != null)
            {
                EngineDetail.ClearIsDirty();
            }

            if (GeneratorDetail != null)
            {
                GeneratorDetail.ClearIsDirty();
            }

            if (EngineLatLongDetail != null)
            {
                EngineLatLongDetail.ClearIsDirty();
            }

            if (GeneratorLatLongDetail != null)
            {
                GeneratorLatLongDetail.ClearIsDirty();
            }

            if (BoilerLatLongDetail != null)
            {
                BoilerLatLongDetail.ClearIsDirty();
            }
            ClearIsDirty();
        }

        #region Demo data For xaml

        /// <summary>
        /// Runs only from the constructor in design mode. It gives the designer filled tank,
        /// equipment and position panels with all three equipment types marked applicable.
        /// </summary>
        private void FillDummyData()
        {
            TankDetail = new RENTEVIATankDetailViewModel(NavigationContext)
            {
                TankDetailId = "VGRP00000004",
                StageId = "GLAS00000006",
                FromQuantity = 10.05M,
                FromTank = "HSFO",
                ToQuantity = 0.5M,
                ToTank = "LSFO",
            };

            EngineDetail = new RENTEVIAEquipmentDetailViewModel(NavigationContext)
            {
                RateOfConsumption = 1.50M,
                ServiceFO = 10.00M,
                Hours = 12.00M,
                IsChangeOverApplicable = true,
                IsEquipmentTypeApplicable = true,
            };

            GeneratorDetail = new RENTEVIAEquipmentDetailViewModel(NavigationContext)
            {
                RateOfConsumption = 1.50M,
                ServiceFO = 15.00M,
                Hours = 7.00M,
                IsChangeOverApplicable = true,
                IsEquipmentTypeApplicable = true,
            };

            BoilerDetail = new RENTEVIAEquipmentDetailViewModel(NavigationContext)
            {
                RateOfConsumption = 1.50M,
                ServiceFO = 5.00M,
                Hours = 5.00M,
                IsChangeOverApplicable = true,
                IsEquipmentTypeApplicable = true,
            };

            EngineLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(NavigationContext)
            {
                LatitudeLongitudeId = "VGRP00000008",
                StageId = "GLAS00000006",
                EquipmentTypeId = "GLAS00000003",
                EquipmentDetailId = "VGRP00000004",
                StartDate = new DateTime(2018, 05, 28, 5, 10, 0),
                EndDate = null,
                LatitudeDegree = 15.00M,
                LatitudeMinute = 16.00M,
                LatitudeIndicator = "S",
                LongitudeDegree = 17.00M,
                LongitudeMinute = 18.00M,
                LongitudeIndicator = "W",
            };

            GeneratorLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(NavigationContext)
            {
                LatitudeLongitudeId = "VGRP00000009",
                StageId = "GLAS00000006",
                EquipmentTypeId = "GLAS00000004",
                EquipmentDetailId = "VGRP00000005",
                StartDate = new DateTime(2018, 05, 29, 10, 10, 0),
                EndDate = null,
                LatitudeDegree = 19.00M,
                LatitudeMinute = 20.00M,
                LatitudeIndicator = "S",
                LongitudeDegree = 21.00M,
                LongitudeMinute = 22.00M,
                LongitudeIndicator = "W"
            };

            BoilerLatLongDetail = new RENTEVIALatitudeLongitudeDetailViewModel(NavigationContext)
            {
                LatitudeLongitudeId = "VGRP00000010",
                StageId = "GLAS00000006",
                EquipmentTypeId = "GLAS00000005",
                EquipmentDetailId = "VGRP00000006",
                StartDate = new DateTime(2018, 05, 29, 16, 10, 0),
                EndDate = null,
                LatitudeDegree = 23.00M,
                LatitudeMinute = 24.00M,
                LatitudeIndicator = "S",
                LongitudeDegree = 25.00M,
                LongitudeMinute = 26.00M,
                LongitudeIndicator = "W"
            };

            // The visibility flags are computed from the entities behind the sample equipment view
            // models, the same way GetEquipmentDetails computes them after a real load.
            UpdateVisibilityFlags(EngineDetail.Entity, BoilerDetail.Entity, GeneratorDetail.Entity);
        }

        /// <summary>
        /// This function updates renteviaLatitudeLongitudeDetailViewModel to RENTEVIALatitudeLongitudeDetail Object
        /// </summary>
        /// <param name="renteviaLatitudeLongitudeDetailViewModel"></param>
        /// <returns></returns>
        private RENTEVIALatitudeLongitudeDetail UpdateLatitudeDetailsForSave(RENTEVIALatitudeLongitudeDetailViewModel renteviaLatitudeLongitudeDetailViewModel)
        {
            // Builds a new entity instead of sending the view model's own. The stage id is forced
            // to StartFuelChangeOver and EndDate to null. EquipmentTypeId is not copied onto the
            // saved row.
            RENTEVIALatitudeLongitudeDetail t = new RENTEVIALatitudeLongitudeDetail();
            t.StageId = EnumsHelper.GetKeyValue<RENTEVIAChangeOverStage>(RENTEVIAChangeOverStage.StartFuelChangeOver);
            t.LatitudeLongitudeId = renteviaLatitudeLongitudeDetailViewModel.LatitudeLongitudeId;
            t.StartDate = renteviaLatitudeLongitudeDetailViewModel.StartDate;
            t.EquipmentDetailId = renteviaLatitudeLongitudeDetailViewModel.EquipmentDetailId;
            t.LatitudeDegree = renteviaLatitudeLongitudeDetailViewModel.LatitudeDegree;
            t.LatitudeMinute = renteviaLatitudeLongitudeDetailViewModel.LatitudeMinute;
            t.LatitudeIndicator = renteviaLatitudeLongitudeDetailViewModel.LatitudeIndicator;
            t.LongitudeDegree = renteviaLatitudeLongitudeDetailViewModel.LongitudeDegree;
            t.LongitudeMinute = renteviaLatitudeLongitudeDetailViewModel.LongitudeMinute;
            t.LongitudeIndicator = renteviaLatitudeLongitudeDetailViewModel.LongitudeIndicator;
            t.EndDate = null;
            return t;
        }
        #endregion

        /// <summary>
        /// Copies one saved row into a position view model when a row was found for that equipment
        /// type. With a null row the fields keep their current values, but dirty tracking still
        /// starts and the handler is still attached.
        /// </summary>
        private void UpdateLatituDetails(RENTEVIALatitudeLongitudeDetailViewModel latLongDetail, RENTEVIAFuelChangeOver latLongEngineDetail)
        {
            if (latLongEngineDetail != null)
            {
                latLongDetail.LatitudeLongitudeId = latLongEngineDetail.LatitudeLongitudeId;
                latLongDetail.StageId = latLongEngineDetail.LatLongStageId;
                latLongDetail.EquipmentTypeId = latLongEngineDetail.EquipmentTypeId;
                latLongDetail.EquipmentDetailId = latLongEngineDetail.EquipmentDetailId;
                latLongDetail.StartDate = latLongEngineDetail.StartDate;
                latLongDetail.EndDate = latLongEngineDetail.EndDate;
                latLongDetail.LatitudeDegree = latLongEngineDetail.LatitudeDegree;
                latLongDetail.LatitudeMinute = latLongEngineDetail.LatitudeMinute;
                latLongDetail.LatitudeIndicator = latLongEngineDetail.LatitudeIndicator;
                latLongDetail.LongitudeDegree = latLongEngineDetail.LongitudeDegree;
                latLongDetail.LongitudeMinute = latLongEngineDetail.LongitudeMinute;
                latLongDetail.LongitudeIndicator = latLongEngineDetail.LogitudeIndicator;

                // Splits the stored moment into a date part and a time placed on today's date. For
                // example, a StartDate with time 05:10 gives StartDateOnly at midnight of that day
                // and StartTime as today at 05:10.
                if (latLongDetail.StartDate.HasValue && latLongDetail.StartDate.HasValue)
                {
                    latLongDetail.StartDateOnly = latLongDetail.StartDate.Value.Date;
                    latLongDetail.StartTime = DateTime.Today + latLongDetail.StartDate.Value.TimeOfDay;
                }
                // The end moment is split the same way, and only when one is stored.
                if (latLongDetail.EndDate.HasValue && latLongDetail.EndDate.HasValue)
                {
                    latLongDetail.EndDateOnly = latLongDetail.EndDate.Value.Date;
                    latLongDetail.EndTime = DateTime.Today + latLongDetail.EndDate.Value.TimeOfDay;
                }


            }

            // The handler is attached only after all the assignments above. The loading writes
            // therefore do not reach RaiseCommandChanges through this subscription.
            latLongDetail.SetStartMarkDirty();
            latLongDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
        }
        /// <summary>
        /// Shared handler for every child view model. Any child property change re-evaluates
        /// whether SaveCommand can run.
        /// </summary>
        private void FuleChangeOverDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();//To enable disable save     
        }

        /// <summary>
        /// The parameters share names with the fields and hide them here. _changeOverStageIDs is
        /// not a parameter, so the field set by Refresh is read below.
        /// </summary>
        private async Task GetEquipmentDetails(string _vesselID, string _renteviaDetailID, System.Threading.CancellationToken cancelToken)
        {
            List<RENTEVIAEquipmentDetail> listOfEquipmentDetail = new List<RENTEVIAEquipmentDetail>();
            // The temporaries start as empty, non-null entities. If the call is cancelled or
            // returns null or an empty list, all three equipment view models are built around
            // these empty entities.
            RENTEVIAEquipmentDetail tempengineDetail = new RENTEVIAEquipmentDetail();
            RENTEVIAEquipmentDetail tempgeneratorDetail = new RENTEVIAEquipmentDetail();
            RENTEVIAEquipmentDetail tempboilerDetail = new RENTEVIAEquipmentDetail();

            this.AddIsBusy();
            try
            {
                listOfEquipmentDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetEquipmentChangeOverDetail(new GetEquipmentChangeOverDetailRequest { VesselId = _vesselID, RenteviaDetailId = _renteviaDetailID }, cancelToken).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (listOfEquipmentDetail != null && listOfEquipmentDetail.Any())
            {
                // The first entity whose type id matches each equipment type is used. If the list
                // has rows but none for a type, that temporary becomes null and its view model is
                // not replaced.
                tempengineDetail = listOfEquipmentDetail.Where(x => x.EquipmentTypeID == EnumsHelper.GetKeyValue(EquipmentType.Engine)).FirstOrDefault();
                tempboilerDetail = listOfEquipmentDetail.Where(x => x.EquipmentTypeID == EnumsHelper.GetKeyValue(EquipmentType.Boiler)).FirstOrDefault();
                tempgeneratorDetail = listOfEquipmentDetail.Where(x => x.EquipmentTypeID == EnumsHelper.GetKeyValue(EquipmentType.Generator)).FirstOrDefault();
            }



            if (tempengineDetail != null)
            {
                // The handler is attached before SetStartMarkDirty here, the reverse of the order
                // used for the position view models.
                EngineDetail = new RENTEVIAEquipmentDetailViewModel(tempengineDetail, NavigationContext, false);
                EngineDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
                EngineDetail.SetStartMarkDirty();
            }

            if (tempboilerDetail != null)
            {
                BoilerDetail = new RENTEVIAEquipmentDetailViewModel(tempboilerDetail, NavigationContext, false);
                BoilerDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
                BoilerDetail.SetStartMarkDirty();
            }

            if (tempgeneratorDetail != null)
            {
                GeneratorDetail = new RENTEVIAEquipmentDetailViewModel(tempgeneratorDetail, NavigationContext, false);
                GeneratorDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
                GeneratorDetail.SetStartMarkDirty();
            }

            // Flags change only when all three entities are non-null, so a missing type leaves the
            // flags as they were.
            UpdateVisibilityFlags(tempengineDetail, tempboilerDetail, tempgeneratorDetail);

            // On the new-stage path the position view models are linked to the equipment ids only
            // now, because the equipment view models may not have existed when
            // GetTankLatitudeLongitudeDetailsAsync first read them. On the saved-data path
            // UpdateLatituDetails supplies the ids instead.
            if (_changeOverStageIDs == null || (_changeOverStageIDs != null && !_changeOverStageIDs.Any()))
            {
                if (EngineLatLongDetail != null)
                {
                    EngineLatLongDetail.EquipmentDetailId = EngineDetail?.RENTEVIAEquipmentDetailID;
                    EngineLatLongDetail.SetStartMarkDirty();
                    EngineLatLongDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
                }

                if (GeneratorLatLongDetail != null)
                {
                    GeneratorLatLongDetail.EquipmentDetailId = GeneratorDetail?.RENTEVIAEquipmentDetailID;
                    GeneratorLatLongDetail.SetStartMarkDirty();
                    GeneratorLatLongDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
                }

                if (BoilerLatLongDetail != null)
                {
                    BoilerLatLongDetail.EquipmentDetailId = BoilerDetail?.RENTEVIAEquipmentDetailID;
                    BoilerLatLongDetail.SetStartMarkDirty();
                    BoilerLatLongDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Method to update the visibility flag for all tabs on the UI
        /// </summary>
        /// <param name="engineDetail"></param>
        /// <param name="boilerDetail"></param>
        /// <param name="generatorDetail"></param>
        private void UpdateVisibilityFlags(RENTEVIAEquipmentDetail engineDetail, RENTEVIAEquipmentDetail boilerDetail, RENTEVIAEquipmentDetail generatorDetail)
        {
            // An applicability value that is null counts as false. The seven flags cover the seven
            // non-empty combinations and exclude each other. For example, engine and boiler
            // applicable with the generator not sets only IsEngBoilEquipApplicable, and no
            // applicable equipment leaves all seven false.
            if (engineDetail != null && boilerDetail != null && generatorDetail != null)
            {
                bool isEngineDetailApplicable = engineDetail.IsEquipmentTypeApplicable.GetValueOrDefault();
                bool isBoilerDetailApplicable = boilerDetail.IsEquipmentTypeApplicable.GetValueOrDefault();
                bool isGeneratorDetailApplicable = generatorDetail.IsEquipmentTypeApplicable.GetValueOrDefault();

                //Set All visibility and touch sensitivity flags together, to avoid coefficient issue of getting only partial binding update.
                IsAllEquipDetailsApplicable = isEngineDetailApplicable & isBoilerDetailApplicable & isGeneratorDetailApplicable;

                IsOnlyEngApplicable = isEngineDetailApplicable == true && isBoilerDetailApplicable == false && isGeneratorDetailApplicable == false;
                IsOnlyBoilApplicable = isEngineDetailApplicable == false && isBoilerDetailApplicable == true && isGeneratorDetailApplicable == false;
                IsOnlyGenApplicable = isEngineDetailApplicable == false && isBoilerDetailApplicable == false && isGeneratorDetailApplicable == true;
                IsEngBoilEquipApplicable = isEngineDetailApplicable == true && isBoilerDetailApplicable == true && isGeneratorDetailApplicable == false;
                IsBoilGenEquipApplicable = isEngineDetailApplicable == false && isBoilerDetailApplicable == true && isGeneratorDetailApplicable == true;
                IsEngGenEquipApplicable = isEngineDetailApplicable == true && isBoilerDetailApplicable == false && isGeneratorDetailApplicable == true;
            }
        }

        /// <summary>
        /// Stage ids present means existing change-over data is loaded. Without them the screen
        /// starts a new Start stage and takes tank types from the RENTEVIA detail.
        /// </summary>
        private async Task GetTankLatitudeLongitudeDetailsAsync(string _renteviaDetailID, List<string> _changeOverStageIDs, System.Threading.CancellationToken cancelToken)
        {
            // This starts empty, so a cancelled fetch leaves an empty list and skips all row
            // handling below.
            List<RENTEVIAFuelChangeOver> ListOfRENTEVIAFuelChangeOver = new List<RENTEVIAFuelChangeOver>();

            // A fresh tank view model is built on every load, and the vessel id comes from the
            // field Refresh set.
            TankDetail = new RENTEVIATankDetailViewModel(new RENTEVIATankDetail(), NavigationContext, false) { VesselId = _vesselID };

            // Capacities passed in through the navigation parameter are used only when the new
            // view model has not supplied its own.
            if (tankCapacityList != null && TankDetail.tankCapacityList == null)
            {
                TankDetail.tankCapacityList = tankCapacityList;
            }

            if (_changeOverStageIDs != null && _changeOverStageIDs.Any())
            {
                // Saved-data path: the rows for the given stage ids are fetched in one call.
                this.AddIsBusy();
                try
                {
                    ListOfRENTEVIAFuelChangeOver = await this.VMService.DataService.VesselServiceCoreAPI.GetRENTEVIAFuelChangeOverDetail(new GetRENTEVIAFuelChangeOverDetailRequest
                    {
                        RenteviaDetailId = _renteviaDetailID,
                        StageIds = _changeOverStageIDs
                    }, cancelToken).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // Only the first row supplies the tank fields. Position rows are then matched per
                // equipment type. When the list is null or empty, no position view model gets
                // dirty tracking or the handler on this path.
                if (ListOfRENTEVIAFuelChangeOver != null)
                {
                    if (ListOfRENTEVIAFuelChangeOver.Any())
                    {
                        RENTEVIAFuelChangeOver tankdetail = ListOfRENTEVIAFuelChangeOver.FirstOrDefault();

                        if (tankdetail != null)
                        {
                            TankDetail.TankDetailId = tankdetail.TankDetailId;
                            TankDetail.StageId = tankdetail.TankStageId;
                            TankDetail.FromQuantity = tankdetail.FromQuantity;
                            TankDetail.FromTank = tankdetail.GrdFromType;
                            TankDetail.ToQuantity = tankdetail.ToQuantity;
                            TankDetail.ToTank = tankdetail.GrdToType;
                            TankDetail.GRDFromCategory = tankdetail.GrdFromCategory;
                            TankDetail.GRDToCategory = tankdetail.GrdToCategory;
                            TankDetail.FromGrdSpec = tankdetail.GrdFromSpecification;
                            TankDetail.ToGrdSpec = tankdetail.GrdToSpecification;
                        }
                        RENTEVIAFuelChangeOver latLongEngineDetail = ListOfRENTEVIAFuelChangeOver.Where(x => x.EquipmentTypeId == EnumsHelper.GetKeyValue(EquipmentType.Engine)).FirstOrDefault();
                        UpdateLatituDetails(EngineLatLongDetail, latLongEngineDetail);
                        RENTEVIAFuelChangeOver latLongGeneratorDetail = ListOfRENTEVIAFuelChangeOver.Where(x => x.EquipmentTypeId == EnumsHelper.GetKeyValue(EquipmentType.Generator)).FirstOrDefault();
                        UpdateLatituDetails(GeneratorLatLongDetail, latLongGeneratorDetail);
                        RENTEVIAFuelChangeOver latLongBoilerDetail = ListOfRENTEVIAFuelChangeOver.Where(x => x.EquipmentTypeId == EnumsHelper.GetKeyValue(EquipmentType.Boiler)).FirstOrDefault();
                        UpdateLatituDetails(BoilerLatLongDetail, latLongBoilerDetail);
                    }
                }
            }
            else
            {
                // New-stage path: every stage id is set to the start stage before anything is
                // fetched.
                TankDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver);
                EngineLatLongDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver);
                GeneratorLatLongDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver);
                BoilerLatLongDetail.StageId = EnumsHelper.GetKeyValue(RENTEVIAChangeOverStage.StartFuelChangeOver);


                // These reads run before this method's first await. At that point
                // GetEquipmentDetails may still be waiting for its own call, so the ids are set
                // again there once the equipment view models exist.
                EngineLatLongDetail.EquipmentDetailId = EngineDetail?.RENTEVIAEquipmentDetailID;
                GeneratorLatLongDetail.EquipmentDetailId = GeneratorDetail?.RENTEVIAEquipmentDetailID;
                BoilerLatLongDetail.EquipmentDetailId = BoilerDetail?.RENTEVIAEquipmentDetailID;

                this.AddIsBusy();
                RENTEVIADetail renteviaDetail = null;
                try
                {
                    // On cancellation renteviaDetail stays null and the tank type fields are left
                    // empty.
                    renteviaDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetTankTypeByRENTEVIADetailId(_renteviaDetailID, cancelToken).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    this.RemoveIsBusy();
                }


                // Only the tank type, category and specification fields are filled. The quantities
                // stay at the new entity's defaults.
                if (renteviaDetail != null)
                {
                    TankDetail.FromTank = renteviaDetail.GrdIdFromTank;
                    TankDetail.ToTank = renteviaDetail.GrdIdToTank;
                    TankDetail.GRDFromCategory = renteviaDetail.GrdFromCategoryID;
                    TankDetail.GRDToCategory = renteviaDetail.GrdToCategoryID;
                    TankDetail.FromGrdSpec = renteviaDetail.GrdIdFromSpec;
                    TankDetail.ToGrdSpec = renteviaDetail.GrdIdToSpec;
                }
            }

            // Applied after either path, so capacity limits are in place before dirty tracking
            // starts.
            TankDetail.FromCapacityToValidate = FromCapacityToValidate;
            TankDetail.ToCapacityToValidate = ToCapacityToValidate;

            // Dirty tracking and the save handler are set up last, after all loading writes to
            // TankDetail.
            TankDetail.SetStartMarkDirty();
            TankDetail.PropertyChanged += FuleChangeOverDetail_PropertyChanged;

        }

        /// <summary>
        /// Saving is allowed only while the navigation context exists and reports unsaved changes.
        /// </summary>
        public bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Each child is cleaned up and dropped, both lists are emptied, and the cached commands
        /// are released. Refresh must run again before the screen can be used.
        /// </summary>
        public override void Cleanup()
        {
            if (TankDetail != null)
            {
                TankDetail.Cleanup();
                TankDetail = null;
            }

            if (EngineDetail != null)
            {
                EngineDetail.Cleanup();
                EngineDetail = null;
            }

            if (GeneratorDetail != null)
            {
                GeneratorDetail.Cleanup();
                GeneratorDetail = null;
            }

            if (BoilerDetail != null)
            {
                BoilerDetail.Cleanup();
                BoilerDetail = null;
            }

            if (EngineLatLongDetail != null)
            {
                EngineLatLongDetail.Cleanup();
                EngineLatLongDetail = null;
            }

            if (GeneratorLatLongDetail != null)
            {
                GeneratorLatLongDetail.Cleanup();
                GeneratorLatLongDetail = null;
            }

            if (BoilerLatLongDetail != null)
            {
                BoilerLatLongDetail.Cleanup();
                BoilerLatLongDetail = null;
            }

            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }

            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }

            _engineImageCommand = null;
            _generatorImageCommand = null;
            _boilerImageCommand = null;
            _saveCommand = null;
        }

        // Visibility flags for all tabs on the UI
        private bool _isAllEquipDetailsApplicable;
        /// <summary>
        /// True only when all three equipment types are applicable. UpdateVisibilityFlags sets it
        /// together with the six flags below, so at most one of the seven is true after an update.
        /// </summary>
        public bool IsAllEquipDetailsApplicable
        {
            get
            {
                return _isAllEquipDetailsApplicable;
            }
            set
            {
                Set(() => IsAllEquipDetailsApplicable, ref _isAllEquipDetailsApplicable, value);
            }
        }

        private bool _isOnlyEngApplicable;
        /// <summary>
        /// True when only the engine is applicable.
        /// </summary>
        public bool IsOnlyEngApplicable
        {
            get
            {
                return _isOnlyEngApplicable;
            }
            set
            {
                Set(() => IsOnlyEngApplicable, ref _isOnlyEngApplicable, value);
            }
        }

        private bool _isOnlyBoilApplicable;
        /// <summary>
        /// True when only the boiler is applicable.
        /// </summary>
        public bool IsOnlyBoilApplicable
        {
            get
            {
                return _isOnlyBoilApplicable;
            }
            set
            {
                Set(() => IsOnlyBoilApplicable, ref _isOnlyBoilApplicable, value);
            }
        }

        private bool _isOnlyGenApplicable;
        /// <summary>
        /// True when only the generator is applicable.
        /// </summary>
        public bool IsOnlyGenApplicable
        {
            get
            {
                return _isOnlyGenApplicable;
            }
            set
            {
                Set(() => IsOnlyGenApplicable, ref _isOnlyGenApplicable, value);
            }
        }

        private bool _isEngBoilEquipApplicable;
        /// <summary>
        /// True when the engine and boiler are applicable and the generator is not.
        /// </summary>
        public bool IsEngBoilEquipApplicable
        {
            get
            {
                return _isEngBoilEquipApplicable;
            }
            set
            {
                Set(() => IsEngBoilEquipApplicable, ref _isEngBoilEquipApplicable, value);
            }
        }

        private bool _isBoilGenEquipApplicable;
        /// <summary>
        /// True when the boiler and generator are applicable and the engine is not.
        /// </summary>
        public bool IsBoilGenEquipApplicable
        {
            get
            {
                return _isBoilGenEquipApplicable;
            }
            set
            {
                Set(() => IsBoilGenEquipApplicable, ref _isBoilGenEquipApplicable, value);
            }
        }

        private bool _isEngGenEquipApplicable;
        /// <summary>
        /// True when the engine and generator are applicable and the boiler is not.
        /// </summary>
        public bool IsEngGenEquipApplicable
        {
            get
            {
                return _isEngGenEquipApplicable;
            }
            set
            {
                Set(() => IsEngGenEquipApplicable, ref _isEngGenEquipApplicable, value);
            }
        }
    }
}
