namespace FallBingo
{
    enum Scenes
    {
        Game
    }
}
