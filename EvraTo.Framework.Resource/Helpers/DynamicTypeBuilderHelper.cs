/*
 * Builds row objects for a grid whose columns are known only at run time. CreateRows collects one
 * property name and type per column, and CreateType emits a class with those properties into a
 * shared dynamic module. The field/value items are then grouped by RowIndex, one instance per
 * group. Items are read by reflection, so any type with FieldName, FieldValue and RowIndex
 * properties or fields works. Each call emits a new type, and the assembly uses Run access, so
 * emitted types stay loaded for the life of the process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Resource.Helpers
{
    /// <summary>
    /// Builds grid rows for columns known only at run time: a class is emitted with one property
    /// per column (named by the column's bound member, typed by its DataType), and RowIndex on
    /// request, and one object of it is made per row of the field/value data.
    /// </summary>
    public static class DynamicTypeBuilderHelper
    {
        private const string RowIndexName = "RowIndex";

        /// <summary>
        /// A single module shared by all calls; it also serves as the lock object in CreateType.
        /// </summary>
        private static readonly ModuleBuilder Module = AssemblyBuilder
            .DefineDynamicAssembly(new AssemblyName("EvraTo.Framework.Resource.DynamicRows"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("EvraTo.Framework.Resource.DynamicRows");

        /// <summary>
        /// A counter that makes each emitted type name unique, as in DynamicRow1, DynamicRow2 and
        /// so on; it is only changed under the lock.
        /// </summary>
        private static int _typeCount;

        /// <summary>
        /// Makes the rows: the data are items with FieldName, FieldValue and RowIndex members; each
        /// distinct RowIndex gives one row whose properties take the values of its fields.
        /// </summary>
        public static IList CreateNewObject(IList<GridViewDataColumn> columns, IEnumerable data)
        {
            return CreateRows(columns, data, false);
        }

        /// <summary>
        /// Makes the rows as <see cref="CreateNewObject"/> does, each also carrying its RowIndex.
        /// </summary>
        public static IList CreateNewObjectWithRowIndex(IList<GridViewDataColumn> columns, IEnumerable data)
        {
            return CreateRows(columns, data, true);
        }

        private static IList CreateRows(IList<GridViewDataColumn> columns, IEnumerable data, bool withRowIndex)
        {
            // Keys are compared ordinally, so names that differ only in case become separate
            // properties.
            var properties = new Dictionary<string, Type>(StringComparer.Ordinal);
            foreach (GridViewDataColumn column in columns ?? new List<GridViewDataColumn>())
            {
                string name = GetMemberName(column);
                // Columns with no usable name are skipped, and a repeated name keeps the type of
                // its first column.
                if (!string.IsNullOrWhiteSpace(name) && !properties.ContainsKey(name))
                {
                    // A column bound to RowIndex is always typed int? so it can take the group
                    // key; a column with no DataType gets object.
                    properties.Add(name, name == RowIndexName ? typeof(int?) : column.DataType ?? typeof(object));
                }
            }

            // The RowIndex property is added only when requested and only if no column has already
            // supplied it.
            if (withRowIndex && !properties.ContainsKey(RowIndexName))
            {
                properties.Add(RowIndexName, typeof(int?));
            }

            Type rowType = CreateType(properties);
            var rows = new ObservableCollection<object>();
            // An item that lacks a member yields null for it. A FieldName that is not a string
            // becomes null, and that field is dropped below.
            var fields = (data ?? new object[0]).Cast<object>().Select(item => new
            {
                Name = ReadMember(item, "FieldName") as string,
                Value = ReadMember(item, "FieldValue"),
                RowIndex = ToNullableInt(ReadMember(item, RowIndexName))
            });
            // Groups are ordered by RowIndex ascending. Items whose RowIndex is null or unreadable
            // form one group, which sorts first because null compares lowest.
            foreach (var row in fields.GroupBy(field => field.RowIndex).OrderBy(group => group.Key))
            {
                object instance = Activator.CreateInstance(rowType);
                // RowIndex is set only when the type has it, meaning a column was bound to it or
                // withRowIndex was true.
                rowType.GetProperty(RowIndexName)?.SetValue(instance, row.Key, null);
                // Fields that name no column are dropped. When two items of one row share a name,
                // the later one overwrites the earlier.
                foreach (var field in row.Where(f => f.Name != null && properties.ContainsKey(f.Name) && f.Name != RowIndexName))
                {
                    PropertyInfo property = rowType.GetProperty(field.Name);
                    property.SetValue(instance, ConvertValue(field.Value, property.PropertyType), null);
                }

                rows.Add(instance);
            }

            return rows;
        }

        private static string GetMemberName(GridViewDataColumn column)
        {
            string path = column.DataMemberBinding?.Path?.Path;
            // A path such as "Vessel.Name" or "Items[0]" cannot be a property name, so the
            // column's UniqueName, or else its Name, is used instead. A plain path such as
            // "Amount" is used as it stands.
            return string.IsNullOrWhiteSpace(path) || path.Contains(".") || path.Contains("[") ? column.UniqueName ?? column.Name : path;
        }

        private static Type CreateType(IDictionary<string, Type> properties)
        {
            // The lock ensures two calls never get the same number and never define types in the
            // module at the same time.
            lock (Module)
            {
                // The type is public so that reflection and bindings can reach its properties.
                TypeBuilder type = Module.DefineType("DynamicRow" + (++_typeCount).ToString(CultureInfo.InvariantCulture), TypeAttributes.Public | TypeAttributes.Class);
                foreach (KeyValuePair<string, Type> property in properties)
                {
                    AddProperty(type, property.Key, property.Value);
                }

                // Finishes the type; no members can be added to it afterwards.
                return type.CreateType();
            }
        }

        private static void AddProperty(TypeBuilder type, string name, Type propertyType)
        {
            // Each value lives in a private backing field named with a leading underscore; the
            // accessors below only load and store it.
            FieldBuilder field = type.DefineField("_" + name, propertyType, FieldAttributes.Private);
            PropertyBuilder property = type.DefineProperty(name, PropertyAttributes.None, propertyType, null);
            // Public, SpecialName and HideBySig give the accessors the same shape that ordinary C#
            // property accessors have.
            const MethodAttributes accessor = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;

            MethodBuilder getter = type.DefineMethod("get_" + name, accessor, propertyType, Type.EmptyTypes);
            ILGenerator get = getter.GetILGenerator();
            get.Emit(OpCodes.Ldarg_0);
            get.Emit(OpCodes.Ldfld, field);
            get.Emit(OpCodes.Ret);

            MethodBuilder setter = type.DefineMethod("set_" + name, accessor, null, new[] { propertyType });
            ILGenerator set = setter.GetILGenerator();
            set.Emit(OpCodes.Ldarg_0);
            set.Emit(OpCodes.Ldarg_1);
            set.Emit(OpCodes.Stfld, field);
            set.Emit(OpCodes.Ret);

            property.SetGetMethod(getter);
            property.SetSetMethod(setter);
        }

        private static object ReadMember(object item, string name)
        {
            // A property is tried first, then a public field. A property that returns null also
            // falls back to a field of the same name.
            return item?.GetType().GetProperty(name)?.GetValue(item, null) ?? item?.GetType().GetField(name)?.GetValue(item);
        }

        private static int? ToNullableInt(object value)
        {
            if (value == null)
            {
                return null;
            }

            int result;
            // Values are parsed as text, so 3, 3L and "3" all give 3. "3.5" or "x" give null and
            // join the null group.
            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : null;
        }

        private static object ConvertValue(object value, Type type)
        {
            // A value already of the property type is stored as it is, as is any value for an
            // object property.
            if (value == null || type == typeof(object) || type.IsInstanceOfType(value))
            {
                return value;
            }

            // Nullable types convert through their underlying type, so "12" for an int? property
            // becomes 12.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                // A failed conversion stores a default: 0 for int, null for int? (CreateInstance
                // of a Nullable type gives null), and null for reference types.
                return target.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
