using UnityEngine;

/// <summary>
/// The board's touch input: dragging a chip onto a neighbour asks the session to swap them. Nothing is
/// taken while the component is disabled, while LockGameControl holds or while MatchMediator.InputStop
/// holds.
/// </summary>
public class ControlAssistant : MonoBehaviour
{
    public static ControlAssistant main;

    /// <summary>
    /// Set by the tutorial and its tips; while true the player cannot act on the board.
    /// </summary>
    public static bool LockGameControl;

    private Slot _pressed;
    private Vector3 _pressPosition;

    private void Awake()
    {
        main = this;
    }

    /// <summary>
    /// Screen layout of the board: square cells of CellSize() pixels, cell (0, 0) at the screen's bottom
    /// left corner (the screen origin), x to the right and y upwards, so cell (x, y) covers the pixels
    /// [x * size, (x + 1) * size) by [y * size, (y + 1) * size). The board fills the screen's width.
    /// </summary>
    public static int CellSize()
    {
        return Screen.width / FieldAssistant.main.field.width;
    }

    private void Update()
    {
        if (LockGameControl || MatchMediator.InputStop)
        {
            _pressed = null;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            _pressPosition = Input.mousePosition;
            int size = CellSize();
            _pressed = FieldAssistant.main.GetSlot(Mathf.FloorToInt(_pressPosition.x / size), Mathf.FloorToInt(_pressPosition.y / size));
        }

        if (!Input.GetMouseButtonUp(0) || _pressed == null) { return; }

        Slot pressed = _pressed;
        _pressed = null;

        // A drag shorter than half a cell is a tap, not a swap; otherwise its main direction picks the neighbour.
        float dx = Input.mousePosition.x - _pressPosition.x;
        float dy = Input.mousePosition.y - _pressPosition.y;
        float half = CellSize() * 0.5f;
        if (Mathf.Abs(dx) < half && Mathf.Abs(dy) < half) { return; }

        Side side = (Mathf.Abs(dx) >= Mathf.Abs(dy)) ? ((dx > 0) ? Side.Right : Side.Left) : ((dy > 0) ? Side.Top : Side.Bottom);
        SessionAssistant.main.Swap(pressed, side);
    }
}
