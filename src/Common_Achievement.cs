/*
 * Sets a Steam achievement by its API name and then calls StoreStats to save it.
 */
using Steamworks;

/// <summary>
/// Steamの実績クラス
/// </summary>
public static class Common_Achievement
{
    // 実績を解放して保存する
    public static void UnlockAchievement(string apiName)
    {
        SteamUserStats.SetAchievement(apiName);
        SteamUserStats.StoreStats();
    }
}
