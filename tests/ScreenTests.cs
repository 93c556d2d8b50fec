/*
 * Runs the game scene through Play and Engine and checks the screen: two ads taking turns at the
 * centre, texture scrollers that hold and reset, cameras and a model fitted to two resolutions,
 * and audio played once, looped or delayed. Each test starts its own game first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests {
	[Fact]
	public void AdsSlideInAndOutInTurnAndStartAgainFromTheFirst() {
		Play.StartGame();
		GameObject[] ads = { GameObject.Find("Ad1"), GameObject.Find("Ad2") };
		List<string> shown = new List<string>();

		// The frame count is eight seconds divided by the frame length, so the loop covers the
		// same simulated time whatever the frame length is.
		for (int frame = 0; frame < 8 / Engine.FrameTime; frame++) {
			Engine.Frame();
			GameObject showing = ads.FirstOrDefault(ad => ad.transform.localPosition.x == 0f);
			// An ad stays at x 0 for many frames, so a name is added only when it differs from the
			// last one, and the list records turns rather than frames.
			if (showing != null && (shown.Count == 0 || shown.Last() != showing.name)) {
				shown.Add(showing.name);
			}
		}

		Assert.Equal(new[] { "Ad1", "Ad2", "Ad1" }, shown);
		// When time runs out, the second ad is expected at x 600, away from the centre.
		Assert.Equal(600f, ads[1].transform.localPosition.x);
	}

	[Fact]
	public void ScrollersMoveTheirOffsetHoldWhenStoppedAndRestoreItWhenDisabled() {
		Play.StartGame();
		Material background = Play.Find<Renderer>("Background").sharedMaterial;
		Material footer = Play.Find<Renderer>("Footer").sharedMaterial;
		FooterAnimationController footerAnimation = Play.Find<FooterAnimationController>("Footer");
		float backgroundOffset = background.GetTextureOffset("_MainTex").x;

		footerAnimation.StopAnimation();
		float footerOffset = footer.GetTextureOffset("_MainTex").x;
		Engine.Run(0.5f);
		Assert.NotEqual(backgroundOffset, background.GetTextureOffset("_MainTex").x);
		Assert.Equal(footerOffset, footer.GetTextureOffset("_MainTex").x);
		footerAnimation.StartAnimation();
		Engine.Frame();
		Assert.NotEqual(footerOffset, footer.GetTextureOffset("_MainTex").x);

		Play.Find<OffsetScroller>("Background").enabled = false;
		footerAnimation.enabled = false;
		// Disabling a scroller must put its material offset back to 0, not leave it where
		// scrolling stopped.
		Assert.Equal(0f, background.GetTextureOffset("_MainTex").x);
		Assert.Equal(0f, footer.GetTextureOffset("_MainTex").x);
	}

	[Theory]
	[InlineData(1024, 768, 3.84f, 1.3333f)]
	[InlineData(1600, 1200, 6f, 1.0417f)]
	public void CamerasAndModelsFitTheScreen(int width, int height, float cameraSize, float scale) {
		Play.StartGame(width, height);

		// In both rows the expected camera size is the screen height divided by 200.
		Assert.Equal(cameraSize, Play.Find<Camera>("UI Camera").orthographicSize, 4);
		Assert.Equal(scale, Play.Find<Transform>("Advertisement").localScale.x, 4);
		Camera adCamera = Play.Find<Camera>("Ad Camera");
		// Rounding to four places keeps float noise in the viewport rect from failing the exact
		// array comparison.
		Assert.Equal(new[] { 0.2f, 0.85f, 0.6f, 0.15f }, new[] { adCamera.rect.x, adCamera.rect.y, adCamera.rect.width, adCamera.rect.height }.Select(value => (float)System.Math.Round(value, 4)));
		Assert.Equal(0.15f, adCamera.orthographicSize, 4);
	}

	[Fact]
	public void TheAudioControllerPlaysAClipOnceLoopedOrAfterADelay() {
		Play.StartGame();
		AudioController audioController = Play.Find<AudioController>();

		Assert.Equal("sound: Point\n", Play.Output(() => audioController.PlaySFXAudioClip(AudioClipItem.Point)));
		Assert.Equal("sound: Fly (looped)\n", Play.Output(() => audioController.PlaySFXAudioClip(AudioClipItem.Fly, true)));
		Assert.Equal("", Play.Output(delegate {
			audioController.PlaySFXAudioClipWithDelay(AudioClipItem.Hit, false, 0.5f);
			// 0.45 s is short of the 0.5 s delay, so nothing may play yet, and the next 0.1 s
			// crosses it.
			Engine.Run(0.45f);
		}));
		Assert.Equal("sound: Hit\n", Play.Output(() => Engine.Run(0.1f)));
	}
}
