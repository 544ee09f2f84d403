namespace Mediators.Tutorial
{
    /// <summary>
    /// The places in the game where TutorialMediator.CheckForStep is called. A step runs only when
    /// the game reaches the position it names.
    /// </summary>
    public enum GamePosition
    {
        Title,
        Landing,
        GameStart,
        InGame,
        Restaurant,
        WinPopup,
        PostGame,
        Celeb,
        SpecialDropped,
        RestaurantFromCelebWall,
        RestaurantFromCelebPopup,
        Transfer
    }
}
