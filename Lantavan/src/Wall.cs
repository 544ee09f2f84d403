/*
 * Places a wall between two neighbouring field cells and marks the facing side on both slots, or
 * destroys itself when either cell is not a slot.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    public bool h;
    public GameObject vSprite;
    public GameObject hSprite;
    public int x = 4;
    public int y = 3;

    public float initScale = 0.67f;

    public void Initialize()
    {
        if (hSprite != null)
        {
            hSprite.SetActive(h);
        }
        if (vSprite != null)
        {
            vSprite.SetActive(!h);
        }

        gameObject.transform.localScale = new Vector3(initScale, initScale, initScale);
        // Horizontal walls sit between (x, y) and (x, y + 1): with x=4, y=3 the cells checked are
        // (4,3) and (4,4).
        if (h)
        {
            if (FieldAssistant.main.field.slots[x, y] && FieldAssistant.main.field.slots[x, y + 1])
            {
                FieldAssistant.main.GetNearSlot(x, y, Side.Top).SetWall(Side.Bottom);
                FieldAssistant.main.GetSlot(x, y).SetWall(Side.Top);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        if (!h)
        {
            // Vertical walls pair (x, y) with (x + 1, y), and each slot gets the side that faces
            // the other.
            if (FieldAssistant.main.field.slots[x, y] && FieldAssistant.main.field.slots[x + 1, y])
            {
                FieldAssistant.main.GetNearSlot(x, y, Side.Right).SetWall(Side.Left);
                FieldAssistant.main.GetSlot(x, y).SetWall(Side.Right);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
