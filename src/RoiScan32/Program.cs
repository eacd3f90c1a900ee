/*
 * Entry point that passes every argument to the shared elevated launcher.
 */
using RoiScan;

namespace RoiScan32
{
    class Program
    {
        static void Main(string[] args)
        {
            //Run Cscript
            RoiScanCommon.Run(args);
        }
    }
}
