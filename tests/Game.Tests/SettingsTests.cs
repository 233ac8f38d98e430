/*
 * Exercises the settings panel, audio, graphics quality, ads, links and the OBB download in a
 * fresh game, using the Make, Ui and Prefab helpers. SettingsButton wires a
 * SettingsButtonController to a canvas and to a settings prefab that carries an Animator, a
 * SettingsController, three toggle icons and two volume scrollbars. The panel tests open it with
 * ShowSettings and read the panel instance back from World. The other tests check that sound
 * follows GameSettings, that one MainAudioController lasts across a level load, that ads run only
 * when one is ready, and that links and OBB fetches reach EngineHost and GooglePlayDownloader.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static DuelScene;

namespace Game.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Each icon and scrollbar is parented to the prefab, so a panel built from it has the same
        /// parts, and the tests read them from the panel instance.
        /// </summary>
        private static SettingsButtonController SettingsButton()
        {
            SettingsButtonController button = Ui("ButtonSettings").AddComponent<SettingsButtonController>();
            button.CanvasTransform = Ui("Canvas").transform;
            button.SettingsPrefab = Prefab("Settings", true);
            button.SettingsPrefab.AddComponent<Animator>();
            SettingsController settings = button.SettingsPrefab.AddComponent<SettingsController>();
            settings.ApproveIconMute = Ui("Mute", button.SettingsPrefab.transform);
            settings.ApproveIconHighQualityIcon = Ui("Quality", button.SettingsPrefab.transform);
            settings.ApproveIconTutorial = Ui("Tutorial", button.SettingsPrefab.transform);
            settings.scrollbarSoundFx = Ui("Effects", button.SettingsPrefab.transform).AddComponent<Scrollbar>();
            settings.scrollbarSoundMusic = Ui("Music", button.SettingsPrefab.transform).AddComponent<Scrollbar>();
            return button;
        }

        [Fact]
        public void OnePanelAtATimeWhoseSlidersSetTheVolumes()
        {
            GameControl control = World.NewGame();
            control.GameSettings.soundMusic = 0.7f;
            // Level.Music sets up the MainAudioController that the music slider drives, and its
            // volume should start at the saved 0.7.
            Level.Music();
            AudioSource effect = Make("Effect").AddComponent<AudioSource>();
            SettingsButtonController button = SettingsButton();
            EngineHost.RunFrame();

            // ShowSettings is called twice on purpose, and Single() below fails if that opened two
            // panels.
            button.ShowSettings();
            button.ShowSettings();
            EngineHost.RunFrame();
            SettingsController settings = World.All<SettingsController>().Single();
            // The panel starts from the saved settings: the music slider shows 0.7, and the mute
            // icon is off because mute was never set.
            Assert.Equal(0.7f, settings.scrollbarSoundMusic.value);
            Assert.False(settings.ApproveIconMute.activeSelf);

            // The effects slider sets the Effect source to 0.3 but must leave the music at 0.7.
            // The music slider then changes only the music, and both values are written back to
            // GameSettings.
            settings.OnValueChangeSoundFxScrollBar(0.3f);
            Assert.Equal(0.3f, effect.volume);
            Assert.Equal(0.7f, MainAudioController.Instance.audio.volume);
            settings.OnValueChangeSoundMusicScrollBar(0.5f);
            Assert.Equal(0.5f, MainAudioController.Instance.audio.volume);
            Assert.Equal(0.3f, control.GameSettings.soundFx);
            Assert.Equal(0.5f, control.GameSettings.soundMusic);
        }

        [Fact]
        public void TheTogglesAreSavedAndThePanelCloses()
        {
            GameControl control = World.NewGame();
            SettingsButtonController button = SettingsButton();
            button.ShowSettings();
            EngineHost.RunFrame();
            SettingsController settings = World.All<SettingsController>().Single();

            // After one press each, mute is on and both other icons are off, and turning the
            // tutorial off clears every entry of control.Tutorial.
            settings.ButtonMutePressed();
            settings.ButtonHighQualittyPressed();
            settings.ButtonTutorialPressed();
            settings.SaveChangesAndQuit();

            Assert.True(AudioListener.pause && settings.ApproveIconMute.activeSelf);
            Assert.False(settings.ApproveIconHighQualityIcon.activeSelf || settings.ApproveIconTutorial.activeSelf);
            Assert.All(control.Tutorial, Assert.False);
            // SaveChangesAndQuit only starts the FadeDown animation. The panel is gone only after
            // DestroyObject and one frame.
            Assert.True(settings.GetComponent<Animator>().GetBool("FadeDown"));
            settings.DestroyObject();
            EngineHost.RunFrame();
            Assert.True(settings == null);
            // Once the old panel is destroyed, ShowSettings opens a new one, and the canvas then
            // holds exactly one child.
            button.ShowSettings();
            Assert.Equal(1, World.Named("Canvas").transform.childCount);
            // The reset and reload show that the toggles reached the save file and not just the
            // live GameSettings. Reading Tutorial[7] needs at least eight tutorial entries.
            EngineHost.Reset();
            GameControl saved = World.AddGameControl();
            Assert.True(saved.GameSettings.mute);
            Assert.False(saved.GameSettings.highQualityGraphics || saved.Tutorial[7]);
        }

        [Fact]
        public void GraphicsAndSoundFollowTheSettings()
        {
            GameControl control = World.NewGame();
            // With soundFx at 0.5, each AudioToPlay source is scaled. The first goes from 0.8 to
            // 0.8 × 0.5 = 0.4, and the untouched second one ends at 0.5.
            control.GameSettings.soundFx = 0.5f;
            control.GameSettings.highQualityGraphics = false;
            GameObject effects = Make("HighQualityEffects");
            // With highQualityGraphics off, the object holding HighQualityGraphicsController is
            // destroyed within the first frame, so effects compares equal to null.
            effects.AddComponent<HighQualityGraphicsController>();
            AudioController sounds = Audio(Make("Sounds"), 2);
            sounds.AudioToPlay[0].volume = 0.8f;

            EngineHost.RunFrame();

            Assert.True(effects == null);
            Assert.Equal(0.4f, sounds.AudioToPlay[0].volume, 4);
            Assert.Equal(0.5f, sounds.AudioToPlay[1].volume, 4);
        }

        [Fact]
        public void OneMusicPlayerLastsAcrossScenesAndChangesItsClip()
        {
            GameControl control = World.NewGame();
            AudioClip[] clips = Level.Music();
            MainAudioController music = MainAudioController.Instance;
            // SetLevel registers what loading ChoiceLevel builds, here a second music setup, so
            // the test can check that only the first player survives.
            EngineHost.SetLevel("ChoiceLevel", () => Level.Music());

            Application.LoadLevel("ChoiceLevel");
            // Two frames let the loaded level start before the single-instance checks.
            EngineHost.RunFrame();
            EngineHost.RunFrame();
            // ChangeAmbientMusicTo(1) switches to the second clip of the array that Level.Music
            // returned, and the music keeps playing.
            music.ChangeAmbientMusicTo(1);

            Assert.Same(music, MainAudioController.Instance);
            Assert.Single(World.All<MainAudioController>());
            Assert.True(music.audio.isPlaying);
            Assert.Same(clips[1], music.audio.clip);
        }

        [Fact]
        public void AnAdShowsOnlyWhenOneIsReadyAndRecordsASkip()
        {
            GameControl control = World.NewGame();
            AdvertisementManager ads = Make("Ads").AddComponent<AdvertisementManager>();
            Assert.True(Advertisement.isInitialized);
            // adSkipped starts true, so the first ShowAd, made with no ad ready, is seen to change
            // nothing.
            control.AdsSettings.adSkipped = true;

            ads.ShowAd();
            Assert.True(control.AdsSettings.adSkipped);
            // ReadyAdForTest readies one ad with the given result. A Finished ad clears adSkipped,
            // and a Skipped one sets it again, also for a named placement.
            Advertisement.ReadyAdForTest(ShowResult.Finished);
            ads.ShowAd();
            Assert.False(control.AdsSettings.adSkipped);
            Advertisement.ReadyAdForTest(ShowResult.Skipped);
            ads.ShowAd("rewardedVideo");
            Assert.True(control.AdsSettings.adSkipped);
        }

        [Fact]
        public void LinksOpenTheirUrlAndTheObbIsFetchedOnlyOnAndroid()
        {
            World.NewGame();
            UrlController link = Ui("Link").AddComponent<UrlController>();
            link.URLtoOpen = "https://example.org/more-games";
            // FetchCount is compared with this starting value rather than with zero.
            int fetches = GooglePlayDownloader.FetchCount;

            link.OpenBrowser();
            // On the default platform a DownloaderOBB does not fetch. After Application.platform
            // is set to Android, a second one fetches exactly once.
            Make("Downloader").AddComponent<DownloaderOBB>();
            EngineHost.RunFrame();
            Assert.Equal(fetches, GooglePlayDownloader.FetchCount);
            Application.platform = RuntimePlatform.Android;
            Make("Downloader").AddComponent<DownloaderOBB>();
            EngineHost.RunFrame();

            // Only the one click is recorded in OpenedUrls.
            Assert.Equal(new[] { "https://example.org/more-games" }, EngineHost.OpenedUrls);
            Assert.Equal(fetches + 1, GooglePlayDownloader.FetchCount);
        }
    }
}
