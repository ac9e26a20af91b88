/// <summary>
/// Holds string constants naming ten achievements and one leaderboard; each value is its field name
/// upper-cased behind an ACHIEVEMENT_ID_ or LEADERBOARD_ID_ prefix.
/// </summary>
public static class GPGSIds
{
    public const string achievement_agent_left = "ACHIEVEMENT_ID_AGENT_LEFT";
    public const string achievement_this_is_madness = "ACHIEVEMENT_ID_THIS_IS_MADNESS";
    public const string achievement_no_longer_here = "ACHIEVEMENT_ID_NO_LONGER_HERE";
    public const string achievement_what_does_the_house_said = "ACHIEVEMENT_ID_WHAT_DOES_THE_HOUSE_SAID";
    public const string achievement_agent_lost_but = "ACHIEVEMENT_ID_AGENT_LOST_BUT";
    public const string achievement_agent_lost = "ACHIEVEMENT_ID_AGENT_LOST";
    public const string achievement_object_lost = "ACHIEVEMENT_ID_OBJECT_LOST";
    /// <summary>
    /// The only leaderboard ID sits among the achievements, so the name prefix, not the order,
    /// tells the two kinds apart.
    /// </summary>
    public const string leaderboard_top_agents = "LEADERBOARD_ID_TOP_AGENTS";
    public const string achievement_the_sky_are_red = "ACHIEVEMENT_ID_THE_SKY_ARE_RED";
    public const string achievement_my_eyes = "ACHIEVEMENT_ID_MY_EYES";
    public const string achievement_boxes = "ACHIEVEMENT_ID_BOXES";
}
