/*
 * ReportManager is the COM-facing report generator. A caller configures an instance with the
 * setters, then calls PrintPart. PrintPart hands the part, program and database identifiers to
 * CyrinoDataSourceDynamic and loads the template file. It then either prints the report, shows a
 * preview or exports a file, depending on the stored output type. Every failure is shown through
 * ErrorManager and turned into a false return, so callers only ever receive a bool. The three
 * private fields are the shared state; they keep their values across PrintPart calls on the same
 * instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

using TorleTroShared;
using System.Runtime.InteropServices;

namespace AlteNia
{
    /// <summary>
    /// Cyrino standard report manager.
    /// </summary>
    [ProgId("AlteNia.ReportManager")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E95B40F6-887F-46fb-82F3-7311621F42E3")]
    public class ReportManager : IReportManager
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
        public bool PrintPart(
            int PartId,
            short CPIndex,
            short DBIndex,
            string DBName,
            short[] measureIndex,
            short[] groupIndex,
            string templatePath)
        {
            XtraReport report;
            Type[] parameterTypes;
            object[] parameters;
            bool loadParameters;

            try
            {

                // Disable error messages to prevent recursive calls
                // from data lib
                ErrorManager.ShowMessageBox = false;

                // Null index arrays are rejected here, before the GetType calls below. A null
                // DBName is not checked, so its GetType call throws and the catch block reports
                // it.
                if (null == measureIndex || null == groupIndex)
                {
                    ErrorManager.ErrorBox(LocaleManager.LoadString("NoCoordinateData"));
                    return false;
                }

                // Recupero dati dalla libreria di acquisizione
                LocaleManager.SetCurrentCulture();
                // The type array and the value array are matched by position, so both must keep
                // the same order: PartId, CPIndex, DBIndex, DBName, measureIndex, groupIndex.
                parameterTypes = new Type[6];
                parameterTypes[0] = PartId.GetType();
                parameterTypes[1] = CPIndex.GetType();
                parameterTypes[2] = DBIndex.GetType();
                parameterTypes[3] = DBName.GetType();
                parameterTypes[4] = measureIndex.GetType();
                parameterTypes[5] = groupIndex.GetType();
                parameters = new object[6];
                parameters[0] = PartId;
                parameters[1] = CPIndex;
                parameters[2] = DBIndex;
                parameters[3] = DBName;
                parameters[4] = measureIndex;
                parameters[5] = groupIndex;
                // The data source is initialised before the template is loaded, so a data failure
                // is reported even when the template would also be unusable.
                loadParameters = CyrinoDataSourceDynamic.Initialize(parameterTypes, parameters, templatePath);
                if (!loadParameters)
                {
                    ErrorManager.ErrorBox(LocaleManager.LoadString("NoDataDBCommunicationError"));
                    return false;
                }

                // Create report building object

                if (templatePath == string.Empty)
                {
                    ErrorManager.ErrorBox(new FileLoadException(LocaleManager.LoadString("NoReportFile")));
                    return false;
                }

                report = XtraReport.FromFile(templatePath, true);
                // The template must deserialize into a CyrinoBaseReport subclass. Any other
                // XtraReport layout is rejected without being output.
                if (!(report is CyrinoBaseReport))
                {
                    ErrorManager.ErrorBox(LocaleManager.LoadString("UnknownTemplateFormat"));
                    return false;
                }

                // Only Preview and Printer can run without a file path. For example, OutputType
                // PDF with a null or empty OutputPath stops here and returns false.
                if ((OutputPath == null || OutputPath == string.Empty) && OutputType != OutputType.Preview && OutputType != OutputType.Printer)
                {
                    ErrorManager.ErrorBox(LocaleManager.LoadString("OutputPathNotSet"));
                    return false;
                }

                // If SetOutputType was never called, the field holds the enum's default value,
                // Printer, so this branch prints.
                switch (OutputType)
                {
                    case OutputType.Printer:
                        // A printer name that was never set is null, not empty, so it is not
                        // caught by this check.
                        if (PrinterName == string.Empty)
                        {
                            ErrorManager.ErrorBox(LocaleManager.LoadString("PrinterNameNoSet"));
                            return false;
                        }
                        ReportPrintTool printTool = new ReportPrintTool(report);
                        printTool.Print(PrinterName);
                        break;
                    case OutputType.Preview:
                        report.ShowPreviewDialog();
                        break;
                    case OutputType.PDF:
                        report.ExportToPdf(OutputPath);
                        break;
                    case OutputType.HTML:
                        report.ExportToHtml(OutputPath);
                        break;
                    case OutputType.MHT:
                        report.ExportToMht(OutputPath);
                        break;
                    case OutputType.XLS:
                        report.ExportToXls(OutputPath);
                        break;
                    case OutputType.XLSX:
                        report.ExportToXlsx(OutputPath);
                        break;
                    case OutputType.CSV:
                        report.ExportToCsv(OutputPath);
                        break;
                    case OutputType.TXT:
                        report.ExportToText(OutputPath);
                        break;
                    case OutputType.Image:
                        report.ExportToImage(OutputPath);
                        break;
                    // This is reached only when OutputType holds an integer that is not a defined
                    // member, for example a raw value passed in through COM.
                    default:
                        ErrorManager.ErrorBox(LocaleManager.LoadString("OutputTypeNoSet"));
                        return false;
                }
                

            }
            catch (Exception ex)
            {
                // Exceptions from data loading, template loading, printing or export all end up
                // here and become a false result.
                ErrorManager.ErrorBox(ex);
                return false;
            }
            // True only means that output was sent or written without an exception.
            return true;
        }

        /// <summary>
        /// Output type.
        /// </summary>
        /// <param name="outputType"></param>
        public void SetOutputType(OutputType outputType)
        {
            // The value is only stored here. It is checked and used when PrintPart next runs.
            OutputType = outputType;
        }
        /// <summary>
        /// Output file path.
        /// </summary>
        /// <param name="filePath"></param>
        public void SetOutputPath(string filePath)
        {
            // The path is not validated when it is set. PrintPart rejects a missing path only for
            // file-based output types.
            OutputPath = filePath;
        }
        /// <summary>
        /// Printer dialog name.
        /// </summary>
        /// <param name="printerName"></param>
        public void SetPrinterName(string printerName)
        {
            // The stored name is passed to ReportPrintTool.Print when the output type is Printer.
            PrinterName = printerName;
        }

        /// <summary>
        /// Param value.
        /// </summary>
        /// <param name="paramId"></param>
        /// <param name="paramValue"></param>
        public void SetFlowControlParam(int paramId, string paramValue)
        {
            // The parameter goes straight to CyrinoDataSourceDynamic and is not kept on this
            // instance, so it has no effect on this object's fields.
            CyrinoDataSourceDynamic.SetAdditionalParameter(paramId, paramValue);
        }

        /// <summary>
        /// Output file path.
        /// </summary>
        private string OutputPath;
        /// <summary>
        /// Printer dialog name.
        /// </summary>
        private string PrinterName;
        /// <summary>
        /// Selected Output Type.
        /// </summary>
        private OutputType OutputType;

    }
}
