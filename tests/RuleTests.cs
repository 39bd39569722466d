/*
 * Checks the GUI layout helpers at a screen size half that of the 480 x 800 default, every
 * screen's layout at two resolutions, text translation by the LANG variable, and the
 * segment-distance helpers, using small cases whose results can be worked out by hand.
 */
using System;
using System.Collections.Generic;
using MivaTia.GuiTools;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Theory]
    [InlineData(ScreenAlignment.TOP, 135, 10)]
    [InlineData(ScreenAlignment.MIDDLE_BOTTOM, 135, 10)]
    [InlineData(ScreenAlignment.TOP_RIGHT, 260, 10)]
    [InlineData(ScreenAlignment.MIDDLE, 135, 135)]
    [InlineData(ScreenAlignment.MIDDLE_LEFT, 10, 135)]
    [InlineData(ScreenAlignment.MIDDLE_RIGHT, 260, 135)]
    [InlineData(ScreenAlignment.BOTTOM, 135, 260)]
    [InlineData(ScreenAlignment.LOWER, 10, 260)]
    [InlineData(ScreenAlignment.LOWER_LEFT, 10, 260)]
    [InlineData(ScreenAlignment.LOWER_RIGHT, 260, 260)]
    public void GuiHelperAlignsInAContainerOrOnTheScreenWithOffsets(ScreenAlignment alignment, float x, float y)
    {
        Screen.SetResolution(240, 400, false);
        // At 240 x 400 a 100 x 100 area scales to 50 x 50; in the container at (10, 10, 300, 300),
        // TOP gives x = 10 + (300 - 50) / 2 = 135 and y = 10, while the right side gives x = 10 +
        // 300 - 50 = 260.
        Rect area = GuiHelper.GetAlignedArea(100, 100, alignment, new Rect(10, 10, 300, 300), true);
        Rect onScreen = GuiHelper.GetAlignedArea(100, 100, alignment, new Rect(0, 0, 240, 400), true);

        Assert.Equal(new Rect(x, y, 50, 50).ToString(), area.ToString());
        Assert.Equal(onScreen.ToString(), GuiHelper.GetAlignedArea(100, 100, alignment, true).ToString());
        // The two offsets are added to x and y after alignment.
        Assert.Equal(new Rect(onScreen.x + 5, onScreen.y - 5, 50, 50).ToString(), GuiHelper.GetAlignedArea(100, 100, alignment, 5, -5, true).ToString());
    }

    [Fact]
    public void GuiHelperScalesWidthsAndHeightsAndCentresAreas()
    {
        Screen.SetResolution(240, 400, false);

        Assert.Equal(120, GuiHelper.GetScaledWidth(240));
        Assert.Equal(100, GuiHelper.GetScaledHeight(200));
        // When scaled, the 50 x 50 area is centred on the point at 0.5 and 0.25 of the screen,
        // (120, 100), which gives (95, 75); unscaled, it is 100 x 100 at (70, 50).
        Assert.Equal(new Rect(95, 75, 50, 50).ToString(), GuiHelper.GetArea(0.5f, 0.25f, 100, 100, true).ToString());
        Assert.Equal(new Rect(70, 50, 100, 100).ToString(), GuiHelper.GetArea(0.5f, 0.25f, 100, 100, false).ToString());
    }

    /// <summary>Every rect is on the screen and no two buttons overlap but BOOSTS and the boosts preview.</summary>
    static void AssertLaidOut()
    {
        List<GuiEntry> buttons = new List<GuiEntry>();
        foreach (GuiEntry entry in Engine.Screen)
        {
            Rect r = entry.rect;
            // Half a pixel of slack lets rects that are rounded or sit on the screen edge pass.
            Assert.True(r.x >= -0.5f && r.y >= -0.5f && r.xMax <= Screen.width + 0.5f && r.yMax <= Screen.height + 0.5f, entry.ToString());
            if (entry.kind == "Button")
            {
                foreach (GuiEntry other in buttons)
                {
                    // Each button is checked against the earlier ones; only an empty-text button
                    // lying over BOOSTS, which is the boosts preview, may overlap.
                    Assert.True(!r.Overlaps(other.rect) || other.text == "BOOSTS" && entry.text == string.Empty, entry + " on " + other);
                }
                buttons.Add(entry);
            }
        }
        // Fails if nothing is drawn, so that an empty screen cannot pass the layout checks.
        Assert.NotEmpty(Engine.Screen);
    }

    [Theory]
    [InlineData(480, 800)]
    [InlineData(720, 1200)]
    public void MenuShopGameAndGameOverLayOutOnTheScreen(int width, int height)
    {
        Screen.SetResolution(width, height, false);
        Load("Main");
        AssertLaidOut();
        Click("BOOSTS");
        Engine.Run(0.5f);
        AssertLaidOut();

        Load("Game");
        // Sixteen seconds of play brings up the in-game GUI; after death, three seconds bring up
        // the game-over menu before the last check.
        Engine.Run(16);
        AssertLaidOut();
        Player.Kill();
        Engine.Run(3);
        AssertLaidOut();
    }

    [Theory]
    [InlineData("es_ES.UTF-8", "MAS JUEGOS")]
    [InlineData("ca_ES.UTF-8", "MES JOCS")]
    [InlineData("en_GB.UTF-8", "MORE GAMES")]
    public void TextsFollowTheDeviceLanguageOrStayInEnglish(string lang, string moreGames)
    {
        // LANG is restored in finally so that later tests see the same language even if an
        // assertion fails.
        string saved = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", lang);
        try
        {
            Load("Main");
            Assert.True(Shows(moreGames));
            // A key with no translation comes back unchanged.
            Assert.Equal("No such text", I18n.T("No such text"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", saved);
        }
    }

    [Fact]
    public void DistanceHelperFindsShortestAndLongestDistances()
    {
        Vector2 close1, close2;
        // The two diagonals of the square cross at (1, 1), so the distance is 0 and both closest
        // points are that crossing.
        Assert.Equal(0, DistanceHelper.FindShortestDistanceBetweenSegments(new Vector2(0, 0), new Vector2(2, 2), new Vector2(0, 2), new Vector2(2, 0), out close1, out close2));
        Assert.True(close1 == new Vector2(1, 1) && close2 == new Vector2(1, 1));

        // Parallel segments one unit apart give distance 1, with closest points one above the
        // other.
        Assert.Equal(1, DistanceHelper.FindShortestDistanceBetweenSegments(new Vector2(0, 0), new Vector2(2, 0), new Vector2(0, 1), new Vector2(2, 1), out close1, out close2), 4);
        Assert.True(close1.y == 0 && close2.y == 1 && close1.x == close2.x);

        // A vertical segment starting 0.5 above the middle of the horizontal one is nearest at (1,
        // 0) and (1, 0.5).
        Assert.Equal(0.5f, DistanceHelper.FindShortestDistanceBetweenSegments(new Vector2(0, 0), new Vector2(2, 0), new Vector2(1, 0.5f), new Vector2(1, 3), out close1, out close2), 4);
        Assert.True(close1 == new Vector2(1, 0) && close2 == new Vector2(1, 0.5f));

        // For the collinear segments [0, 1] and [5, 6], the longest distance, 6, runs between the
        // outer ends.
        Assert.Equal(6, DistanceHelper.FindLongestDistanceBetweenSegments(new Vector2(0, 0), new Vector2(1, 0), new Vector2(5, 0), new Vector2(6, 0), out close1, out close2));
        Assert.True(close1 == new Vector2(0, 0) && close2 == new Vector2(6, 0));
    }

    [Fact]
    public void DistanceHelperIntersectsLinesAndMeasuresToSegmentEnds()
    {
        bool linesIntersect, segmentsIntersect;
        Vector2 intersection, close1, close2;
        DistanceHelper.FindIntersection(new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, -1), new Vector2(2, 1), out linesIntersect, out segmentsIntersect, out intersection, out close1, out close2);
        Assert.True(linesIntersect && !segmentsIntersect);
        // The horizontal segment ends at x 1, so the lines meet at (2, 0) outside it, and the
        // closest points are its end (1, 0) and (2, 0).
        Assert.True(intersection == new Vector2(2, 0) && close1 == new Vector2(1, 0) && close2 == new Vector2(2, 0));

        DistanceHelper.FindIntersection(new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1), out linesIntersect, out segmentsIntersect, out intersection, out close1, out close2);
        Assert.False(linesIntersect || segmentsIntersect);

        Vector2 closest;
        // The point (3, 4) lies past the segment's end at the origin, so that end is closest, at a
        // distance of 5 by the 3-4-5 triangle.
        Assert.Equal(5, DistanceHelper.FindShortestDistanceToSegment(new Vector2(3, 4), new Vector2(0, 0), new Vector2(-1, 0), out closest));
        Assert.True(closest == new Vector2(0, 0));
        // A segment of zero length still measures to its single point.
        Assert.Equal(5, DistanceHelper.FindShortestDistanceToSegment(new Vector2(3, 4), new Vector2(0, 0), new Vector2(0, 0), out closest));
    }
}
