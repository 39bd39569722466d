using UnityEngine;

namespace MivaTia.GuiTools
{
    /// <summary>
    /// Useful methods for placing the GUI on any screen.
    /// Sizes are given for the native 480 x 800 screen and scaled to the real one.
    /// </summary>
    public static class GuiHelper
    {
        /// <summary>
        /// The screen height the GUI was designed for.
        /// </summary>
        public static readonly float nativeScreenHeight = 800;

        /// <summary>
        /// The screen width the GUI was designed for.
        /// </summary>
        private static readonly float nativeScreenWidth = 480;

        /// <summary>
        /// Scales a native height to the screen.
        /// </summary>
        /// <param name="value">
        /// The height on the native screen.
        /// </param>
        /// <returns>
        /// The height on this screen.
        /// </returns>
        public static float GetScaledHeight(float value)
        {
            return value * Screen.height / nativeScreenHeight;
        }

        /// <summary>
        /// Scales a native width to the screen.
        /// </summary>
        /// <param name="value">
        /// The width on the native screen.
        /// </param>
        /// <returns>
        /// The width on this screen.
        /// </returns>
        public static float GetScaledWidth(float value)
        {
            return value * Screen.width / nativeScreenWidth;
        }

        /// <summary>
        /// Gets an area centred on a point of the screen.
        /// </summary>
        /// <param name="xFraction">
        /// The horizontal position of the centre, as a fraction of the screen width.
        /// </param>
        /// <param name="yFraction">
        /// The vertical position of the centre, as a fraction of the screen height.
        /// </param>
        /// <param name="width">
        /// The area width.
        /// </param>
        /// <param name="height">
        /// The area height.
        /// </param>
        /// <param name="scale">
        /// If the width and height are scaled with the screen height.
        /// </param>
        /// <returns>
        /// The area.
        /// </returns>
        public static Rect GetArea(float xFraction, float yFraction, float width, float height, bool scale)
        {
            Vector2 size = GetSize(width, height, scale);
            return new Rect(Screen.width * xFraction - size.x * 0.5f, Screen.height * yFraction - size.y * 0.5f, size.x, size.y);
        }

        /// <summary>
        /// Gets an area aligned on the screen.
        /// </summary>
        /// <param name="width">
        /// The area width.
        /// </param>
        /// <param name="height">
        /// The area height.
        /// </param>
        /// <param name="alignment">
        /// Where the area is placed.
        /// </param>
        /// <param name="scale">
        /// If the width and height are scaled with the screen height.
        /// </param>
        /// <returns>
        /// The area.
        /// </returns>
        public static Rect GetAlignedArea(float width, float height, ScreenAlignment alignment, bool scale)
        {
            return GetAlignedArea(width, height, alignment, new Rect(0, 0, Screen.width, Screen.height), scale);
        }

        /// <summary>
        /// Gets an area aligned on the screen and then moved by an offset.
        /// </summary>
        /// <param name="width">
        /// The area width.
        /// </param>
        /// <param name="height">
        /// The area height.
        /// </param>
        /// <param name="alignment">
        /// Where the area is placed.
        /// </param>
        /// <param name="offsetX">
        /// The horizontal offset, in pixels.
        /// </param>
        /// <param name="offsetY">
        /// The vertical offset, in pixels.
        /// </param>
        /// <param name="scale">
        /// If the width and height are scaled with the screen height.
        /// </param>
        /// <returns>
        /// The area.
        /// </returns>
        public static Rect GetAlignedArea(float width, float height, ScreenAlignment alignment, float offsetX, float offsetY, bool scale)
        {
            Rect area = GetAlignedArea(width, height, alignment, scale);
            area.x += offsetX;
            area.y += offsetY;
            return area;
        }

        /// <summary>
        /// Gets an area aligned inside a container.
        /// </summary>
        /// <param name="width">
        /// The area width.
        /// </param>
        /// <param name="height">
        /// The area height.
        /// </param>
        /// <param name="alignment">
        /// Where the area is placed in the container.
        /// </param>
        /// <param name="container">
        /// The area that holds this one.
        /// </param>
        /// <param name="scale">
        /// If the width and height are scaled with the screen height.
        /// </param>
        /// <returns>
        /// The area.
        /// </returns>
        public static Rect GetAlignedArea(float width, float height, ScreenAlignment alignment, Rect container, bool scale)
        {
            Vector2 size = GetSize(width, height, scale);
            float left = container.x;
            float centre = container.x + (container.width - size.x) * 0.5f;
            float right = container.xMax - size.x;
            float top = container.y;
            float middle = container.y + (container.height - size.y) * 0.5f;
            float bottom = container.yMax - size.y;

            switch (alignment)
            {
                case ScreenAlignment.TOP:
                case ScreenAlignment.MIDDLE_BOTTOM:
                    return new Rect(centre, top, size.x, size.y);
                case ScreenAlignment.TOP_RIGHT:
                    return new Rect(right, top, size.x, size.y);
                case ScreenAlignment.MIDDLE_LEFT:
                    return new Rect(left, middle, size.x, size.y);
                case ScreenAlignment.MIDDLE_RIGHT:
                    return new Rect(right, middle, size.x, size.y);
                case ScreenAlignment.BOTTOM:
                    return new Rect(centre, bottom, size.x, size.y);
                case ScreenAlignment.LOWER:
                case ScreenAlignment.LOWER_LEFT:
                    return new Rect(left, bottom, size.x, size.y);
                case ScreenAlignment.LOWER_RIGHT:
                    return new Rect(right, bottom, size.x, size.y);
                default:
                    return new Rect(centre, middle, size.x, size.y);
            }
        }

        /// <summary>
        /// Gets the size of an area, scaled with the screen height if asked.
        /// </summary>
        /// <param name="width">
        /// The area width.
        /// </param>
        /// <param name="height">
        /// The area height.
        /// </param>
        /// <param name="scale">
        /// If the width and height are scaled with the screen height.
        /// </param>
        /// <returns>
        /// The width and height.
        /// </returns>
        private static Vector2 GetSize(float width, float height, bool scale)
        {
            return scale ? new Vector2(GetScaledHeight(width), GetScaledHeight(height)) : new Vector2(width, height);
        }
    }
}
