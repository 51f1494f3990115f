using System.Collections.Generic;
using Assets;
using UnityEngine;
using Xunit;

public class UtilityTests
{
	[Fact]
	public void ClampHoldsIntsAndFloatsWithinBothBounds()
	{
		Assert.Equal(0, Utility.Clamp(-1, 0, int.MaxValue));
		Assert.Equal(7, Utility.Clamp(7, 0, int.MaxValue));
		Assert.Equal(1f, Utility.Clamp(1.1f, 0f, 1f));
		Assert.Equal(-20f, (-20.1f).Clamp(-20f, float.MaxValue));
		Assert.Equal(10, 14.Clamp(4, 10));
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
		Assert.Equal("a", words.MinBy(w => (float)w.Length));
		Assert.Equal("dd", Utility.MinBy(words, w => w == "dd" ? -1f : 1f));
	}

	[Fact]
	public void GetListObjectsOfTypeSeesLiveSceneObjectsOnly()
	{
		Play.Load("Stage1-1");
		Assert.Equal(5, Utility.GetListObjectsOfType<moving_AI>().Count);
		Object.Destroy(Play.Get<moving_AI>("Walker1").gameObject);
		Play.Frames(1);
		Assert.Equal(4, Utility.GetListObjectsOfType<moving_AI>().Count);
	}
}
