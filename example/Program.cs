/*
 * Reads the command-line arguments into a new ReportManager's settings, then makes a single
 * PrintPart call and writes its result to the console. All settings, flow control parameters
 * included, are made before that call.
 */
using System;
using System.Diagnostics;
using System.Linq;
using AlteNia;

namespace Example
{
    /// <summary>
    /// Does the measuring program's part.
    /// Arguments: OUTPUTTYPE TARGET TEMPLATE DATABASE PARTID CPINDEX MEASURES GROUPS [ID=VALUE ...]
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            IReportManager reportManager = new ReportManager();
            reportManager.SetOutputType((OutputType)Enum.Parse(typeof(OutputType), args[0], true));
            reportManager.SetOutputPath(args[1]);
            // The same TARGET argument is set as both output path and printer name.
            reportManager.SetPrinterName(args[1]);
            // A split count of 2 cuts only at the first '=', so "5=A=B" gives id 5 and value
            // "A=B". Parameters start at argument 9.
            foreach (string[] idValue in args.Skip(8).Select(parameter => parameter.Split(new char[] { '=' }, 2)))
            {
                reportManager.SetFlowControlParam(int.Parse(idValue[0]), idValue[1]);
            }
            short[] measureIndex = args[6].Split(',').Select(short.Parse).ToArray();
            short[] groupIndex = args[7].Split(',').Select(short.Parse).ToArray();
            Console.WriteLine(reportManager.PrintPart(int.Parse(args[4]), short.Parse(args[5]), 0, args[3], measureIndex, groupIndex, args[2]));
        }
    }
}
