/*
 * Asynchronously polls a condition, yielding between checks, until it returns true.
 */
using System;
using System.Threading.Tasks;

namespace Briveria.Platform
{
    public static class TaskUtils
    {
        public static async Task WaitUntil(Func<bool> condition)
        {
            while (condition() == false)
                await Task.Yield();
        }
    }
}
