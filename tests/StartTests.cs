/*
 * Follows the start flow through splash, intro story, mode choice and the tutorial video popup on
 * a first launch. It then checks that later launches, including one after quitting from the back
 * popup, go straight to the mode choice without the popup.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstLaunchShowsSplashThenIntroThenModeChoiceAndTutorialOnce()
	{
		var p = TestKit.Start();
		Assert.True(p.Shows("Splash"));
		Assert.True(p.Shows("PRESS TO START"));
		// The splash must be gone after 3.1 s, while the start prompt stays.
		p.Wait(3.1f);
		Assert.False(p.Shows("Splash"));
		p.Tap("PRESS TO START");
		Assert.True(p.Shows("StoryText"));
		p.Tap("CONTINUE");
		Assert.True(p.Shows("SINGLE PLAYER"));
		// The tutorial popup does not appear at once on the mode choice, only after about two
		// seconds.
		Assert.False(p.Shows("TutorialVideoPopup(Clone)"));
		p.Wait(2.1f);
		Assert.True(p.Shows("TutorialVideoPopup(Clone)"));
		p.Tap("CLOSE");
		p.Wait(3f);
		Assert.False(p.Shows("TutorialVideoPopup(Clone)"));
		TestKit.NoErrors();
	}

	[Fact]
	public void LaterLaunchSkipsIntroAndTutorialPopup()
	{
		var p = TestKit.Start();
		p.Tap("PRESS TO START");
		p.Tap("CONTINUE");
		p.Wait(2.1f);
		p = TestKit.Relaunch(p);
		Assert.False(p.Shows("PRESS TO START"));
		Assert.True(p.Shows("SINGLE PLAYER"));
		p.Wait(2.5f);
		Assert.False(p.Shows("TutorialVideoPopup(Clone)"));
		TestKit.NoErrors();
	}

	[Fact]
	public void QuitFromTheBackPopupMakesTheNextLaunchSkipTheIntro()
	{
		var p = TestKit.Start();
		p.Tap("OK");
		p.Tap("PRESS TO START");
		p.Tap("CONTINUE");
		p.Key("escape");
		p.Tap("QUIT");
		Assert.True(Application.QuitRequested);
		// Starts again on the same data folder after the quit request, as a later launch of the
		// install.
		p = TestKit.Start(Application.persistentDataPath);
		Assert.False(p.Shows("PRESS TO START"));
		Assert.True(p.Shows("SINGLE PLAYER"));
		TestKit.NoErrors();
	}
}
