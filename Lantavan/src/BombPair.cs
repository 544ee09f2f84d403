/// <summary>
/// The two bombs being combined, handed to a mix effect.
/// </summary>
public class BombPair
{
}
