using System;
using LitJson;

/// <summary>
/// One level's settings, read from its JSON file in Resources/Levels. Enum values are written by name.
/// </summary>
public class LevelProfile
{
    /// <summary>
    /// The board, top row first, one character per cell: '.' a slot, '#' no slot, 'j' a slot with jelly,
    /// 's' a stone, 'b' a burner, 'd' a droppable.
    /// </summary>
    public string[] board;

    /// <summary>
    /// Each wall is {x, y, h}: h 1 puts it between (x, y) and the slot above, h 0 between (x, y) and the
    /// slot to its right.
    /// </summary>
    public int[][] walls = new int[0][];

    /// <summary>
    /// How many chip colours the board uses.
    /// </summary>
    public int colors = 5;

    public LimitationType limitation = LimitationType.Moves;

    /// <summary>
    /// The moves or the seconds the level allows.
    /// </summary>
    public int limit = 20;

    public FieldTarget target = FieldTarget.Score;

    /// <summary>
    /// The stones to crumble (Block) or the droppables to bring down (SugarDrop).
    /// </summary>
    public int targetAmount;

    /// <summary>
    /// The scores for one, two and three stars. The first is also the Score target.
    /// </summary>
    public int[] stars = { 1000, 2000, 3000 };

    /// <summary>
    /// Maps a droppable item index to a sprite index.
    /// </summary>
    public int[] droppableMask = { 0 };

    public bool isHardLevel;

    public bool isQuestLevel;

    /// <summary>
    /// The swaps a burner counts down from.
    /// </summary>
    public int burnerCount = 10;

    /// <summary>
    /// The spawn rules of the specials; null means that special does not spawn.
    /// </summary>
    public SpecialSpawn stoneSpawn;
    public SpecialSpawn burnerSpawn;
    public SpecialSpawn droppableSpawn;

    static LevelProfile()
    {
        JsonMapper.RegisterImporter<string, LimitationType>(value => (LimitationType)Enum.Parse(typeof(LimitationType), value));
        JsonMapper.RegisterImporter<string, FieldTarget>(value => (FieldTarget)Enum.Parse(typeof(FieldTarget), value));
        JsonMapper.RegisterImporter<string, SpawnType>(value => (SpawnType)Enum.Parse(typeof(SpawnType), value));
    }

    public static LevelProfile FromJson(string json)
    {
        return JsonMapper.ToObject<LevelProfile>(json);
    }
}
