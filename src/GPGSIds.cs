/*
 * Holds the leaderboard identifier strings as compile-time constants, one per leaderboard, for
 * passing to leaderboard calls.
 */
using UnityEngine;

public static class GPGSIds {
public const string leaderboard_total_kamas = "YOUR_LEADERBOARD_ID_TOTAL_KAMAS";
public const string leaderboard_waves_completed = "YOUR_LEADERBOARD_ID_WAVES_COMPLETED";
public const string leaderboard_completion = "YOUR_LEADERBOARD_ID_COMPLETION";
public const string leaderboard_best_score = "YOUR_LEADERBOARD_ID_BEST_SCORE";
}
