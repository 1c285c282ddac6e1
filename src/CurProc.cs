using System;

namespace SpiEepromFlasher
{
    static class CurProc
    {
        public static void Exit()
        {
            Environment.Exit(0);
        }
    }
}
