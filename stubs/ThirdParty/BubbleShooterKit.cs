// Stand-in for the BubbleShooterKit template's GameExternalInterface (the final-goal reward dialog; that kit is not part of this game).
using UnityEngine;

namespace BubbleShooterKit
{
    public static class GameExternalInterface
    {
        public static void ShowFinalGoalRewardDailog() => Debug.Log("BubbleShooterKit: ShowFinalGoalRewardDailog (no dialog in this game)");
    }
}
