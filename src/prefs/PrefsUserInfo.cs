/*
 * Saved player counters vit, star and coin, stored as plain fields.
 */
using UnityEngine;
namespace prefs
{
    public class PrefsUserInfo
    {
        public int vit;
        public int star;//星星
        public int coin; //金币
    }
}
