// Stand-in for GarnovoOrdersManager.exe, the orders-history module, which is not in this source.
// Garnovo starts it after a send and stops it on shutdown; this one only says what it is and
// waits until it is stopped.
using System;
using System.Threading;

namespace GarnovoOrdersManager
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("Zastępnik modułu GarnovoOrdersManager (historia przesyłek), uruchomiony z: " + string.Join(" ", args));
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
