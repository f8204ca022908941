/// <summary>
/// Event types for LORVEVIK_ButtonBase.RegisterEvent.
/// </summary>
public class LORVEVIK_Type
{
    public const int CLICK_UP = 3;
}
