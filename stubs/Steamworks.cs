// Steam の代役（stand-in for Steamworks' user stats）：Steam はこのマシンに無いため、
// 実績を付ける呼び出しと統計を保存する呼び出しだけを持ち、保存された実績を覚えておく。
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        private static readonly HashSet<string> set_ = new HashSet<string>();
        // StoreStats で保存された実績（起動プログラムが画面に出す）
        public static readonly SortedSet<string> Stored = new SortedSet<string>();

        /// <summary>
        /// Always true here; Steamworks returns false for an unknown achievement.
        /// </summary>
        public static bool SetAchievement(string name)
        {
            set_.Add(name);
            return true;
        }

        public static bool StoreStats()
        {
            Stored.UnionWith(set_);
            return true;
        }
    }
}
