/*
 * Checks that the comparer sorts by its wrapped delegate and that a new segment description faces
 * the top with one 50-by-50 body rectangle.
 */
using System.Collections.Generic;
using Ferr;
using UnityEngine;
using Xunit;

/// <summary>The terrain tool's pieces kept in the project.</summary>
public class LibraryTests
{
    [Fact]
    public void LambdaComparerSortsByItsDelegateAndSegmentsStartWithOneBodyRect()
    {
        var list = new List<string> { "ccc", "a", "bb" };
        // Returning y's length minus x's puts longer strings first.
        list.Sort(new LambdaComparer<string>((x, y) => y.Length - x.Length));
        Assert.Equal(new[] { "ccc", "bb", "a" }, list);

        var segment = new Ferr2DT_SegmentDescription();
        Assert.Equal(Ferr2DT_TerrainDirection.Top, segment.applyTo);
        Rect body = Assert.Single(segment.body);
        Assert.Equal((0f, 0f, 50f, 50f), (body.x, body.y, body.width, body.height));
    }
}
