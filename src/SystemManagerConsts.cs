/*
 * Holds the user index treated as the main user throughout.
 */
namespace Briveria.Platform
{
    public static class SystemManagerConsts
    {
        public const int MainUserIndex = 0;
    }
}
