using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The board: slots, chips, jelly and walls built from the level profile. It swaps chips, finds and
/// destroys lines, lets chips fall and refills the board.
/// </summary>
public class FieldAssistant : MonoBehaviour
{
    #region Inspector

    [SerializeField]
    private SimpleChip _chipPrefab;

    [SerializeField]
    private BurnerChip _burnerPrefab;

    [SerializeField]
    private PowerupBomb _bombPrefab;

    [SerializeField]
    private Jelly _jellyPrefab;

    [SerializeField]
    private Wall _wallPrefab;

    #endregion

    private const string _DROPPABLE = "Droppable";

    public static FieldAssistant main;

    public Field field;

    private Slot[,] _slots;
    private LevelProfile _profile;

    public int JellyRemaining { get; private set; }
    public int StonesCrumbled { get; private set; }
    public int DroppablesCollected { get; private set; }

    private void Awake()
    {
        main = this;
    }

    #region Board

    /// <summary>
    /// Builds the slots, jelly, first chips and walls of a level.
    /// </summary>
    public void Build(LevelProfile profile)
    {
        _profile = profile;
        int height = profile.board.Length;
        int width = profile.board[0].Length;
        field = new Field(width, height);
        _slots = new Slot[width, height];

        for (int y = 0; y < height; y++)
        {
            string row = profile.board[height - 1 - y];
            for (int x = 0; x < width; x++)
            {
                char cell = (x < row.Length) ? row[x] : '#';
                if (cell == '#') { continue; }

                Slot slot = CreateSlot(x, y);
                switch (cell)
                {
                    case 'j':
                        AddJelly(slot);
                        SpawnChip(slot, null);
                        break;
                    case 's':
                        SpawnChip(slot, SpecialSpawnTracker.SpecialType.Stone);
                        break;
                    case 'b':
                        SpawnChip(slot, SpecialSpawnTracker.SpecialType.Burner);
                        break;
                    case 'd':
                        SpawnChip(slot, SpecialSpawnTracker.SpecialType.Droppable);
                        break;
                    default:
                        SpawnChip(slot, null);
                        break;
                }
            }
        }

        for (int i = 0; i < profile.walls.Length; i++)
        {
            Wall wall = Instantiate(_wallPrefab);
            wall.transform.SetParent(transform, false);
            wall.x = profile.walls[i][0];
            wall.y = profile.walls[i][1];
            wall.h = profile.walls[i][2] != 0;
            wall.Initialize();
        }

        Shuffle();
    }

    private Slot CreateSlot(int x, int y)
    {
        Slot slot = MatchResources.Item.GetEmptySlot().GetComponent<Slot>();
        slot.transform.SetParent(transform, false);
        slot.transform.position = new Vector3(x, y, 0);
        slot.x = x;
        slot.y = y;
        slot.slotForChip = slot.GetComponent<SlotForChip>();
        slot.slotForChip.slot = slot;
        field.slots[x, y] = true;
        _slots[x, y] = slot;
        return slot;
    }

    private void AddJelly(Slot slot)
    {
        slot.jelly = Instantiate(_jellyPrefab);
        slot.jelly.transform.SetParent(slot.transform, false);
        slot.jelly.transform.position = slot.transform.position;
        JellyRemaining++;
    }

    public Slot GetSlot(int x, int y)
    {
        if (x < 0 || y < 0 || x >= field.width || y >= field.height) { return null; }
        return _slots[x, y];
    }

    public Slot GetNearSlot(int x, int y, Side side)
    {
        switch (side)
        {
            case Side.Top:
                return GetSlot(x, y + 1);
            case Side.Bottom:
                return GetSlot(x, y - 1);
            case Side.Right:
                return GetSlot(x + 1, y);
            default:
                return GetSlot(x - 1, y);
        }
    }

    public Jelly GetJelly(int x, int y)
    {
        Slot slot = GetSlot(x, y);
        return (slot != null) ? slot.jelly : null;
    }

    public List<Slot> GetAllSlots()
    {
        List<Slot> slots = new List<Slot>();
        for (int x = 0; x < field.width; x++)
        {
            for (int y = 0; y < field.height; y++)
            {
                if (_slots[x, y] != null) { slots.Add(_slots[x, y]); }
            }
        }
        return slots;
    }

    /// <summary>
    /// Every plain or burner chip on the board, including ones being matched.
    /// </summary>
    public SimpleChip[] GetAllSimpleChips()
    {
        List<SimpleChip> chips = new List<SimpleChip>();
        foreach (Slot slot in GetAllSlots())
        {
            SimpleChip chip = (slot.Chip != null) ? slot.Chip.GetComponent<SimpleChip>() : null;
            if (chip != null) { chips.Add(chip); }
        }
        return chips.ToArray();
    }

    /// <summary>
    /// Replaces the chip at (x, y) with a bomb of that type, in the chip's colour. Null when there is no
    /// slot, no chip, or a chip that blocks specials.
    /// </summary>
    public Chip AddPowerup(int x, int y, Powerup type)
    {
        Slot slot = GetSlot(x, y);
        if (slot == null || slot.Chip == null || slot.Chip.IsDestroying) { return null; }

        ChipDestroyable logic = slot.Chip.GetComponent<ChipDestroyable>();
        if (logic != null && logic.DoesBlockSpecials()) { return null; }

        int id = (slot.Chip.id >= 0) ? slot.Chip.id : Random.Range(0, _profile.colors);
        slot.Chip.Return();

        PowerupBomb bomb = Instantiate(_bombPrefab);
        bomb.type = type;
        Chip chip = bomb.GetComponent<Chip>();
        chip.transform.SetParent(transform, false);
        chip.SetSlot(slot.slotForChip);
        bomb.Init(id);
        return chip;
    }

    #endregion

    #region Play

    /// <summary>
    /// Whether a chip may be dragged onto the neighbouring slot: both hold a chip that is not busy, no wall
    /// stands between them, and neither is a stone.
    /// </summary>
    public bool CanSwap(Slot a, Side side)
    {
        Slot b = GetNearSlot(a.x, a.y, side);
        return b != null && !a.HasWall(side) && IsMovable(a) && IsMovable(b);
    }

    private static bool IsMovable(Slot slot)
    {
        return slot.Chip != null && !slot.Chip.IsDestroying && slot.Chip.GetComponent<StoneChip>() == null;
    }

    public void SwapChips(Slot a, Slot b)
    {
        Chip first = a.Chip;
        Chip second = b.Chip;
        first.ParentRemove();
        second.SetSlot(a.slotForChip);
        first.SetSlot(b.slotForChip);
    }

    /// <summary>
    /// True when nothing is left to fall, refill or match.
    /// </summary>
    public bool IsSettled()
    {
        foreach (Slot slot in GetAllSlots())
        {
            if (slot.Chip == null) { return false; }
        }
        return !HasLine();
    }

    /// <summary>
    /// Whether the board holds a line of three or more.
    /// </summary>
    public bool HasLine()
    {
        return FindLines().Count > 0;
    }

    /// <summary>
    /// Lets chips fall into empty slots below them, collects droppables on the bottom slot of their column
    /// and refills the top. Returns whether anything changed.
    /// </summary>
    public bool Fall()
    {
        bool changed = false;
        List<Slot> refill = new List<Slot>();

        for (int x = 0; x < field.width; x++)
        {
            List<Slot> column = new List<Slot>();
            for (int y = 0; y < field.height; y++)
            {
                if (_slots[x, y] != null) { column.Add(_slots[x, y]); }
            }

            for (int i = 0; i < column.Count; i++)
            {
                if (column[i].Chip != null) { continue; }

                // A chip that is being destroyed keeps its slot, so nothing falls past it.
                for (int j = i + 1; j < column.Count; j++)
                {
                    Chip above = column[j].Chip;
                    if (above == null) { continue; }
                    if (above.IsDestroying) { break; }

                    above.SetSlot(column[i].slotForChip);
                    changed = true;
                    break;
                }

                if (column[i].Chip == null) { refill.Add(column[i]); }
            }

            if (column.Count > 0 && CollectDroppable(column[0])) { changed = true; }
        }

        if (refill.Count > 0)
        {
            Refill(refill);
            changed = true;
        }
        return changed;
    }

    private bool CollectDroppable(Slot bottom)
    {
        Chip chip = bottom.Chip;
        if (chip == null || chip.chipType != _DROPPABLE) { return false; }

        MatchScore.ScoreDroppable(chip);
        DroppablesCollected++;
        SpecialSpawnTracker.RemoveSpecial(SpecialSpawnTracker.SpecialType.Droppable);
        chip.Return();
        SugarTargetBar.ToggleRefresh(new int[] { MatchMediator.DroppablesRemaining() });
        Mediators.Tutorial.TutorialMediator.CheckForStep(Mediators.Tutorial.GamePosition.SpecialDropped);
        return true;
    }

    /// <summary>
    /// Fills the empty top slots; at most one of each special spawns per refill, as its rule allows.
    /// </summary>
    private void Refill(List<Slot> empty)
    {
        SpecialSpawnTracker.SpecialType[] specials =
        {
            SpecialSpawnTracker.SpecialType.Stone,
            SpecialSpawnTracker.SpecialType.Burner,
            SpecialSpawnTracker.SpecialType.Droppable
        };

        for (int i = 0; i < specials.Length && empty.Count > 0; i++)
        {
            if (specials[i] == SpecialSpawnTracker.SpecialType.Droppable && DroppablesToSpawn() <= 0) { continue; }
            if (!SpecialSpawnTracker.CanSpawnSpecial(specials[i])) { continue; }

            int pick = Random.Range(0, empty.Count);
            SpawnChip(empty[pick], specials[i]);
            empty.RemoveAt(pick);
        }

        for (int i = 0; i < empty.Count; i++) { SpawnChip(empty[i], null); }
    }

    /// <summary>
    /// The droppables still missing from the board for the level's target.
    /// </summary>
    private int DroppablesToSpawn()
    {
        int onBoard = 0;
        foreach (Slot slot in GetAllSlots())
        {
            if (slot.Chip != null && slot.Chip.chipType == _DROPPABLE) { onBoard++; }
        }
        return _profile.targetAmount - DroppablesCollected - onBoard;
    }

    /// <summary>
    /// Puts a new chip into an empty slot: a plain chip, or the given special (which is counted as spawned).
    /// </summary>
    private void SpawnChip(Slot slot, SpecialSpawnTracker.SpecialType? special)
    {
        Chip chip;
        if (special == SpecialSpawnTracker.SpecialType.Stone)
        {
            chip = MatchResources.Item.GetStone().GetComponent<Chip>();
        }
        else if (special == SpecialSpawnTracker.SpecialType.Droppable)
        {
            chip = MatchResources.Item.GetDroppable().GetComponent<Chip>();
        }
        else if (special == SpecialSpawnTracker.SpecialType.Burner)
        {
            BurnerChip burner = Instantiate(_burnerPrefab);
            burner.Init(Random.Range(0, _profile.colors));
            burner.SetCount(_profile.burnerCount);
            chip = burner.chip;
        }
        else
        {
            SimpleChip simple = Instantiate(_chipPrefab);
            simple.Init(Random.Range(0, _profile.colors));
            chip = simple.chip;
        }

        if (special.HasValue) { SpecialSpawnTracker.SpawnSpecial(special.Value); }

        chip.transform.SetParent(transform, false);
        chip.SetSlot(slot.slotForChip);
    }

    /// <summary>
    /// Scores every line of three or more, destroys its chips, clears the jelly under them and crumbles the
    /// stones beside them. Returns whether there was a line.
    /// </summary>
    public bool DestroyMatches()
    {
        List<List<Slot>> lines = FindLines();
        if (lines.Count == 0) { return false; }

        HashSet<Slot> matched = new HashSet<Slot>();
        for (int i = 0; i < lines.Count; i++)
        {
            Chip[] chips = new Chip[lines[i].Count];
            for (int j = 0; j < chips.Length; j++) { chips[j] = lines[i][j].Chip; }
            MatchScore.ScoreBasicMatch(chips);
            matched.UnionWith(lines[i]);
        }

        List<Slot> stones = new List<Slot>();
        foreach (Slot slot in matched)
        {
            for (int side = 0; side < 4; side++)
            {
                Slot near = GetNearSlot(slot.x, slot.y, (Side)side);
                if (near != null && near.Chip != null && near.Chip.GetComponent<StoneChip>() != null && !stones.Contains(near))
                {
                    stones.Add(near);
                }
            }
        }

        foreach (Slot slot in matched) { HitSlot(slot); }
        for (int i = 0; i < stones.Count; i++)
        {
            MatchScore.ScoreObstacle(stones[i].transform.position);
            HitSlot(stones[i]);
        }
        return true;
    }

    /// <summary>
    /// Sets off the slot's chip (droppables excepted) and clears its jelly.
    /// </summary>
    public void HitSlot(Slot slot)
    {
        Chip chip = slot.Chip;
        if (chip != null && !chip.IsDestroying && chip.chipType != _DROPPABLE)
        {
            if (chip.GetComponent<StoneChip>() != null) { StonesCrumbled++; }
            chip.DestroyChip();
        }

        if (slot.jelly != null)
        {
            Destroy(slot.jelly.gameObject);
            slot.jelly = null;
            JellyRemaining--;
        }
    }

    /// <summary>
    /// Every horizontal and vertical run of three or more chips of one colour.
    /// </summary>
    private List<List<Slot>> FindLines()
    {
        List<List<Slot>> lines = new List<List<Slot>>();
        for (int y = 0; y < field.height; y++)
        {
            AddRuns(lines, field.width, i => GetSlot(i, y));
        }
        for (int x = 0; x < field.width; x++)
        {
            AddRuns(lines, field.height, i => GetSlot(x, i));
        }
        return lines;
    }

    private static void AddRuns(List<List<Slot>> lines, int length, System.Func<int, Slot> at)
    {
        List<Slot> run = new List<Slot>();
        for (int i = 0; i <= length; i++)
        {
            Slot slot = (i < length) ? at(i) : null;
            int color = ColorOf(slot);
            if (run.Count > 0 && (color < 0 || color != ColorOf(run[0])))
            {
                if (run.Count >= 3) { lines.Add(run); }
                run = new List<Slot>();
            }
            if (color >= 0) { run.Add(slot); }
        }
    }

    /// <summary>
    /// The colour a slot's chip matches with; -1 for no chip, a busy chip or a chip without colour.
    /// </summary>
    private static int ColorOf(Slot slot)
    {
        if (slot == null || slot.Chip == null || slot.Chip.IsDestroying) { return -1; }
        return slot.Chip.id;
    }

    /// <summary>
    /// Whether some swap would make a line.
    /// </summary>
    public bool HasPossibleMove()
    {
        foreach (Slot slot in GetAllSlots())
        {
            foreach (Side side in new[] { Side.Right, Side.Top })
            {
                if (!CanSwap(slot, side)) { continue; }

                Slot near = GetNearSlot(slot.x, slot.y, side);
                SwapChips(slot, near);
                bool line = HasLine();
                SwapChips(slot, near);
                if (line) { return true; }
            }
        }
        return false;
    }

    /// <summary>
    /// Gives the plain chips new colours until the board has no line and at least one possible move.
    /// </summary>
    public void Shuffle()
    {
        for (int attempt = 0; attempt < 100; attempt++)
        {
            foreach (Slot slot in GetAllSlots())
            {
                SimpleChip chip = (slot.Chip != null) ? slot.Chip.GetComponent<SimpleChip>() : null;
                if (chip != null && chip.GetType() == typeof(SimpleChip) && !chip.chip.IsDestroying)
                {
                    // Slots come column by column from the bottom left, so a colour that would end a line with
                    // the two chips to its left or below is picked again (three colours always leave one).
                    do
                    {
                        chip.Init(Random.Range(0, _profile.colors));
                    }
                    while (_profile.colors > 2 && (EndsLine(slot, -1, 0) || EndsLine(slot, 0, -1)));
                }
            }

            if (!HasLine() && HasPossibleMove()) { return; }
        }
    }

    /// <summary>
    /// Whether the slot's chip has the colour of the two chips next to it in the direction (dx, dy).
    /// </summary>
    private bool EndsLine(Slot slot, int dx, int dy)
    {
        int color = ColorOf(slot);
        return ColorOf(GetSlot(slot.x + dx, slot.y + dy)) == color && ColorOf(GetSlot(slot.x + 2 * dx, slot.y + 2 * dy)) == color;
    }

    #endregion
}
