using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AlteNia
{
    /// <summary>
    /// OutputTypes enum class.
    /// The enum represents all possible output
    /// types of a report.
    /// </summary>
    [Guid("1F795BC5-8A96-4946-84B4-8185251DCA56")]
    public enum OutputType
    {
        /// <summary>
        /// Printer is the implicit value 0, so a ReportManager whose SetOutputType was never called
        /// takes the Printer branch of PrintPart.
        /// </summary>
        Printer,
        Preview,
        PDF,
        HTML,
        MHT,
        XLS,
        XLSX,
        CSV,
        TXT,
        /// <summary>
        /// Values follow declaration order, from Printer = 0 to Image = 9. Callers that pass the
        /// type as an integer depend on this order, so reordering or inserting members changes what
        /// those numbers select.
        /// </summary>
        Image
    }

    /// <summary>
    /// ReportManager Interface.
    /// </summary>
    [Guid("3D88B20E-F0E3-4864-9447-A29EA873E30F")]
    public interface IReportManager
    {                
        /// <summary>
        /// Print part summary report.
        /// </summary>
        /// <param name="PartId">Part family identification number.</param>
        /// <param name="CPIndex">Control program identification number.</param>
        /// <param name="DBIndex">Database identification number.</param>
        /// <param name="DBName">Database identification name.</param>
        /// <param name="measureIndex">List of measure identification numbers.</param>
        /// <param name="groupIndex">List of group identification numbers.</param>
        /// <param name="templatePath">Path to report template.</param>
        /// <returns>true if OK</returns>
        bool PrintPart(
                int PartId, 
                short CPIndex, 
                short DBIndex, 
                string DBName,
                short[] measureIndex,
                short[] groupIndex,
                string templatePath);

        /// <summary>
        /// Printer dialog name.
        /// </summary>
        /// <param name="printName"></param>
        void SetPrinterName(string printName); 
        
        /// <summary>
        /// Output file path.
        /// </summary>
        /// <param name="filePath"></param>
        void SetOutputPath(string filePath);
        /// <summary>
        /// Output type.
        /// </summary>
        /// <param name="outputType"></param>
        void SetOutputType(OutputType outputType);

        /// <summary>
        /// Param value.
        /// </summary>
        /// <param name="paramId"></param>
        /// <param name="paramValue"></param>
        void SetFlowControlParam(int paramId, string paramValue);
    }
}
