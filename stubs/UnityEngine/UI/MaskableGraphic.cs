// Stand-in for UnityEngine.UI.MaskableGraphic: a Graphic that a mask can clip.
namespace UnityEngine.UI
{
    /// <summary>
    /// A graphic that can be masked.
    /// </summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
