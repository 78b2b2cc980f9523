using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace AlteNia
{
    /// <summary>
    /// Part data, loaded at run time from the acquisition library.
    /// </summary>
    public static class CyrinoDataSourceDynamic
    {
        /// <summary>Flow control parameters, kept for later reports.</summary>
        private static readonly Dictionary<int, string> AdditionalParameters = new Dictionary<int, string>();

        /// <summary>Loaded part data.</summary>
        public static DataSet DataSource { get; private set; }

        /// <summary>Load the part data with the acquisition library's GetPartData; true if it has rows.</summary>
        public static bool Initialize(Type[] parameterTypes, object[] parameters, string templatePath)
        {
            // Looked up by name at run time; null if the assembly or type is absent, which ends in
            // false.
            Type partData = Type.GetType("CyrinoAcquisition.PartData, CyrinoAcquisition");
            // parameterTypes must match the method's signature exactly, else this is null.
            MethodInfo getPartData = partData?.GetMethod("GetPartData", parameterTypes);
            if (getPartData == null)
            {
                return false;
            }
            DataSet data = (DataSet)getPartData.Invoke(null, parameters);
            // All is true on no tables too, so a DataSet without tables counts as empty.
            if (data.Tables.Cast<DataTable>().All(table => table.Rows.Count == 0))
            {
                return false;
            }
            // Added after the emptiness check, so parameters alone never count as data; throws if
            // the DataSet already has a FlowControl table.
            DataTable flowControl = data.Tables.Add("FlowControl");
            flowControl.Columns.Add("Id", typeof(int));
            flowControl.Columns.Add("Value", typeof(string));
            foreach (KeyValuePair<int, string> parameter in AdditionalParameters)
            {
                flowControl.Rows.Add(parameter.Key, parameter.Value);
            }
            // Replaced only on success; a failed call keeps the earlier data.
            DataSource = data;
            return true;
        }

        /// <summary>Add or replace a flow control parameter.</summary>
        public static void SetAdditionalParameter(int paramId, string paramValue)
        {
            // Never cleared, so every later Initialize copies all parameters set so far.
            AdditionalParameters[paramId] = paramValue;
        }
    }
}
