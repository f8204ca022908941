/// <summary>
/// Easing curves over t from 0 to 1.
/// </summary>
public class LORVEVIK_EaseType
{
    public static float CubicEaseOut(float t)
    {
        return 1 - (1 - t) * (1 - t) * (1 - t);
    }
}
