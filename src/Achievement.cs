/// <summary>
/// An achievement as set in the scene; id is the games service's id.
/// </summary>
[System.Serializable]
public class Achievement
{
    public int id;
}
