/// <summary>
/// The pooled lightning effect.
/// </summary>
public class Lightning : PoolableMonoBehaviour
{
}
