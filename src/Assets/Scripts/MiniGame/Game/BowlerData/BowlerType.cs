/*
 * Kinds of bowler: pace or spin.
 */
namespace Minigame
{
    public enum BowlerType
    {
        PACER,
        SPINNER
    }
}
