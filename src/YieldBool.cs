/*
 * A Unity yield instruction that keeps a coroutine suspended until Value is set to true; it also
 * converts implicitly to that bool.
 */
using UnityEngine;

namespace Briveria.Platform
{
    public class YieldBool : CustomYieldInstruction
    {
        public bool Value = false;

        public override bool keepWaiting
        {
            get
            {
                return !Value;
            }
        }

        public static implicit operator bool(YieldBool boolRef)
        {
            return boolRef.Value;
        }
    }
}
