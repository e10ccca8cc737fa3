/*
 * Checks the paint scene, scene 0. CarPaint maps a scheme number to a pair of textures on the
 * excavator and records that number in GameManager. The Play, Back and Escape inputs each load
 * another scene.
 */
using UnityEngine;
using Xunit;

public class PaintScreenTests
{
	[Fact]
	public void SchemeNPutsTexturePair2NMinus2And2NMinus1OnTheBodyAndOtherValuesChangeNothing()
	{
		Play.Scene(0);
		for (int scheme = 1; scheme <= 3; scheme++)
		{
			Play.Send("CarColor", "CarPaint", scheme);
			// Scheme 3, for example, puts textures 4 and 5 on the body and texture 4 on the arm.
			Assert.Equal("ExcavatorTextures[" + (2 * scheme - 2) + "]", Play.Texture("ExcavatorBody", 1));
			Assert.Equal("ExcavatorTextures[" + (2 * scheme - 1) + "]", Play.Texture("ExcavatorBody", 2));
			Assert.Equal("ExcavatorTextures[" + (2 * scheme - 2) + "]", Play.Texture("ExcavatorArm", 0));
			Assert.Equal(scheme, Play.Game.carColorNumber);
		}
		// Scheme 4 is ignored, so the textures and carColorNumber keep scheme 3.
		Play.Send("CarColor", "CarPaint", 4);
		Assert.Equal("ExcavatorTextures[4]", Play.Texture("ExcavatorBody", 1));
		Assert.Equal(3, Play.Game.carColorNumber);
	}

	[Fact]
	public void PlayLoadsTheExcavatorLevelWhileBackAndEscapeLoadTheMenu()
	{
		Play.Scene(0);
		Assert.Contains("ConsoliAds: LogScreen ExcavatorSelection", Play.Log());
		Play.Send("CarColor", "PlayBtn");
		Engine.Step(Host.Frame);
		Assert.Equal(2, Application.loadedLevel);

		Play.Scene(0);
		Play.Send("CarColor", "BackButton");
		Engine.Step(Host.Frame);
		Assert.Equal(1, Application.loadedLevel);

		Play.Scene(0);
		// A frame without input stays in scene 0, and holding Escape then loads scene 1.
		Engine.Step(Host.Frame);
		Assert.Equal(0, Application.loadedLevel);
		Engine.HoldKey(KeyCode.Escape);
		Engine.Step(Host.Frame);
		Assert.Equal(1, Application.loadedLevel);
	}
}
