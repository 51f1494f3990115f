/*
 * Checks the Utility helpers: Clamp for ints and floats, IsBetween called both as a static method
 * and as an extension, and MinBy.
 */
using System.Collections.Generic;
using Assets;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void ClampHoldsIntsAndFloatsWithinBothBounds()
	{
		Assert.Equal(0, Utility.Clamp(-1, 0, int.MaxValue));
		Assert.Equal(7, Utility.Clamp(7, 0, int.MaxValue));
		Assert.Equal(1f, Utility.Clamp(1.1f, 0f, 1f));
	}

	[Fact]
	public void IsBetweenIncludesBothBounds()
	{
		Assert.True(Utility.IsBetween(0f, 0f, 4f));
		Assert.True(4f.IsBetween(0f, 4f));
		Assert.False(Utility.IsBetween(4.01f, 0f, 4f));
		Assert.False((-2.51f).IsBetween(-2.5f, 2.5f));
	}

	[Fact]
	public void MinByGivesTheFirstElementWithTheSmallestKey()
	{
		var words = new List<string> { "ccc", "a", "b", "dd" };
		// "a" and "b" both have length 1; the first of them is chosen.
		Assert.Equal("a", words.MinBy(w => (float)w.Length));
		// Only "dd" gets key -1, so it wins even though it comes last.
		Assert.Equal("dd", Utility.MinBy(words, w => w == "dd" ? -1f : 1f));
	}
}
