/// <summary>
/// The kinds of bomb on the board. Several names are kept for the same blast: LineBomb and HorizontalBomb
/// clear a row, VerticalBomb a column, DoubleLineBomb and CrossBomb both; ColorBomb and WildBomb (pot) clear
/// a colour; StrikeBomb (firework) strikes chips across the board; CoconutBomb (matchbox) burns a wide square.
/// </summary>
public enum Powerup
{
    SimpleBomb,
    HorizontalBomb,
    VerticalBomb,
    CrossBomb,
    LineBomb,
    DoubleLineBomb,
    ColorBomb,
    WildBomb,
    StrikeBomb,
    CoconutBomb
}
