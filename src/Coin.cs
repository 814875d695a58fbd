/*
 * Cell contents; None is zero, so a default-initialized cell holds it.
 */
namespace FallBingo
{
    public enum Coin
    {
        Block = -1,
        None = 0,
        Player1 = 1,
        Player2 = 2
    }
}
