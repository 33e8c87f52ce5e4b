/*
 * Enumerations that set up a field-of-view computation: the shape of the visible area, the eight
 * compass directions, eight octant parts, corner peeking and opaque handling. Each has explicit
 * values starting at 0, so the default of every one is its first member.
 */
namespace ALNEREL.Tools.FOV
{
    #region Shapes
    public enum fov_shape_type
    {
        FOV_SHAPE_CIRCLE_PRECALCULATE  = 0,
        FOV_SHAPE_SQUARE               = 1,
        FOV_SHAPE_CIRCLE               = 2,
        FOV_SHAPE_OCTAGON              = 3
    };
    #endregion

    #region Directions
    public enum fov_direction_type
    {
        /// <summary>
        /// Directions step counterclockwise by 45 degrees, from east at 0 to southeast at 7.
        /// </summary>
        FOV_EAST          = 0,
        FOV_NORTHEAST     = 1,
        FOV_NORTH         = 2,
        FOV_NORTHWEST     = 3,
        FOV_WEST          = 4,
        FOV_SOUTHWEST     = 5,
        FOV_SOUTH         = 6,
        FOV_SOUTHEAST     = 7
    };
    #endregion

    #region Octant Parts
    public enum fov_octants_part
    {
        FOV_OCTANT_PPN          = 0,
        FOV_OCTANT_PPY          = 1,
        FOV_OCTANT_PMN          = 2,
        FOV_OCTANT_PMY          = 3,
        FOV_OCTANT_MPN          = 4,
        FOV_OCTANT_MPY          = 5,
        FOV_OCTANT_MMN          = 6,
        FOV_OCTANT_MMY          = 7
    };
    #endregion

    #region Corner Peeking
    public enum fov_corner_peek_type
    {
        FOV_CORNER_NOPEEK       = 0,
        FOV_CORNER_PEEK         = 1
    };
    #endregion

    #region Opaque Apply
    public enum fov_opaque_apply_type
    {
        FOV_OPAQUE_APPLY        = 0,
        FOV_OPAQUE_NOAPPLY      = 1
    };
    #endregion
}
