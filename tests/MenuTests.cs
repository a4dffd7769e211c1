using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void FirstLaunchTurnsSoundOnAndTheIntroFadesIntoTheMenu() {
		string prefs = Path.GetTempFileName();
		float start = Time.time;
		Play.Start(prefs);
		Assert.Contains("Loading level Intro", Play.output.ToString());
		Assert.True(Time.time - start > 4, "the intro fades in, shows and fades out");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(Camera.mainCamera);
		Assert.Contains("volume=1", File.ReadAllText(prefs));
		Assert.True(Play.Find<MainMenu>().soundOn.active);
	}

	[Fact]
	public void SoundSwitchedOffStaysOffOnTheNextRun() {
		string prefs = Path.GetTempFileName();
		Play.Start(prefs);
		Play.Type("tap MainMenu SwitchSound");
		Assert.True(Play.Find<MainMenu>().soundOff.active);
		Play.Start(prefs);
		MainMenu menu = Play.Find<MainMenu>();
		Assert.True(menu.soundOff.active);
		Assert.False(menu.soundOn.active);
		Play.Type("tap MainMenu SwitchSound");
		Assert.True(menu.soundOn.active);
		Assert.Contains("volume=1", File.ReadAllText(prefs));
	}

	[Fact]
	public void EachMenuButtonLoadsItsScreenAndBackReturns() {
		Play.Start();
		string[][] steps = {
			new[] { "tap MainMenu Play", "LevelSelect" }, new[] { "key Escape", "MainMenu" },
			new[] { "tap MainMenu Play", "LevelSelect" }, new[] { "tap LevelSelect Back", "MainMenu" },
			new[] { "tap MainMenu HowToPlay", "HowToPlay" }, new[] { "tap HowToPlay Back", "MainMenu" },
			new[] { "tap MainMenu Credits", "Credits" }, new[] { "tap Credits Back", "MainMenu" },
			new[] { "tap MainMenu Multiplayer", "MultiplayerSelect" },
		};
		foreach (string[] step in steps) {
			Play.Type(step[0]);
			Assert.Equal(step[1], Application.loadedLevelName);
		}
	}

	[Fact]
	public void QuitAndTheBackKeyOnTheMenuEndTheProgram() {
		Play.Start();
		Play.Type("tap MainMenu Quit");
		Assert.True(Engine.quit);
		Play.Start();
		Play.Type("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LinksOpenTheirAddresses() {
		Play.Start();
		Play.Type("tap MainMenu Facebook");
		Assert.Contains("Open URL http://www.facebook.com/pages/Example-Maker/0", Play.output.ToString());
		Play.Type("tap MainMenu Credits");
		Play.Type("tap Credits GoToReload");
		Assert.Contains("Open URL http://www.studio.example/", Play.output.ToString());
	}

	[Fact]
	public void TheMenuAsksForABannerAtTheBottom() {
		Play.Start();
		Assert.Contains("AdMob: Banner at 0, 480", Play.output.ToString());
	}

	[Fact]
	public void MenuBackgroundsScroll() {
		Play.Start();
		Play.Run(1);
		Assert.True(Play.Find<WalkableBG>().renderer.material.mainTextureOffset.x < -0.05f);
	}
}
