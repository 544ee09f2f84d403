using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bomb chip of every Powerup. Set off (matched, hit by another blast, or by a booster), it destroys
/// the chips its type names: SimpleBomb the 3x3 square around it, CoconutBomb the 5x5 square, LineBomb and
/// HorizontalBomb its row, VerticalBomb its column, DoubleLineBomb and CrossBomb both, ColorBomb and
/// WildBomb every chip of its colour, StrikeBomb five chips anywhere on the board.
/// </summary>
public class PowerupBomb : BaseBomb
{
    private const int _STRIKES = 5;

    public Powerup type;

    protected override string BombType
    {
        get { return type.ToString(); }
    }

    protected override string CreationSound
    {
        get { return "BombCreated"; }
    }

    public override void DestroyFromChip()
    {
        StartCoroutine(Explode());
    }

    private IEnumerator Explode()
    {
        matching = true;
        if (explosiveParticles != null) { explosiveParticles.Play(); }

        List<Slot> blast = GetBlast(chip.parentSlot.slot);
        List<Chip> hit = new List<Chip>(blast.Count);
        for (int i = 0; i < blast.Count; i++)
        {
            Chip other = blast[i].Chip;
            if (other != null && !other.IsDestroying) { hit.Add(other); }
        }

        // The simple bomb scores its whole square at once; the others score the bomb and each chip hit.
        if (type == Powerup.SimpleBomb)
        {
            MatchScore.ScoreSimpleBomb(hit.ToArray(), chip);
        }
        else
        {
            MatchScore.ScoreBomb(chip, type);
            for (int i = 0; i < hit.Count; i++) { MatchScore.ScoreFromBomb(hit[i]); }
        }

        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < blast.Count; i++) { FieldAssistant.main.HitSlot(blast[i]); }

        matching = false;
        chip.ParentRemove();
        chip.Return();
    }

    /// <summary>
    /// The slots the blast reaches, the bomb's own slot included.
    /// </summary>
    private List<Slot> GetBlast(Slot centre)
    {
        FieldAssistant field = FieldAssistant.main;
        List<Slot> blast = new List<Slot>();

        switch (type)
        {
            case Powerup.SimpleBomb:
                AddSquare(blast, centre, 1);
                break;
            case Powerup.CoconutBomb:
                AddSquare(blast, centre, 2);
                break;
            case Powerup.LineBomb:
            case Powerup.HorizontalBomb:
                AddLine(blast, centre, true);
                break;
            case Powerup.VerticalBomb:
                AddLine(blast, centre, false);
                break;
            case Powerup.DoubleLineBomb:
            case Powerup.CrossBomb:
                AddLine(blast, centre, true);
                AddLine(blast, centre, false);
                break;
            case Powerup.ColorBomb:
            case Powerup.WildBomb:
                blast.Add(centre);
                foreach (Slot slot in field.GetAllSlots())
                {
                    if (slot.Chip != null && slot.Chip.id == chip.id && !blast.Contains(slot)) { blast.Add(slot); }
                }
                break;
            case Powerup.StrikeBomb:
                blast.Add(centre);
                List<Slot> targets = new List<Slot>();
                foreach (Slot slot in field.GetAllSlots())
                {
                    if (slot != centre && slot.Chip != null) { targets.Add(slot); }
                }
                for (int i = 0; i < _STRIKES && targets.Count > 0; i++)
                {
                    int pick = Random.Range(0, targets.Count);
                    blast.Add(targets[pick]);
                    targets.RemoveAt(pick);
                }
                break;
        }

        return blast;
    }

    private static void AddSquare(List<Slot> blast, Slot centre, int radius)
    {
        for (int x = centre.x - radius; x <= centre.x + radius; x++)
        {
            for (int y = centre.y - radius; y <= centre.y + radius; y++)
            {
                Slot slot = FieldAssistant.main.GetSlot(x, y);
                if (slot != null) { blast.Add(slot); }
            }
        }
    }

    private static void AddLine(List<Slot> blast, Slot centre, bool row)
    {
        Field field = FieldAssistant.main.field;
        int length = row ? field.width : field.height;
        for (int i = 0; i < length; i++)
        {
            Slot slot = row ? FieldAssistant.main.GetSlot(i, centre.y) : FieldAssistant.main.GetSlot(centre.x, i);
            if (slot != null && !blast.Contains(slot)) { blast.Add(slot); }
        }
    }
}
