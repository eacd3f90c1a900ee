/*
 * Starts the Windows script host elevated with the caller's arguments and blocks until it exits.
 * The arguments are joined back into one command line. If that line contains the logging switch,
 * each step is appended with a timestamp to a log file next to the executable. The static flag
 * stays on for any later calls in the same process.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace RoiScan
{
    public static class RoiScanCommon
    {
        /// <summary>
        /// Set once the logging switch is seen and never cleared afterwards.
        /// </summary>
        private static bool bLog;

        // run cscript elevated with the given arguments
        public static void Run(string[] args)
        {
            if (args == null || args.Length < 1)
            {
                // Logging has not been switched on yet at this point, so this message is not
                // written.
                WriteData("Invalid Arguments");
                return;
            }
            // Arguments containing spaces are quoted to stay one token, e.g. {"a b", "c"} becomes
            // "\"a b\" c".
            string fileArg = string.Join(" ", Array.ConvertAll(args, a => a.Contains(" ") ? "\"" + a + "\"" : a));

            // The match needs the trailing space, so the switch counts only when another argument
            // follows it.
            if (fileArg.ToLower().Contains("/roiexelog "))
            {
                bLog = true;
            }

            WriteData("fileArg: " + fileArg);

            // get current working directory
            string fileworkingDirectoryPath = Directory.GetCurrentDirectory();
            WriteData("fileworkingDirectoryPath: " + fileworkingDirectoryPath);

            try
            {
                using (var process = new Process())
                {
                    process.EnableRaisingEvents = true;
                    // cli options
                    process.StartInfo.FileName = "cscript";
                    process.StartInfo.Arguments = fileArg;
                    process.StartInfo.UseShellExecute = true;
                    // The "runas" verb needs shell execution to request elevation.
                    process.StartInfo.Verb = "runas";
                    process.StartInfo.WorkingDirectory = fileworkingDirectoryPath;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.Start();
                    process.WaitForExit();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #region Private

        // Logging
        private static void WriteData(string str)
        {
            if (bLog)
            {
                string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RoiScan.log");
                // The timestamp is joined straight onto the message with no separator.
                str = DateTime.Now.ToString() + str + Environment.NewLine;
                File.AppendAllText(filePath, str);
            }
        }
        #endregion
    }
}
