/*
 * Screen orientations backed by int, with portrait as 0 and landscape as 1.
 */
namespace NG
{
    public enum SSHOrientation : int
    {
        // Vertical
        portrait,

        // Horizontal
        landscape,
    }
}
