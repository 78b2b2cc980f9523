// Stand-in for the measuring program's acquisition library: reads a part's measures
// from a database file, a DataSet saved as XML with a table Measure.
using System.Data;

namespace CyrinoAcquisition
{
    public static class PartData
    {
        /// <summary>Measures of a part and control program in the given measures and groups; dbIndex is unused.</summary>
        public static DataSet GetPartData(int partId, short cpIndex, short dbIndex, string dbName, short[] measureIndex, short[] groupIndex)
        {
            DataSet database = new DataSet();
            database.ReadXml(dbName);
            DataTable measures = database.Tables["Measure"];
            DataTable selected = measures.Clone();
            string filter = string.Format(
                "PartId = '{0}' AND CPIndex = '{1}' AND MeasureIndex IN ('{2}') AND GroupIndex IN ('{3}')",
                partId, cpIndex, string.Join("','", measureIndex), string.Join("','", groupIndex));
            foreach (DataRow row in measures.Select(filter))
            {
                selected.ImportRow(row);
            }
            DataSet result = new DataSet();
            result.Tables.Add(selected);
            return result;
        }
    }
}
