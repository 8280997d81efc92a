/// <summary>
/// State carried across scenes: the level's direction, the platform side and the selected train.
/// </summary>
public static class Global
{
    public static bool reverse;
    public static bool right;
    public static int TrainSelect;
}
