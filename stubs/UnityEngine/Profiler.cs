// Plain stand-in for the game engine's memory profiler: figures from the .NET runtime.
using System;

namespace UnityEngine
{
    public static class Profiler
    {
        public static long usedHeapSize => GC.GetTotalMemory(false);
        public static long GetTotalAllocatedMemory() => GC.GetTotalMemory(false);
        public static long GetTotalReservedMemory() => Environment.WorkingSet;
        public static long GetTotalUnusedReservedMemory() => Math.Max(0L, GetTotalReservedMemory() - GetTotalAllocatedMemory());
        public static long GetMonoHeapSize() => GC.GetGCMemoryInfo().HeapSizeBytes;
        public static long GetMonoUsedSize() => GC.GetTotalMemory(false);
    }
}
