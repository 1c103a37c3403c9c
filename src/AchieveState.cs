/// <summary>
/// The player's progress on one achievement.
/// </summary>
public class AchieveState
{
    public bool obtained;
}
