namespace MivaTia.GuiTools
{
    /// <summary>
    /// Where an area is placed inside the screen or inside another area.
    /// </summary>
    public enum ScreenAlignment
    {
        /// <summary>
        /// Top centre.
        /// </summary>
        TOP,

        /// <summary>
        /// Top right corner.
        /// </summary>
        TOP_RIGHT,

        /// <summary>
        /// Centre.
        /// </summary>
        MIDDLE,

        /// <summary>
        /// Left side, vertically centred.
        /// </summary>
        MIDDLE_LEFT,

        /// <summary>
        /// Right side, vertically centred.
        /// </summary>
        MIDDLE_RIGHT,

        /// <summary>
        /// Horizontally centred, with its top on the container's top, so that an offset stacks it below what is above.
        /// </summary>
        MIDDLE_BOTTOM,

        /// <summary>
        /// Bottom centre.
        /// </summary>
        BOTTOM,

        /// <summary>
        /// Bottom left corner.
        /// </summary>
        LOWER,

        /// <summary>
        /// Bottom left corner.
        /// </summary>
        LOWER_LEFT,

        /// <summary>
        /// Bottom right corner.
        /// </summary>
        LOWER_RIGHT
    }
}
