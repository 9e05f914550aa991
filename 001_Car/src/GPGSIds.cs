/// <summary>
/// Holds constant identifier strings for achievements, quests, an event and a leaderboard in one
/// static class, so other code refers to each by name. Because they are const, each value is copied
/// into the calling code at compile time, so changing one needs a rebuild of its users.
/// </summary>
public static class GPGSIds {
    /// <summary>
    /// The entries are not in numeric order. Order does not matter, because each constant is used
    /// by its name.
    /// </summary>
    public const string achievement_achivement_2 = "YOUR_ACHIEVEMENT_2_ID";
    public const string quest_complete_3_races = "YOUR_QUEST_COMPLETE_3_RACES_ID";
    public const string event_races_completed = "YOUR_EVENT_RACES_COMPLETED_ID";
    public const string achievement_achivement_1 = "YOUR_ACHIEVEMENT_1_ID";
    public const string leaderboard_map_1_leaderboard = "YOUR_LEADERBOARD_MAP_1_ID";
    public const string achievement_achivement_3 = "YOUR_ACHIEVEMENT_3_ID";
    public const string achievement_achivement_4 = "YOUR_ACHIEVEMENT_4_ID";
    public const string achievement_achivement_5 = "YOUR_ACHIEVEMENT_5_ID";
    public const string quest_complete_5_races_today = "YOUR_QUEST_COMPLETE_5_RACES_TODAY_ID";
    public const string achievement_race_complete_1_race = "";
    public const string achievement_race_complete_25_race = "";
    public const string achievement_race_complete_100_race = "";
    public const string quest_race_complete_sprint_race = "";
    public const string quest_race_complete_timeCh_race = "";
    public const string quest_race_complete_speedTrap_race = "";
}
