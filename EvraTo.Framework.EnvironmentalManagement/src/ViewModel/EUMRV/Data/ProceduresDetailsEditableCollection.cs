/*
 * Builds the editable list of EU MRV procedure rows for one vessel. It loads the default attribute
 * lookups and the vessel's saved procedures in parallel, under one cancellation token. The default
 * lookups set the rows, their order and their group names. Saved values are then copied onto rows
 * with a matching title and name. After that, each row has its start state marked. Updates to any
 * row are reported through the ValueChanged callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data
{
    public class ProceduresDetailsEditableCollection : BaseEditableCollection<ProcedureAnnexureViewModel>
    {
        #region ValueChanged Event

        /// <summary>
        /// Invoked by UpdateItem on every item update, with no argument saying which row changed.
        /// </summary>
        public Action ValueChanged;

        #endregion

        #region Private Member.

        private String _vesselId;
        /// <summary>
        /// The caller's list is stored by reference, so Cleanup clearing it also empties the
        /// caller's list.
        /// </summary>
        private List<EumrvAttributeEnum> _lookupCodes;
        private List<EumrvAttributeLookup> _defaultProcedureList;

        private List<ProcedureAnnexure> _procedureList;

        #endregion

        #region Public Properties

        private String _groupHeader;
        public String GroupHeader
        {
            get { return _groupHeader; }
            set { Set(() => GroupHeader, ref _groupHeader, value); }
        }

        #endregion
        #region Contructor

        public ProceduresDetailsEditableCollection(INavigationContext context, string vesselId, List<EumrvAttributeEnum> lookupCodes)
            : base(context)
        {
            _vesselId = vesselId;
            _lookupCodes = lookupCodes;
        }
        #endregion

        #region Private Function

        private async Task GetDefaultGetProcedures(CancellationToken canceltoken)
        {
            AddIsBusy();
            try
            {
                // If cancelled, the exception is swallowed and the field keeps its previous value,
                // which is null on the first load.
                _defaultProcedureList = await VMService.DataService.VesselEUMRVService.GetEUMRVAttributeLookup(_lookupCodes, canceltoken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if(_defaultProcedureList != null && _defaultProcedureList.Any(x=> x.EalLookupCode ==
                EnumsHelper.GetKeyValue(EumrvAttributeEnum.CO2FromNonRoItems)))
            {
                // Every CO2FromNonRoItems lookup has its description replaced with fixed text,
                // which then becomes those rows' default value.
                _defaultProcedureList.Where(x => x.EalLookupCode ==
                EnumsHelper.GetKeyValue(EumrvAttributeEnum.CO2FromNonRoItems)).ToList().ForEach(y => y.EALDescription = "BDN and Periodic Stocktakes");
            }
        }

        private async Task GetProcedures(CancellationToken canceltoken)
        {
            AddIsBusy();
            try
            {
                // Cancellation is swallowed here too; RefreshItems then checks the shared token
                // before using either list.
                _procedureList = await VMService.DataService.VesselEUMRVService.GetProcedures(_vesselId, _lookupCodes, canceltoken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region Override Function

        public override async Task RefreshItems(CancellationToken token)
        {

            ReleaseCurrentCancelationToken();
            // The token passed in is not used; both loads share this newly created token, so
            // releasing it affects both.
            CancellationToken canceltoken = CreateCurrentCancelationToken();
            await Task.WhenAll(new[] { GetDefaultGetProcedures(canceltoken), GetProcedures(canceltoken)});
            if (canceltoken.IsCancellationRequested)
                return;
            if (_defaultProcedureList != null && _defaultProcedureList.Any())
            {
                // The header comes from the first "Title" row, or is empty when no lookup is named
                // "Title".
                this.GroupHeader = _defaultProcedureList.Any(x=>x.EALName == "Title") ? _defaultProcedureList.FirstOrDefault(x=>x.EALName == "Title").EALDescription : string.Empty;
                var groupHeaders = _defaultProcedureList.Where(x => x.EALName == "Title").ToList();
                // Enumerable.OrderBy is stable, so the second OrderBy gives SortIndex order with
                // equal SortIndex values ordered by EALDescription. GroupBy then keeps groups in
                // the order each lookup code first appears.
                var groupedData = _defaultProcedureList.OrderBy(y => y.EALDescription).OrderBy(y => y.SortIndex).GroupBy(x => x.EalLookupCode);
                foreach (var group in groupedData)
                {
                    var groupName = "";
                    var selectedHeaderGroup = groupHeaders.FirstOrDefault(x=>x.EalLookupCode == group.Key);
                    // A group's name is its Title row's description, or, when that is blank or
                    // there is no Title row, the description of the enum member whose key value
                    // equals the lookup code.
                    if (selectedHeaderGroup != null)
                        groupName = String.IsNullOrWhiteSpace(selectedHeaderGroup.EALDescription) ? EnumsHelper.GetDescription((EumrvAttributeEnum)Enum.Parse(typeof(EumrvAttributeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(EumrvAttributeEnum), selectedHeaderGroup.EalLookupCode))) : selectedHeaderGroup.EALDescription;
                    else
                    {
                        groupName = EnumsHelper.GetDescription((EumrvAttributeEnum)Enum.Parse(typeof(EumrvAttributeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(EumrvAttributeEnum), group.Key)));
                    }
                    foreach (var item in group)
                    {
                        // A Title row becomes a header row that cannot be edited, titled
                        // "Procedure Annexl", with the lookup code as its value. Other rows use
                        // the attribute name as title and the lookup description as their default
                        // value.
                        var con = new ProcedureAnnexureViewModel(new ProcedureAnnexure
                        {
                            ProceureTitle = item.EALName == "Title" ? "Procedure Annexl" : item.EALName,
                            ProcedureValue = item.EALName == "Title" ? group.Key : item.EALDescription,
                            ProcedureName = item.EalLookupCode,
                            ProcedureTitleId = item.EalId,
                            VesselId = _vesselId
                        }, NavigationContext, false);
                        con.GroupHeaderName = groupName;
                        con.IsEditable = item.EALName != "Title";
                        this.Add(con);
                    }
                }
            }
            // Saved values are applied only when both lists loaded with items. Otherwise the rows
            // keep their default values, or there are no rows at all.
            if (_defaultProcedureList != null && _defaultProcedureList.Any() && _procedureList != null && _procedureList.Any())
            {
                Items.ToList().ForEach(x =>
                {
                    // Only the first saved entry with the same title and name is used, so
                    // duplicate saved entries after it are ignored.
                    var entry = _procedureList.FirstOrDefault(y => y.ProceureTitle == x.ProceureTitle
                     && y.ProcedureName == x.ProcedureName);
                    if (entry != null)
                    {
                        x.EpaId = entry.EpaId;
                        x.IsDeleted = entry.IsDeleted;
                        x.ProcedureName = entry.ProcedureName;
                        x.ProcedureTitleId = entry.ProcedureTitleId;
                        x.ProcedureValue = entry.ProcedureValue;
                        x.VesselId = entry.VesselId;
                    }
                });
            }

            // Runs after the saved values are copied in, so every row starts from its final loaded
            // values.
            Items.ToList().ForEach(x => x.SetStartMarkDirty());

        }
        protected override void UpdateItem(ProcedureAnnexureViewModel item)
        {
            if (ValueChanged != null)
            {
                ValueChanged();
            }
        }
        public override void Cleanup()
        {
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }
            if (_lookupCodes != null)
            {
                // Clearing this list also empties the list the constructor received from its
                // caller, since both refer to the same object.
                _lookupCodes.Clear();
                _lookupCodes = null;
            }
            if (_defaultProcedureList != null)
            {
                _defaultProcedureList.Clear();
                _defaultProcedureList = null;
            }
            if (_procedureList != null)
            {
                _procedureList.Clear();
                _procedureList = null;
            }
            // Cleanups section.
            base.Cleanup();

        }
        #endregion
    }
}
