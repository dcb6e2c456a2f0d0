/*
 * An empty static class with no members or behaviour.
 */
using UnityEngine;

namespace Briveria.Platform
{
    public static class PlatformDebug
    {
    }
}
