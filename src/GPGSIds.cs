/// <summary>
/// Holds string constants under achievement and leaderboard names: twenty-three achievement entries
/// and one leaderboard entry, leaderboard_highscore. Several families come in numbered tiers, such
/// as untouchable 50, 100 and 500, combo_master 50, 100 and 500, scavenger 50, 250 and 500,
/// the_killer 100 to 5000, and total_kills 100 to 10000. Because they are const, the C# compiler
/// copies each value into every caller at compile time, so code that reads a changed value must be
/// rebuilt to see the new one.
/// </summary>
public static class GPGSIds
{
  public const string achievement_untouchable_500 = "<achievement_untouchable_500_id>";
  public const string achievement_the_killer_500 = "<achievement_the_killer_500_id>";
  public const string achievement_total_kills_100 = "<achievement_total_kills_100_id>";
  public const string achievement_combo_master_100 = "<achievement_combo_master_100_id>";
  public const string achievement_the_killer_100 = "<achievement_the_killer_100_id>";
  public const string achievement_untouchable_50 = "<achievement_untouchable_50_id>";
  public const string achievement_scavenger_500 = "<achievement_scavenger_500_id>";
  public const string achievement_total_kills_5000 = "<achievement_total_kills_5000_id>";
  public const string achievement_combo_master_500 = "<achievement_combo_master_500_id>";
  public const string achievement_combo_master_50 = "<achievement_combo_master_50_id>";
  public const string leaderboard_highscore = "<leaderboard_highscore_id>";
  public const string achievement_the_killer_5000 = "<achievement_the_killer_5000_id>";
  public const string achievement_scavenger_250 = "<achievement_scavenger_250_id>";
  public const string achievement_zombie_rain = "<achievement_zombie_rain_id>";
  public const string achievement_zombie_killer_100 = "<achievement_zombie_killer_100_id>";
  public const string achievement_zombie_alive = "<achievement_zombie_alive_id>";
  public const string achievement_total_kills_1000 = "<achievement_total_kills_1000_id>";
  public const string achievement_scavenger_50 = "<achievement_scavenger_50_id>";
  public const string achievement_untouchable_100 = "<achievement_untouchable_100_id>";
  public const string achievement_spray_boy = "<achievement_spray_boy_id>";
  public const string achievement_total_kills_10000 = "<achievement_total_kills_10000_id>";
  public const string achievement_the_killer_1000 = "<achievement_the_killer_1000_id>";
  public const string achievement_zombie_killer_50 = "<achievement_zombie_killer_50_id>";
  public const string achievement_monster_slayer = "<achievement_monster_slayer_id>";
}
