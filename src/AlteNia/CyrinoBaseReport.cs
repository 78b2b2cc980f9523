using DevExpress.XtraReports.UI;

namespace AlteNia
{
    /// <summary>
    /// Base class of the report templates, bound to the part data.
    /// </summary>
    public class CyrinoBaseReport : XtraReport
    {
        public CyrinoBaseReport()
        {
            // Takes the data of the last successful Initialize; null before any.
            DataSource = CyrinoDataSourceDynamic.DataSource;
        }
    }
}
