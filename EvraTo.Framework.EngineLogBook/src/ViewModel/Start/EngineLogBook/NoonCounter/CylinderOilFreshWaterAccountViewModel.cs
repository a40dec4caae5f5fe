/*
 * Loads the cylinder oil, crankcase and fresh water account rows for one vessel and log date,
 * reshapes them into group columns of value cells under shared row labels, and keeps derived
 * balances current while the user edits. SetData must make the section active first, or the loader
 * returns at once. The loader renames previous-day on-hand rows to "Previous On Hand", inserts a
 * read-only "Total On Hand" row after each received row, then builds groups and labels from the
 * list. Every cell it creates calls OnParameterValueChanged, which recomputes balances from the
 * cells' text and then invokes the parent's action passed to the constructor. Cleanup releases
 * both collections and that action.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using static EvraTo.Framework.EngineLogBook.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.NoonCounter
{
    /// <summary>
    /// Backs one noon counter section; its state lives in the two collections, which the loader
    /// fills and the cells then edit.
    /// </summary>
    public class CylinderOilFreshWaterAccountViewModel : BaseViewModel
    {
        /// <summary>
        /// Is Active
        /// </summary>
        bool _isActive;

        /// <summary>
        /// Is Active
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            // Set raises PropertyChanged only when the value differs; the field starts false, so
            // loading does nothing until SetData turns it on.
            set { Set(() => IsActive, ref _isActive, value); }
        }

        /// <summary>
        /// Header Name
        /// </summary>
        string _headerName = $"Cyl. Oil & F.W. Account";

        /// <summary>
        /// Header Name
        /// </summary>
        public string HeaderName
        {
            get { return _headerName; }
            // SetData replaces this value, passing its own default when no name is given.
            set { Set(() => HeaderName, ref _headerName, value); }
        }

        /// <summary>
        /// Cylinder Oil And Fresh Water Account Parameters
        /// </summary>
        SpecialisedObservableCollection<Parameter> _cylinderOilAndFreshWaterAccountParameters;

        /// <summary>
        /// Cylinder Oil And Fresh Water Account Parameters
        /// </summary>
        public SpecialisedObservableCollection<Parameter> CylinderOilAndFreshWaterAccountParameters
        {
            get { return _cylinderOilAndFreshWaterAccountParameters; }
            // One entry per distinct parameter id, name and unit, taken from the first group only;
            // these are the row labels shared by all group columns.
            set { Set(() => CylinderOilAndFreshWaterAccountParameters, ref _cylinderOilAndFreshWaterAccountParameters, value); }
        }

        /// <summary>
        /// Cylinder Oil And Fresh Water Account Parameters Groups
        /// </summary>
        SpecialisedObservableCollection<Parameter> _cylinderOilAndFreshWaterAccountParametersGroups;

        /// <summary>
        /// Cylinder Oil And Fresh Water Account Parameters Groups
        /// </summary>
        public SpecialisedObservableCollection<Parameter> CylinderOilAndFreshWaterAccountParametersGroups
        {
            get { return _cylinderOilAndFreshWaterAccountParametersGroups; }
            // One entry per distinct component group; each entry's Values holds that group's cells
            // in list order, with Total On Hand rows already inserted.
            set { Set(() => CylinderOilAndFreshWaterAccountParametersGroups, ref _cylinderOilAndFreshWaterAccountParametersGroups, value); }
        }

        /// <summary>
        /// Parent Raise Command Changed
        /// </summary>
        Action _parentRaiseCommandChanges;

        #region Constructor Destructor

        /// <summary>
        /// For Designer
        /// </summary>
        public CylinderOilFreshWaterAccountViewModel() : base(NavigationContext.DesignContext()) { }

        /// <summary>
        /// Base Constructor
        /// </summary>
        /// <param name="context"></param>
        public CylinderOilFreshWaterAccountViewModel(INavigationContext context, Action parentRaiseCommandChanges) : base(context)
        {
            // The collections are created here; the designer constructor skips this, so on a
            // designer instance both stay null and no parent action is set.
            Initialise();

            // Invoked after each recalculation so the parent can update its commands; it may be
            // null, as the call site uses ?.Invoke.
            _parentRaiseCommandChanges = parentRaiseCommandChanges;
        }

        /// <summary>
        /// Initialise
        /// </summary>
        void Initialise()
        {
            CylinderOilAndFreshWaterAccountParameters = new SpecialisedObservableCollection<Parameter>();
            CylinderOilAndFreshWaterAccountParametersGroups = new SpecialisedObservableCollection<Parameter>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Get Cylinder Oil And Fresh Water Account Information
        /// </summary>
        /// <param name="vesselId"></param>
        /// <param name="logDate"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        public async Task GetCylinderOilAndFreshWaterAccountInformation(string vesselId, DateTime logDate, CancellationToken cancelToken)
        {
            // An inactive section makes no service call and leaves its current rows untouched.
            if (!IsActive) { return; }

            // Earlier results are reset before the new request; a collection that is already empty
            // is left alone.
            if (CylinderOilAndFreshWaterAccountParameters.Any())
            {
                CylinderOilAndFreshWaterAccountParameters.Reset();
            }

            if (CylinderOilAndFreshWaterAccountParametersGroups.Any())
            {
                CylinderOilAndFreshWaterAccountParametersGroups.Reset();
            }

            // This busy mark is removed by RemoveIsBusy at the end, once the load has finished or
            // been cancelled.
            AddIsBusy();

            List<EngineLogBookParameter> parameters = null;

            try
            {
                // Requests every log book parameter of the cylinder oil and fresh water account
                // group for this vessel and date; the code below expects previous-day readings in
                // the same list, marked by IsPreviousDayReading.
                parameters = await VMService.DataService.VesselServiceCoreAPI.GetELBParameterByGroupId(new GetELBParameterByGroupIdRequest
                {
                    VesselId = vesselId,
                    ParameterGroup = EngineLogBookParameterGroups.CylinderOilAndFWAccounts,
                    LogDate = logDate
                }, cancelToken);
            }
            catch (OperationCanceledException ex)
            {
            }

            // A cancelled request is swallowed and leaves parameters null, so nothing is built and
            // the collections stay as reset.
            if (parameters != null)
            {
                // Each lookup takes the first row with the matching id, or null if there is none.
                EngineLogBookParameter cylinderOilReceived = parameters.Where(x => x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.CylinderOilReceived)).FirstOrDefault();

                EngineLogBookParameter mainEngineCrankCaseReceived = parameters.Where(x => x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.MainEngineCrankCaseReceived)).FirstOrDefault();

                EngineLogBookParameter generatorCrankCaseReceived = parameters.Where(x => x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.GeneratorCrankCaseReceived)).FirstOrDefault();

                EngineLogBookParameter freshWaterReceived = parameters.Where(x => x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.FreshWaterReceived)).FirstOrDefault();

                // Today's and the previous day's on-hand rows share an id, so these lookups also
                // need IsPreviousDayReading; they run before the renaming below, and the variables
                // keep their row references, so the values stay usable.
                EngineLogBookParameter cylinderOilPreviousOnHand = parameters.Where(x => x.IsPreviousDayReading && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.CylinderOilOnHand)).FirstOrDefault();

                EngineLogBookParameter generatorCrankCasePreviousOnHand = parameters.Where(x => x.IsPreviousDayReading && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.GeneratorCrankCaseOnHand)).FirstOrDefault();

                EngineLogBookParameter mainEngineCrankCasePreviosOnHand = parameters.Where(x => x.IsPreviousDayReading && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.MainEngineCrankCaseOnHand)).FirstOrDefault();

                EngineLogBookParameter freshWaterPreviousOnHand = parameters.Where(x => x.IsPreviousDayReading && x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.FreshWaterOnHand)).FirstOrDefault();

                // Relabels the previous-day on-hand rows in place so SetCalculatedFields can tell
                // them from today's on-hand rows, which keep their real ids and receive the
                // computed balance; ToList is what provides ForEach.
                parameters.Where(x => x.IsPreviousDayReading && (x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.CylinderOilOnHand) || x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.GeneratorCrankCaseOnHand) || x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.MainEngineCrankCaseOnHand) || x.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.FreshWaterOnHand)))
                    .ToList().ForEach(x => { x.ParameterName = "Previous On Hand"; x.EngineLogBookParameterId = "Previous On Hand"; });

                // Inserts a read-only total straight after the received row, e.g. previous 100
                // plus received 20 gives 120, with a missing value counted as 0. If the received
                // row is absent, IndexOf gives -1 when the list has no null entries, so the total
                // goes to the front.
                parameters.Insert(parameters.IndexOf(cylinderOilReceived) + 1, new EngineLogBookParameter
                {
                    ComponentGroupId = cylinderOilReceived?.ComponentGroupId,
                    ComponentGroupName = cylinderOilReceived?.ComponentGroupName,
                    EngineLogBookParameterId = "Total On Hand",
                    ParameterName = "Total On Hand",
                    ParameterValue = (cylinderOilPreviousOnHand?.ParameterValue ?? 0) + (cylinderOilReceived?.ParameterValue ?? 0),
                    IsAutoCalculated = true
                });

                // Same rule for the main engine crank case; the earlier insert shifts later rows,
                // but IndexOf searches the current list, so the position is still right.
                parameters.Insert(parameters.IndexOf(mainEngineCrankCaseReceived) + 1, new EngineLogBookParameter
                {
                    ComponentGroupId = mainEngineCrankCaseReceived?.ComponentGroupId,
                    ComponentGroupName = mainEngineCrankCaseReceived?.ComponentGroupName,
                    EngineLogBookParameterId = "Total On Hand",
                    ParameterName = "Total On Hand",
                    ParameterValue = (mainEngineCrankCasePreviosOnHand?.ParameterValue ?? 0) + (mainEngineCrankCaseReceived?.ParameterValue ?? 0),
                    IsAutoCalculated = true
                });

                // Like the other groups, a missing received row leaves this row's group null.
                parameters.Insert(parameters.IndexOf(generatorCrankCaseReceived) + 1, new EngineLogBookParameter
                {
                    ComponentGroupId = generatorCrankCaseReceived?.ComponentGroupId,
                    ComponentGroupName = generatorCrankCaseReceived?.ComponentGroupName,
                    EngineLogBookParameterId = "Total On Hand",
                    ParameterName = "Total On Hand",
                    ParameterValue = (generatorCrankCasePreviousOnHand?.ParameterValue ?? 0) + (generatorCrankCaseReceived?.ParameterValue ?? 0),
                    IsAutoCalculated = true
                });

                // Fresh water total, formed the same way from its previous on-hand and received
                // values.
                parameters.Insert(parameters.IndexOf(freshWaterReceived) + 1, new EngineLogBookParameter
                {
                    ComponentGroupId = freshWaterReceived?.ComponentGroupId,
                    ComponentGroupName = freshWaterReceived?.ComponentGroupName,
                    EngineLogBookParameterId = "Total On Hand",
                    ParameterName = "Total On Hand",
                    ParameterValue = (freshWaterPreviousOnHand?.ParameterValue ?? 0) + (freshWaterReceived?.ParameterValue ?? 0),
                    IsAutoCalculated = true
                });

                // Anonymous types compare by value, so Distinct gives one group per id and name
                // pair; rows with no group id and name form one group of their own.
                CylinderOilAndFreshWaterAccountParametersGroups.AddRange(parameters.Select(x => new { ComponentGroupId = x.ComponentGroupId, ComponentGroupName = x.ComponentGroupName })
                    .Distinct().Select(x => new Parameter()
                    {
                        ComponentParameterId = x.ComponentGroupId,
                        Name = x.ComponentGroupName
                    }).ToList());

                // Each group's cells come from the rows whose group id equals the group's id;
                // object.Equals also treats two null ids as equal.
                CylinderOilAndFreshWaterAccountParametersGroups.ToList().ForEach(x =>
                {
                    // Shows at most two decimals with no trailing zeros, e.g. 7.50 becomes "7.5";
                    // total rows are read-only, and every cell reports edits through
                    // OnParameterValueChanged.
                    x.Values = parameters.Where(y => object.Equals(y.ComponentGroupId, x.ComponentParameterId))
                        .Select(y => new ParameterValue(NavigationContext, OnParameterValueChanged, false)
                        {
                            LogBookDetailId = y.EngineLogBookDetailId,
                            LogBookId = y.EngineLogBookId,
                            CurrentValue = y.ParameterValue?.ToString("0.##"),
                            VesselParameterId = y.ParameterId,
                            EngineLogBookParameterId = y.EngineLogBookParameterId,
                            IsReadOnly = y.IsAutoCalculated,
                            IsLoaded = true,
                            MinimumValue = y.MinimumValue,
                            MaximumValue = y.MaximumValue,
                        }).ToList();

                    // After the first group fills the labels, the collection is no longer empty,
                    // so later groups add no labels of their own.
                    if (!CylinderOilAndFreshWaterAccountParameters.Any())
                    {
                        CylinderOilAndFreshWaterAccountParameters.AddRange(parameters.Where(y => object.Equals(y.ComponentGroupId, x.ComponentParameterId))
                                .Select(y => new { ParameterId = y.ParameterId, ParameterName = y.ParameterName, MeasurementUnit = y.MeasurementUnit }).Distinct().Select(y => new Parameter()
                                {
                                    ComponentParameterId = y.ParameterId,
                                    Name = y.ParameterName,
                                    Unit = y.MeasurementUnit,
                                }).ToList());
                    }
                });
            }


            // Reached after a completed or cancelled load, balancing the earlier AddIsBusy.
            RemoveIsBusy();
        }

        /// <summary>
        /// Balances are recalculated before the parent is notified, so the parent sees the updated
        /// values.
        /// </summary>
        void OnParameterValueChanged()
        {
            SetCalculatedFields();

            // Notify all the given Action or Command
            _parentRaiseCommandChanges?.Invoke();
        }

        /// <summary>
        /// Works on each group in two steps in this order: first the total, then today's on-hand
        /// value, which reads the total just written.
        /// </summary>
        void SetCalculatedFields()
        {
            CylinderOilAndFreshWaterAccountParametersGroups.ToList().ForEach(x =>
            {
                // Total On Hand = Previous On Hand + the group's first received cell; text that
                // fails to parse, or a missing source cell, counts as 0, e.g. "100" and "20" give
                // "120". The Total On Hand cell itself is used without a null check, so every
                // group needs one. Results use plain decimal ToString, not the "0.##" format from
                // loading.
                x.Values.Where(y => y.EngineLogBookParameterId == "Total On Hand").FirstOrDefault().CurrentValue = ((decimal.TryParse(x.Values.Where(y => y.EngineLogBookParameterId == "Previous On Hand").FirstOrDefault()?.CurrentValue, out decimal tempDecimal) ? tempDecimal : 0) + (decimal.TryParse(x.Values.Where(y => y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.CylinderOilReceived) || y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.MainEngineCrankCaseReceived) || y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.GeneratorCrankCaseReceived) || y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.FreshWaterReceived)).FirstOrDefault()?.CurrentValue, out tempDecimal) ? tempDecimal : 0)).ToString();

                // Today's on-hand = Total On Hand − the group's consumed cell, e.g. total "120"
                // and consumed "15" give "105"; the on-hand cell is also used without a null
                // check, so every group needs one that kept its real id.
                x.Values.Where(y => y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.GeneratorCrankCaseOnHand) || y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.MainEngineCrankCaseOnHand) || y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.CylinderOilOnHand) || y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.FreshWaterOnHand)).FirstOrDefault().CurrentValue = ((decimal.TryParse(x.Values.Where(y => y.EngineLogBookParameterId == "Total On Hand").FirstOrDefault()?.CurrentValue, out tempDecimal) ? tempDecimal : 0) - (decimal.TryParse(x.Values.Where(y => y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.CylinderOilConsumed) || y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.MainEngineCrankCaseConsumed) || y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.GeneratorCrankCaseConsumed) || y.EngineLogBookParameterId == EnumsHelper.GetKeyValue(EngineLogBookParameters.FreshWaterConsumed)).FirstOrDefault()?.CurrentValue, out tempDecimal) ? tempDecimal : 0)).ToString();
            });

        }

        /// <summary>
        /// Call with isActive true before loading, or GetCylinderOilAndFreshWaterAccountInformation
        /// returns at once; the header takes the parameter's default when no name is given.
        /// </summary>
        public void SetData(bool isActive, string headerName = "Cyl Oil &amp; F.W. Account")
        {
            IsActive = isActive;
            HeaderName = headerName;
        }

        #endregion

        #region On Cleanup

        public override void Cleanup()
        {
            // Each collection is cleaned up and its field nulled, so a second Cleanup skips it.
            if (_cylinderOilAndFreshWaterAccountParameters != null)
            {
                _cylinderOilAndFreshWaterAccountParameters.Cleanup();
                _cylinderOilAndFreshWaterAccountParameters = null;
            }

            if (_cylinderOilAndFreshWaterAccountParametersGroups != null)
            {
                _cylinderOilAndFreshWaterAccountParametersGroups.Cleanup();
                _cylinderOilAndFreshWaterAccountParametersGroups = null;
            }

            // Dropping the parent action releases this object's reference to the parent's
            // delegate.
            _parentRaiseCommandChanges = null;

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion
    }
}
