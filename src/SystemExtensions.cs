/*
 * Shortcut extension methods that query an ISystem about the main user, passing
 * SystemManagerConsts.MainUserIndex as the user index to HasUser, GetUserName and GetUserImage.
 */
namespace Briveria.Platform
{
    public static class SystemExtensions
    {
        public static bool HasMainUser(this ISystem systemManager)
        {
            return systemManager.HasUser(SystemManagerConsts.MainUserIndex);
        }

        public static string GetMainUserName(this ISystem systemManager)
        {
            return systemManager.GetUserName(SystemManagerConsts.MainUserIndex);
        }

        public static UnityEngine.Texture2D GetMainUserImage(this ISystem systemManager)
        {
            return systemManager.GetUserImage(SystemManagerConsts.MainUserIndex);
        }
    }
}
