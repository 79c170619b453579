/*
 * Hands out process-wide, thread-safe increasing numbers for FT packets and requests; the counters
 * are static, so all callers share one sequence each.
 */
using System.Threading;

namespace Configurator.Communication.Brirenex
{
    /// <summary>
    /// Contains common methods and fields for FT communication
    /// </summary>
    public static class CommonFt
    {
        private static uint PacketCounter = 0;
        private static uint RequestCounter = 0;

        public static ushort GetNextPacketSequenceNr()
        {
            // The shared counter is uint, but the cast keeps only its low 16 bits, so the first
            // call returns 1 and after 65535 the sequence restarts at 0 (counter 65536 gives 0).
            return (ushort)Interlocked.Increment(ref PacketCounter);
        }

        public static uint GetNextRequestId()
        {
            return Interlocked.Increment(ref RequestCounter);
        }
    }
}
