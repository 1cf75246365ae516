/*
 * Entry point that creates the single-instance manager, keeps it in a static property and runs it
 * with the process arguments.
 */
using System;

namespace Garnovo
{
    public static class Startup
    {
        public static SingleInstanceManager SingleInstanceManager { get; private set; }

        [STAThread]
        private static void Main(string[] args)
        {
            SingleInstanceManager = new SingleInstanceManager();
            SingleInstanceManager.Run(args);
        }
    }
}
