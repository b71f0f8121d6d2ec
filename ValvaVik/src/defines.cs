/*
 * Declares an empty internal class, visible only inside its own assembly.
 */
namespace ValvaVik
{
    class defines
    {
    }
}
