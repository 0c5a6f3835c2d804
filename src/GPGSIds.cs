/*
 * Gathers leaderboard and achievement identifier strings as compile-time constants, so callers
 * pass a named field instead of typing the raw string.
 */
using UnityEngine;

/// <summary>
/// Because these are const, each value is copied into calling code at compile time, so changing a
/// string here needs a rebuild of every assembly that reads it.
/// </summary>
public static class GPGSIds
{
  /// <summary>
  /// Leaderboard and achievement fields are interleaved rather than grouped by prefix; each
  /// trailing comment gives the field's short name.
  /// </summary>
  public const string leaderboard_ship_landing = "LEADERBOARD_SHIP_LANDING_ID";  // ship_landing
  public const string leaderboard_fast_carrier_landing = "LEADERBOARD_FAST_CARRIER_LANDING_ID";  // fast_carrier_landing
  public const string achievement_chief_petty_officer = "ACHIEVEMENT_CHIEF_PETTY_OFFICER_ID";  // chief_petty_officer
  public const string leaderboard_transport = "LEADERBOARD_TRANSPORT_ID";  // transport
  public const string leaderboard_train_landing = "LEADERBOARD_TRAIN_LANDING_ID";  // train_landing
  public const string achievement_fleet_command_master_chief_petty_officer = "ACHIEVEMENT_FLEET_COMMAND_MASTER_CHIEF_PETTY_OFFICER_ID";  // fleet_command_master_chief_petty_officer
  public const string leaderboard_slalom = "LEADERBOARD_SLALOM_ID";  // slalom
  public const string achievement_senior_chief_petty_officer = "ACHIEVEMENT_SENIOR_CHIEF_PETTY_OFFICER_ID";  // senior_chief_petty_officer
  public const string achievement_petty_officer_second_class = "ACHIEVEMENT_PETTY_OFFICER_SECOND_CLASS_ID";  // petty_officer_second_class
  public const string achievement_petty_officer_first_class = "ACHIEVEMENT_PETTY_OFFICER_FIRST_CLASS_ID";  // petty_officer_first_class
  public const string achievement_master_chief_petty_officer = "ACHIEVEMENT_MASTER_CHIEF_PETTY_OFFICER_ID";  // master_chief_petty_officer
  public const string achievement_petty_officer_third_class = "ACHIEVEMENT_PETTY_OFFICER_THIRD_CLASS_ID";  // petty_officer_third_class
}
